using System.Windows;
using System.Windows.Input;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Binds the system window commands (close, minimize, maximize, restore) of a window, so
    /// buttons of a custom title bar can use SystemCommands.*Command.
    /// </summary>
    public class WindowCommandHelper
    {
        private readonly Window _window;

        public WindowCommandHelper(Window window)
        {
            _window = window;
        }

        public void ActiveCommands()
        {
            _window.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, (s, e) => SystemCommands.CloseWindow(_window)));
            _window.CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, (s, e) => SystemCommands.MinimizeWindow(_window),
                (s, e) => e.CanExecute = _window.ResizeMode != ResizeMode.NoResize));
            _window.CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, (s, e) => SystemCommands.MaximizeWindow(_window),
                (s, e) => e.CanExecute = _window.ResizeMode == ResizeMode.CanResize || _window.ResizeMode == ResizeMode.CanResizeWithGrip));
            _window.CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, (s, e) => SystemCommands.RestoreWindow(_window),
                (s, e) => e.CanExecute = _window.ResizeMode == ResizeMode.CanResize || _window.ResizeMode == ResizeMode.CanResizeWithGrip));
        }
    }
}
