using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

using InkCanvasPaint.ViewModels;
using InkCanvasPaint.Views;

namespace InkCanvasPaint.Service
{
    /// <summary>
    /// The work behind the drawing window's commands: it reads the tool state from the window's
    /// view model and puts it on the window's InkCanvas (pen, eraser, selection) or closes it.
    /// </summary>
    static class MainOperationService
    {
        /// <summary>
        /// Event name prefix set by RubberSizeChangeCommand, followed by the eraser size index.
        /// </summary>
        private const string RubberSizeChangeEvent = "RubberSizeChangeCommand";

        /// <summary>
        /// Main窗口初始化：橡皮大小取橡皮大小菜单的当前项，画布用当前工具
        /// </summary>
        public static void WindowLoaded(MainWindow window)
        {
            MainWindowsViewModel viewModel = window.DataContext as MainWindowsViewModel;
            viewModel.RubberSize = viewModel.List_RubberSizeModel[viewModel.RubberSizeIndex].Size;
            ApplyTool(window);
        }

        /// <summary>
        /// 退出程序：关闭窗口，程序随之结束
        /// </summary>
        public static void BtnExit(MainWindow window)
        {
            window.Close();
        }

        /// <summary>
        /// 菜单选择：换工具，关闭画笔、橡皮菜单
        /// </summary>
        public static void ListSelectionChangedCommand(MainWindow window)
        {
            MainWindowsViewModel viewModel = window.DataContext as MainWindowsViewModel;
            viewModel.PopupPenIsOpen = false;
            viewModel.PopupRubberIsOpen = false;
            ApplyTool(window);
        }

        /// <summary>
        /// 菜单按钮：用当前工具，并打开它的菜单（画笔：颜色和大小；橡皮：类型和大小）
        /// </summary>
        public static void ListBoxMenuClickCommand(MainWindow window)
        {
            MainWindowsViewModel viewModel = window.DataContext as MainWindowsViewModel;
            ApplyTool(window);
            viewModel.PopupPenIsOpen = viewModel.IndexMenuModel == 1;
            viewModel.PopupRubberIsOpen = viewModel.IndexMenuModel == 2;
        }

        /// <summary>
        /// 选择画笔颜色、大小：取两个菜单的当前项
        /// </summary>
        public static void PenSelectionChangedCommand(MainWindow window)
        {
            MainWindowsViewModel viewModel = window.DataContext as MainWindowsViewModel;
            viewModel.Color = viewModel.List_ImageModel[viewModel.PenColorIndex].Color;
            viewModel.PaintBrushSize = viewModel.List_PenSizeModel[viewModel.PenSizeIndex].Size;
            ApplyTool(window);
        }

        /// <summary>
        /// 橡皮类型切换：RubberClearState 已随 RubberModelIndex 改变
        /// </summary>
        public static void RubberModelChangeCommand(MainWindow window)
        {
            ApplyTool(window);
        }

        /// <summary>
        /// Runs the event named in the view model's EventName.
        /// </summary>
        public static void RespondEventCommand(MainWindow window)
        {
            MainWindowsViewModel viewModel = window.DataContext as MainWindowsViewModel;
            if (viewModel.EventName.StartsWith(RubberSizeChangeEvent))
            {
                int index = int.Parse(viewModel.EventName.Substring(RubberSizeChangeEvent.Length));
                viewModel.RubberSize = viewModel.List_RubberSizeModel[index].Size;
            }
            ApplyTool(window);
        }

        /// <summary>
        /// Puts the view model's tool on the canvas: menu index 0 selects strokes, 1 draws with the
        /// pen's colour and size, 2 erases (a whole note when RubberClearState, else by point with
        /// RubberSize).
        /// </summary>
        private static void ApplyTool(MainWindow window)
        {
            MainWindowsViewModel viewModel = window.DataContext as MainWindowsViewModel;
            InkCanvas inkCanvas = window.inkCanvas;
            inkCanvas.DefaultDrawingAttributes.Color = (Color)ColorConverter.ConvertFromString(viewModel.Color);
            inkCanvas.DefaultDrawingAttributes.Width = viewModel.PaintBrushSize;
            inkCanvas.DefaultDrawingAttributes.Height = viewModel.PaintBrushSize;
            inkCanvas.EraserShape = new EllipseStylusShape(viewModel.RubberSize, viewModel.RubberSize);

            viewModel.SelectedState = viewModel.IndexMenuModel == 0;
            viewModel.BrushState = viewModel.IndexMenuModel == 1;
            viewModel.RubberState = viewModel.IndexMenuModel == 2;
            switch (viewModel.IndexMenuModel)
            {
                case 0:
                    inkCanvas.EditingMode = InkCanvasEditingMode.Select;
                    break;
                case 1:
                    inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
                    break;
                case 2:
                    // The canvas shows a new eraser shape only once its editing mode is set again.
                    inkCanvas.EditingMode = InkCanvasEditingMode.None;
                    inkCanvas.EditingMode = viewModel.RubberClearState ? InkCanvasEditingMode.EraseByStroke : InkCanvasEditingMode.EraseByPoint;
                    break;
            }
        }
    }
}
