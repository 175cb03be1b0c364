// Stand-in for the Blend SDK's System.Windows.Interactivity.dll (not served by any registry here):
// the attached collection that holds an element's behaviours (XAML: <i:Interaction.Behaviors>).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        // Registered under another name than "Behaviors", so XAML always goes through GetBehaviors,
        // which creates the collection and ties it to the element.
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// The behaviours of obj, created empty on first use. A behaviour added to it is attached to
        /// obj; one removed is detached.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));
            BehaviorCollection behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
                behaviors.Attach(obj);
            }
            return behaviors;
        }
    }

    /// <summary>
    /// The behaviours of one element.
    /// </summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        // The behaviours attached so far, so that a Reset (Clear) can detach them.
        private readonly List<Behavior> attached = new List<Behavior>();

        public BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        public DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject obj)
        {
            AssociatedObject = obj;
            foreach (Behavior behavior in this)
            {
                behavior.Attach(obj);
                attached.Add(behavior);
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (AssociatedObject == null)
                return;
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (Behavior behavior in attached)
                    behavior.Detach();
                attached.Clear();
                foreach (Behavior behavior in this)
                {
                    behavior.Attach(AssociatedObject);
                    attached.Add(behavior);
                }
                return;
            }
            if (e.OldItems != null)
            {
                foreach (Behavior behavior in e.OldItems)
                {
                    behavior.Detach();
                    attached.Remove(behavior);
                }
            }
            if (e.NewItems != null)
            {
                foreach (Behavior behavior in e.NewItems)
                {
                    behavior.Attach(AssociatedObject);
                    attached.Add(behavior);
                }
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection();
        }
    }
}
