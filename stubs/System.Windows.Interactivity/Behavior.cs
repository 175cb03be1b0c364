// Stand-in for the Blend SDK's System.Windows.Interactivity.dll (not served by any registry here):
// the behaviour base class that NorriNor/src/Behaviors builds on. Written from its callers.
using System;
using System.Windows;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// A piece of behaviour attached to one element. A Freezable, so that a behaviour declared in
    /// XAML under Interaction.Behaviors gets the element's inheritance context and its bindings
    /// resolve against the element's DataContext.
    /// </summary>
    public abstract class Behavior : Freezable
    {
        private readonly Type associatedType;

        protected Behavior(Type associatedType)
        {
            this.associatedType = associatedType;
        }

        /// <summary>
        /// The element this behaviour is attached to; null before Attach and after Detach.
        /// </summary>
        protected DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Type the element must have.
        /// </summary>
        protected Type AssociatedType
        {
            get { return associatedType; }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject)
                return;
            if (AssociatedObject != null)
                throw new InvalidOperationException("A behavior can be attached to one object only.");
            if (dependencyObject != null && !associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name + ".");

            AssociatedObject = dependencyObject;
            if (dependencyObject != null)
                OnAttached();
        }

        /// <summary>
        /// OnDetaching runs while AssociatedObject is still set, so handlers can be removed from it.
        /// </summary>
        public void Detach()
        {
            if (AssociatedObject == null)
                return;
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>
    /// A behaviour for elements of type T.
    /// </summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }
}
