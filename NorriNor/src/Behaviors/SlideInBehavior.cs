/*
 * Slides the popup's content in from the left each time the popup opens. It does this by animating
 * the X of a TranslateTransform from -251 to 0 over Duration seconds with a quadratic ease-out.
 * The handler is attached to Opened on attach and removed on detach.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace NorriNor.Behaviors
{
    /// <summary>
    /// 为Popup打开添加从左到右的滑出动画
    /// 仅使用X轴变换实现水平滑动效果
    /// </summary>
    public class SlideInBehavior : Behavior<Popup>
    {
        #region 依赖属性

        /// <summary>
        /// 动画持续时间（秒），默认0.3秒
        /// </summary>
        public double Duration
        {
            get { return (double)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        /// <summary>
        /// Read at each open, so a change to Duration affects only the next animation.
        /// </summary>
        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register("Duration", typeof(double), typeof(SlideInBehavior),
                new PropertyMetadata(0.3, null));
        #endregion



        #region 行为生命周期

        protected override void OnAttached()
        {
            base.OnAttached();
            // 关联Popup的Opened事件，在弹出时序触发动画
            AssociatedObject.Opened += OnPopupOpened;
        }

        /// <summary>
        /// Popup打开事件处理，执行动画
        /// </summary>
        private void OnPopupOpened(object sender, EventArgs e)
        {
            var popup = sender as Popup;
            var child = popup?.Child as FrameworkElement;
            if (child != null)
            {
                // 如果没有设置RenderTransform，则新建一个TranslateTransform对象
                if (child.RenderTransform == null || !(child.RenderTransform is TranslateTransform))
                {
                    // Any other RenderTransform, including the default identity, is replaced, so
                    // existing scaling or rotation on the child does not survive.
                    child.RenderTransform = new TranslateTransform { X = -251 }; // 初始位置：左侧偏移
                }

                // Because the animation sets From explicitly, a reused transform still restarts
                // from -251 on every open, even if the previous slide has not finished.
                var transform = child.RenderTransform as TranslateTransform;

                // 创建从左到右的滑动动画：从-251滑到0
                var anim = new DoubleAnimation
                {
                    From = -251,
                    To = 0,
                    Duration = TimeSpan.FromSeconds(Duration),
                    // 可选：使用缓动函数 EaseOut 使动画更自然
                    EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut }
                };

                // BeginAnimation replaces any animation already running on X. The value then holds
                // at 0, since the default FillBehavior is HoldEnd.
                transform.BeginAnimation(TranslateTransform.XProperty, anim);
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= OnPopupOpened;
            base.OnDetaching();
        }

        #endregion
    }
}
