/*
 * Runs a bound ICommand when the attached control is double-clicked, with the handler hooked on
 * attach and unhooked on detach.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace NorriNor.Behaviors
{
    public class DoubleClickBehavior : Behavior<Control>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(DoubleClickBehavior));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(DoubleClickBehavior));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.MouseDoubleClick += OnMouseDoubleClick;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseDoubleClick -= OnMouseDoubleClick;
            base.OnDetaching();
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Command == null) return;

            // With no CommandParameter set, the control itself is passed, so the command always
            // receives a non-null argument.
            var parameter = CommandParameter ?? AssociatedObject;
            if (Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
                // Handled is set only when the command actually ran, so a double-click that
                // CanExecute refuses still reaches other handlers.
                e.Handled = true;
            }
        }
    }
}
