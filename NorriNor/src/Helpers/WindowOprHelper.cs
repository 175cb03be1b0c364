/*
 * Manages WPF windows by string name through two static tables. Register maps a name to a window
 * or control type. The Create methods build that type with Activator, record the live instance
 * under the same name, and then show it. All later calls look the instance up by name: show, hide,
 * activate, resize, move, close. Each name holds at most one live instance. Entries leave the
 * instance table only through CloseWindow, CloseWindowAsync and RemoveWindowInstance, so a name
 * stays blocked for re-creation until one of those runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Interop;
using MToolKit.MVVM.Framework;
using NorriNor.Views;
using NorriNor.Behaviors;

namespace NorriNor.Helpers
{
    public class WindowOprHelper
    {
        #region 定义
        /// <summary>
        /// Registry from name to Type. Only Register adds to it and nothing in this class removes
        /// from it.
        /// </summary>
        private static readonly Hashtable Windows = new Hashtable();
        /// <summary>
        /// Live instances by name, each normally a Window. AddLogin also stores a LoginView here.
        /// </summary>
        private static readonly Hashtable WinInstance = new Hashtable();
        /// <summary>
        /// Lock taken only by CloseWindow, CloseWindowAsync and RemoveWindowInstance.
        /// </summary>
        private static readonly object obj = new object();
        #endregion
        /// <summary>
        /// The first registration of a key wins, and later ones with the same key are silently
        /// ignored. A null key throws.
        /// </summary>
        public static void Register<T>(string key)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            if (!Windows.ContainsKey(key))
            {
                Windows.Add(key, typeof(T));
            }
        }
        /// <summary>
        /// Creates a fresh control on every call and does not record it. The registered type must
        /// derive from UserControl and have a public parameterless constructor, or the creation or
        /// the cast throws.
        /// </summary>
        public static UserControl GetUserControl(string utrlName)
        {
            return (UserControl)Activator.CreateInstance((Type)Windows[utrlName]);
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException if the name is already live.
        /// </summary>
        public static void AddLogin(string windowName, LoginView login) => WinInstance.Add(windowName, login);

        /// <summary>
        /// Returns silently when the name is already live or was never registered, so a second call
        /// neither creates nor focuses anything. The instance is recorded before Show.
        /// </summary>
        public static void CreateWindow(string windowName)
        {
            if (WinInstance.ContainsKey(windowName))
                return;
            if (!Windows.ContainsKey(windowName))
                return;

            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            if (!WinInstance.ContainsKey(windowName))
            {
                WinInstance.Add(windowName, win);
                
            }
            win.Show();
        }
        
        /// <summary>
        /// Same as CreateWindow, but the type's own WindowStartupLocation is kept.
        /// </summary>
        public static void CreateWindowWithoutLocation(string windowName)
        {
            if (WinInstance.ContainsKey(windowName))
                return;
            if (!Windows.ContainsKey(windowName))
                return;

            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            if (!WinInstance.ContainsKey(windowName))
            {
                WinInstance.Add(windowName, win);
                
            }
            win.Show();
        }

        /// <summary>
        /// ShowDialog blocks the caller until the window closes.
        /// </summary>
        public static void CreateWindowWithDataContextAndShowDialog(string windowName,object vm)
        {
            if (WinInstance.ContainsKey(windowName))
                return;
            if (!Windows.ContainsKey(windowName))
                return;

            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            win.DataContext = vm;
            if (!WinInstance.ContainsKey(windowName))
            {
                WinInstance.Add(windowName, win);
                
            }
            win.ShowDialog();
        }
        public static void CreateWindowWithDataContext(string windowName, object vm)
        {
            if (WinInstance.ContainsKey(windowName))
                return;
            if (!Windows.ContainsKey(windowName))
                return;

            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            win.DataContext = vm;
            if (!WinInstance.ContainsKey(windowName))
            {
                WinInstance.Add(windowName, win);
                
            }
            win.Show();
        }

        /// <summary>
        /// constructorArgs select a matching public constructor, and MissingMethodException is
        /// thrown if none fits. DataContext is set after construction, so it replaces any value the
        /// constructor assigned.
        /// </summary>
        public static void CreateWindowWithDataContext(string windowName, object vm, params object[] constructorArgs)
        {
            if (WinInstance.ContainsKey(windowName))
                return;
            if (!Windows.ContainsKey(windowName))
                return;

            var windowType = (Type)Windows[windowName];

            var win = (Window)Activator.CreateInstance(windowType, constructorArgs);
            win.DataContext = vm;
            if (!WinInstance.ContainsKey(windowName))
            {
                WinInstance.Add(windowName, win);
                
            }
            win.Show();
        }

        /// <summary>
        /// If the name is already live, the window is only made visible and vm is ignored.
        /// </summary>
        public static void CreateOrShowWindowWithDataContext(string windowName, object vm)
        {
            if (!Windows.ContainsKey(windowName))
                return;

            if(WinInstance.ContainsKey(windowName))
            {
                WindowOprHelper.ShowWindow(windowName);
            }
            else
            {
                var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
                win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                win.DataContext = vm;
                if (!WinInstance.ContainsKey(windowName))
                {
                    WinInstance.Add(windowName, win);
                    
                }
                win.Show();
            }
            
        }

        /// <summary>
        /// Like CreateOrShowWindowWithDataContext, but an existing window is restored to normal
        /// state and brought to the front instead of only made visible.
        /// </summary>
        public static void CreateOrShowWindowNormalWithDataContext(string windowName, object vm)
        {
            if (!Windows.ContainsKey(windowName))
                return;

            if (WinInstance.ContainsKey(windowName))
            {
                WindowOprHelper.ActivateWindow(windowName);
            }
            else
            {
                var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
                win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                win.DataContext = vm;
                if (!WinInstance.ContainsKey(windowName))
                {
                    WinInstance.Add(windowName, win);
                    
                }
                win.Show();
            }
        }

        /// <summary>
        /// No registration or liveness guard is applied. Add throws if the name is already live,
        /// and the window's DialogResult is returned as a plain bool.
        /// </summary>
        public static bool CreateDialogWindow(string windowName)
        {
            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            WinInstance.Add(windowName, win);
            return win.ShowDialog().Value;
        }

        /// <summary>
        /// The owner is looked up by name. If that name is not live, the `as` cast gives null and
        /// the dialog has no owner.
        /// </summary>
        public static bool CreateDialogWindowWithOwner(string windowName,string ownerWindowName)
        {
            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            WinInstance.Add(windowName, win);
            win.Owner = WinInstance[ownerWindowName] as Window;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            return win.ShowDialog().Value;
        }
        public static bool CreateDialogWindowWithOwner(string windowName, string ownerWindowName, BaseViewModel vm)
        {
            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            WinInstance.Add(windowName, win);
            win.DataContext = vm;
            win.Owner = WinInstance[ownerWindowName] as Window;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            return win.ShowDialog().Value;
        }

        /// <summary>
        /// Shows the window non-modally and returns at once.
        /// </summary>
        public static void CreateDialogWindowWithOwnerAndSetLocation(string windowName, string ownerWindowName)
        {
            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            WinInstance.Add(windowName, win);
            win.Owner = WinInstance[ownerWindowName] as Window;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.Show();
        }

        /// <summary>
        /// Makes the new window the application's MainWindow and returns its native handle, which
        /// exists once Show has run. Returns IntPtr.Zero when the name is already live or not
        /// registered.
        /// </summary>
        public static IntPtr CreateAndSetMain(string windowName)
        {
            if (!WinInstance.ContainsKey(windowName) && Windows.ContainsKey(windowName))
            {
                Window win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
                WinInstance.Add(windowName, win);
                win.Show();
                Application.Current.MainWindow = win;
                return new WindowInteropHelper(win).Handle;
            }
            else
            {
                return IntPtr.Zero;
            }
        }
        
        /// <summary>
        /// Only changes Visibility, so a minimized window stays minimized and is not focused.
        /// </summary>
        public static void ShowWindow(string windowName)
        {
            if (!WinInstance.ContainsKey(windowName))
                return;
            var win = (Window)WinInstance[windowName];
            win.Visibility = Visibility.Visible;
        }

        public static void ShowWindowNormal(string windowName)
        {
            if(!WinInstance.ContainsKey(windowName)) 
                return;
            var win = (Window)WinInstance[windowName];
            win.Visibility = Visibility.Visible;
            win.WindowState = WindowState.Normal;
        }

        /// <summary>
        /// Setting Topmost true and then false lifts the window above others without leaving it
        /// pinned there, and Activate then gives it focus.
        /// </summary>
        public static void ActivateWindow(string windowName)
        {
            if (!WinInstance.ContainsKey(windowName))
                return;
            var win = (Window)WinInstance[windowName];
            win.Visibility = Visibility.Visible;
            win.WindowState = WindowState.Normal;
            win.Topmost = true;
            win.Topmost = false;
            win.Activate();
        }

        /// <summary>
        /// The entry is kept, so ShowWindow can reveal the same instance later.
        /// </summary>
        public static void HideWindow(string windowName)
        {
            if (!WinInstance.ContainsKey(windowName))
                return;
            var win = (Window)WinInstance[windowName];
            win.Visibility = Visibility.Hidden;
        }

        public static bool CloseWindow(string windowName)
        {
            lock (obj)
            {
                // An unknown name counts as already closed and returns true.
                if (!WinInstance.ContainsKey(windowName))
                    return true;

                var win = (Window)WinInstance[windowName];
                
                bool closeCancelled = false;

                // Closing is raised synchronously inside Close, and this handler runs after any
                // handlers already attached, so it sees a Cancel they set.
                CancelEventHandler handler = (sender, e) =>
                {
                    if (e.Cancel) closeCancelled = true;
                };

                win.Closing += handler;

                try
                {
                    win.Close();
                    if (closeCancelled)
                    {
                        return false;
                    }
                    // On success, DataContext is cleared before the entry is removed, which frees
                    // the name for re-creation. A cancelled close returns false and keeps the
                    // entry.
                    win.DataContext = null;
                    WinInstance.Remove(windowName);
                    return true;   
                }
                finally
                {
                    win.Closing -= handler;
                }
                
            }
            
        }
        
        /// <summary>
        /// 异步关闭窗口方法
        /// </summary>
        /// <param name="windowName">窗口名称</param>
        /// <returns>异步关闭结果</returns>
        public static async Task<bool> CloseWindowAsync(string windowName)
        {
            // The lock covers only the lookup, because C# does not allow await inside a lock
            // block.
            Window win;
            lock (obj)
            {
                if (!WinInstance.ContainsKey(windowName))
                    return true;
                win = (Window)WinInstance[windowName];
            }
            
            // When a WindowCloseConfirmationBehavior is attached, it takes over the whole close
            // and its result is returned unchanged. This branch neither clears DataContext nor
            // removes the entry.
            var behavior = Interaction.GetBehaviors(win).OfType<WindowCloseConfirmationBehavior>().FirstOrDefault();
            
            if (behavior != null)
            {
                return await behavior.RequestCloseAsync();
            }
            else
            {
                var shouldClose = true;
                CancelEventHandler handler = (sender, e) =>
                {
                    if (e.Cancel) shouldClose = false;
                };
                // Dispatcher.Invoke runs the close on the window's own thread and waits for it, so
                // shouldClose is settled before the check below.
                win.Dispatcher.Invoke(() =>
                {
                    win.Closing += handler;
                    try { win.Close(); }
                    finally { win.Closing -= handler; }
                });
                if (!shouldClose)
                    return false;
                win.DataContext = null;
                lock (obj)
                {
                    WinInstance.Remove(windowName);
                }
                return shouldClose;
            }
        }


        /// <summary>
        /// DragMove throws unless the left mouse button is down, and any exception here is
        /// swallowed.
        /// </summary>
        public static void MoveWindow(string windowName)
        {
            try
            {
                if (!WinInstance.ContainsKey(windowName))
                {
                    return;
                }
                var win = (Window)WinInstance[windowName];
                win.DragMove();
            }
            catch (Exception)
            {
            }
        }
        public static void MinWindow(string windowName)
        {
            if (!WinInstance.ContainsKey(windowName))
                return;
            var win = (Window)WinInstance[windowName];

            win.WindowState = WindowState.Minimized;
        }

        public static void MaxWindow(string windowName)
        {
            if (!WinInstance.ContainsKey(windowName))
                return;
            var win = (Window)WinInstance[windowName];

            win.WindowState = WindowState.Maximized;
        }

        public static void NormalWindow(string windowName)
        {
            if (!WinInstance.ContainsKey(windowName))
                return;
            var win = (Window)WinInstance[windowName];
            win.WindowState = WindowState.Normal;
        }

        public static bool IsExist(string windowName) => WinInstance.ContainsKey(windowName);

        public static void SetWindowPosition(string windowName, double left, double top)
        {
            if (!WinInstance.ContainsKey(windowName))
                return;

            var win = (Window)WinInstance[windowName];
            win.Left = left;
            win.Top = top;
        }

        public static void SetWindowSize(string windowName, double width, double height)
        {
            if (!WinInstance.ContainsKey(windowName))
                return;

            var win = (Window)WinInstance[windowName];
            win.Width = width;
            win.Height = height;
        }

        /// <summary>
        /// GetWindowPosition fills only Left and Top, so Right and Bottom stay 0.
        /// </summary>
        public struct WindowPos
        {
            public double Left;
            public double Top;
            public double Right;
            public double Bottom;
        }

        /// <summary>
        /// An unknown name returns a WindowPos with every field 0.
        /// </summary>
        public static WindowPos GetWindowPosition(string windowName)
        {
            WindowPos windowPos = new WindowPos();
            if (!WinInstance.ContainsKey(windowName))
            {
                return windowPos;
            }
            var win = (Window)WinInstance[windowName];
            windowPos.Top = win.Top;
            windowPos.Left = win.Left;

            return windowPos;
        }

        /// <summary>
        /// Returns null when the name is not live.
        /// </summary>
        public static Window GetWindow(string windowName)
        {
            if (WinInstance.ContainsKey(windowName))
            {
                return (Window)WinInstance[windowName];
            }
            return null;
        }

        #region Overload

        /// <summary>
        /// The owner is passed in directly and need not be in the instance table.
        /// </summary>
        public static void CreateWindowWithOwner(string windowName, Window owner)
        {
            if (WinInstance.ContainsKey(windowName))
                return;
            if (!Windows.ContainsKey(windowName))
                return;

            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            win.Owner = owner;
            if (!WinInstance.ContainsKey(windowName))
            {
                WinInstance.Add(windowName, win);
                
            }
            win.Show();
        }

        /// <summary>
        /// Returns before creating anything when the owner name is not live.
        /// </summary>
        public static void CreateWindowWithOwner(string windowName, string ownerWidow, BaseViewModel vm)
        {
            if (WinInstance.ContainsKey(windowName))
                return;
            if (!Windows.ContainsKey(windowName))
                return;
            if (!WinInstance.ContainsKey(ownerWidow))
                return;
            var owner = (Window)WinInstance[ownerWidow];
            var win = (Window)Activator.CreateInstance((Type)Windows[windowName]);
            win.DataContext = vm;
            win.Owner = owner;
            
            if (!WinInstance.ContainsKey(windowName))
            {
                WinInstance.Add(windowName, win);
                
            }
            win.Show();
        }
        /// <summary>
        /// Combines the owner lookup with constructorArgs, which must match a public constructor of
        /// the registered type.
        /// </summary>
        public static void CreateWindowWithOwner(string windowName, string ownerWidow, BaseViewModel vm, params object[] constructorArgs)
        {
            if (WinInstance.ContainsKey(windowName))
                return;
            if (!Windows.ContainsKey(windowName))
                return;
            if (!WinInstance.ContainsKey(ownerWidow))
                return;
            var owner = (Window)WinInstance[ownerWidow];

            var windowType = (Type)Windows[windowName];
            var win = (Window)Activator.CreateInstance(windowType, constructorArgs);
            win.DataContext = vm;
            win.Owner = owner;
           
            if (!WinInstance.ContainsKey(windowName))
            {
                WinInstance.Add(windowName, win);
                
            }
            win.Show();
        }
        /// <summary>
        /// Returns before creating anything when targetWindow is zero. Otherwise the window is
        /// shown without taking focus, placed on the same virtual desktop as targetWindow, and
        /// activated in finally on every path, including the early return for an empty desktop id.
        /// </summary>
        public static void CreateWindowWithVirtualDesktop(string windowName, IntPtr targetWindow)
        {
            if (WinInstance.ContainsKey(windowName))
                return;

            if (!Windows.ContainsKey(windowName))
                return;

            if (targetWindow == IntPtr.Zero)
                return;

            var targetWindowType = (Type)Windows[windowName];
            var win = (Window)Activator.CreateInstance(targetWindowType);

            try
            {
                if (!WinInstance.ContainsKey(windowName))
                {
                    WinInstance.Add(windowName, win);
                }
                
                win.ShowActivated = false;
                win.Show();
                
                var targetDesktopId = VirtualDesktopHelper.GetWindowDesktopId(targetWindow);
                
                // An empty id leaves the window on the current desktop.
                if (targetDesktopId == Guid.Empty)
                    return;

                var windowHandle = new WindowInteropHelper(win).Handle;
                
                var moveResult = VirtualDesktopHelper.MoveWindowToDesktop(windowHandle, targetDesktopId);
            }
            catch (Exception ex)
            {
                // On failure the window is shown again, the error is logged, and the window is
                // still recorded under its name.
                win.Show();
                MToolkit.Log.LogHelper.LogError($"无法移动到同一虚拟桌面: {ex.Message}");
            }
            finally
            {
                win.Activate();
            }
        }
        #endregion
        /// <summary>
        /// Drops the entry without closing the window. The window stays open but can no longer be
        /// reached by name, and the name can be created again.
        /// </summary>
        public static void RemoveWindowInstance(string windowName)
        {
            lock (obj)
            {
                if (WinInstance.ContainsKey(windowName))
                {
                    WinInstance.Remove(windowName);
                }
            }
        }
    }
}
