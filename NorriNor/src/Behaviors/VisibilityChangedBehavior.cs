/*
 * Runs a bound Command with CommandParameter whenever the attached element becomes visible, if
 * CanExecute allows it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Controls;

namespace NorriNor.Behaviors
{
    /// <summary>
    /// 当目标控件显示时 绑定Command
    /// </summary>
    public class VisibilityChangedBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// Both properties are registered with no default and no change callback, so their values
        /// are read only at the moment visibility turns on.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
                DependencyProperty.Register("Command", typeof(ICommand), typeof(VisibilityChangedBehavior));
        public static readonly DependencyProperty CommandParameterProperty =
                DependencyProperty.Register("CommandParameter", typeof(object), typeof(VisibilityChangedBehavior));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        protected override void OnAttached()
        {
            base.OnAttached();
            // Nothing runs at attach time for an element that is already visible; only a later
            // change to visible triggers the command.
            AssociatedObject.IsVisibleChanged += OnIsVisibleChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.IsVisibleChanged -= OnIsVisibleChanged;
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //当控件触发IsVisibleChanged事件后 监听当前IsVisible 并判断 如果是显示了 说明此时关闭了  设置或图标点击显示的菜单或其他 
            if (e.NewValue is bool isVisible && isVisible)
            {
                // A null Command makes this comparison false. A change to hidden never reaches
                // this check, so nothing runs on hide.
                if (Command?.CanExecute(CommandParameter) == true)
                {
                    Command.Execute(CommandParameter);
                }
            }
        }

    }

}
