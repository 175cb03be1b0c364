/*
 * Intercepts a window's closing so that the bound ICloseConfirmationVM can ask the user first.
 * When confirmation is required, Closing is canceled and RequestCloseConfirmation is queued on the
 * dispatcher. The view model answers with CloseConfirmed, which closes the window for real, or
 * CloseCanceled, which turns confirmation back on. RequestCloseAsync starts a close from code and
 * returns a task that completes with the outcome. Closed completes any pending task and removes
 * the subscriptions.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interactivity;
using System.ComponentModel;
using NorriNor.Helpers;
using NorriNor.Services.Interfaces;

namespace NorriNor.Behaviors
{
    /// <summary>
    /// 优化后的WPF窗口关闭确认Behavior
    /// 修复了异步关闭时可能出现的问题
    /// </summary>
    public class WindowCloseConfirmationBehavior : Behavior<Window>
    {
        #region Dependency Properties

        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register(
                nameof(ViewModel),
                typeof(ICloseConfirmationVM),
                typeof(WindowCloseConfirmationBehavior));

        public ICloseConfirmationVM ViewModel
        {
            get => (ICloseConfirmationVM)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Set once the view model confirms and never reset, so every later Closing passes straight
        /// through.
        /// </summary>
        private bool _confirmed = false;
        /// <summary>
        /// True from the moment a close is intercepted until the view model answers; further close
        /// attempts in that time are canceled without asking again.
        /// </summary>
        private bool _closeInProgress = false;
        /// <summary>
        /// Holds the pending result of RequestCloseAsync and is null when nothing is pending; it is
        /// set to true on confirm or on the actual close, and to false on cancel.
        /// </summary>
        private TaskCompletionSource<bool> _closeTcs;

        #endregion

        #region Behavior Lifecycle

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Closing += OnWindowClosing;
            AssociatedObject.Closed += OnWindowClosed; // 新增：监听窗口真正关闭
            // Events are wired to the ViewModel set at attach time; a ViewModel assigned
            // later is subscribed when a close is intercepted.
            BindViewModelEvents();
        }

        protected override void OnDetaching()
        {
            Cleanup();
            base.OnDetaching();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// 优化后的异步关闭方法
        /// </summary>
        public Task<bool> RequestCloseAsync()
        {
            // A second call while a close is pending gets the first task back instead of posting
            // another Close.
            if (_closeTcs != null)
                return _closeTcs.Task;

            _closeTcs = new TaskCompletionSource<bool>();
            AssociatedObject.Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Normal,
                new Action(() =>
                {
                    // Close is posted rather than called, so the caller receives the task before
                    // OnWindowClosing runs.
                    AssociatedObject.Close();
                }));

            return _closeTcs.Task;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// 窗口真正关闭时的处理
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            _closeTcs?.TrySetResult(true);
            _closeTcs = null;
            Cleanup();
        }

        private void OnCloseConfirmed()
        {

            // 先完成TCS以解除异步操作阻塞
            _closeTcs?.TrySetResult(true);
            _closeTcs = null;

            _confirmed = true;
            _closeInProgress = false;

            // 使用ApplicationIdle优先级确保在UI完全空闲时执行关闭
            AssociatedObject.Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                new Action(() =>
                {
                    // _confirmed is already true, so this Close passes OnWindowClosing without
                    // asking again.
                    AssociatedObject.Close();
                    AssociatedObject.DataContext = null;

                    var name = AssociatedObject.GetType().Name;
                    // The name of the window's type is the key passed to
                    // WindowOprHelper.RemoveWindowInstance.
                    WindowOprHelper.RemoveWindowInstance(name);
                }));
        }

        private void OnCloseCanceled()
        {
            // 完成TCS并返回false
            _closeTcs?.TrySetResult(false);
            _closeTcs = null;
            _closeInProgress = false;
            if (ViewModel != null)
                ViewModel.RequireCloseConfirmation = true;
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {

            if (ViewModel == null) return;

            // 如果已经确认关闭，直接允许关闭
            if (_confirmed)
                return;
            // With confirmation switched off, the close goes ahead and Closed completes any
            // pending task with true.
            if (!ViewModel.RequireCloseConfirmation)
                return;

            // 防止重复处理关闭事件
            if (_closeInProgress)
            {
                e.Cancel = true;
                return;
            }

            e.Cancel = true;
            _closeInProgress = true;
            BindViewModelEvents();

            // 使用ContextIdle优先级确保在其他UI操作完成后执行
            AssociatedObject.Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.ContextIdle,
                new Action(() =>
                {

                    // Cleared before asking. A Close issued while the request is being handled
                    // then passes the check above, before the in-progress test can cancel it.
                    ViewModel.RequireCloseConfirmation = false;
                    ViewModel.RequestCloseConfirmation();
                }));
        }

        #endregion

        #region Helper Methods

        private void BindViewModelEvents()
        {
            if (ViewModel != null)
            {
                // 先解绑再绑定以防止重复绑定
                ViewModel.CloseConfirmed -= OnCloseConfirmed;
                ViewModel.CloseConfirmed += OnCloseConfirmed;
                ViewModel.CloseCanceled -= OnCloseCanceled;
                ViewModel.CloseCanceled += OnCloseCanceled;
            }
        }

        private void Cleanup()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.Closing -= OnWindowClosing;
                AssociatedObject.Closed -= OnWindowClosed;
            }

            if (ViewModel != null)
            {
                ViewModel.CloseConfirmed -= OnCloseConfirmed;
                ViewModel.CloseCanceled -= OnCloseCanceled;
            }
        } 
        #endregion
    }
}
