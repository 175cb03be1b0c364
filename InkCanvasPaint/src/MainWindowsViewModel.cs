/*
 * A view model for an ink drawing window that keeps the main menu, pen colour and size lists, the
 * eraser lists, the canvas opacity and the stroke collection as properties; most setters raise a
 * change notification through the base class so bindings refresh. InitializedAttribute fills every
 * list and picks the starting selections. Each command casts its event parameter's Parameter to
 * MainWindow and passes the window to a static MainOperationService method, sometimes after
 * setting eraser state or EventName first. Setting RubberModelIndex also sets RubberClearState, so
 * eraser mode follows the selected eraser entry for indices 0 and 1.
 */
using System.Collections.ObjectModel;
using System.Windows.Ink;
using MToolKit.MVVM.Framework;

using InkCanvasPaint.Models;
using InkCanvasPaint.Views;
using InkCanvasPaint.Service;

namespace InkCanvasPaint.ViewModels
{
    /// <summary>
    /// Derives from BaseViewModel and overrides its three initialisation hooks; only
    /// InitializedAttribute has a body, and it is where the lists and starting selections are set
    /// up.
    /// </summary>
    class MainWindowsViewModel : BaseViewModel
    {
        #region Property
        /// <summary>
        /// Starts as the four-letter text "null", not a null reference, so a binding to Blocktext
        /// shows that word until something assigns it.
        /// </summary>
        private string blocktext="null";
        /// <summary>
        /// 事件名称
        /// </summary>
        private string eventName = "";

        /// <summary>
        /// 图片颜色
        /// </summary>
        private string color = "Black";

        /// <summary>
        /// 列表当前index
        /// </summary>
        private int indexMenuModel;

        /// <summary>
        /// RadioButton 菜单文字
        /// </summary>
        private string mainMenuRadioButtonText = "Menu";

        /// <summary>
        /// 退出按钮
        /// </summary>
        private string buttonExitText = "Exit";

        /// <summary>
        /// 菜单按钮
        /// </summary>
        private string mainMenuButtonText = "Menu";

        /// <summary>
        /// 绘制类型Radio
        /// </summary>
        private string mainSelectRadioButtonText = "MouseType";

        /// <summary>
        /// 画笔，橡皮按钮打开菜单
        /// </summary>
        private bool popupPenIsOpen;

        /// <summary>
        /// 橡皮菜单
        /// </summary>
        private bool popupRubberIsOpen;

        /// <summary>
        /// 菜单区域
        /// </summary>
        private ObservableCollection<CropTypeModel> list_MenuModel = new ObservableCollection<CropTypeModel>();

        /// <summary>
        /// 颜色菜单
        /// </summary>
        private ObservableCollection<ImageColorModel> list_ImageModel = new ObservableCollection<ImageColorModel>();

        /// <summary>
        /// 橡皮菜单
        /// </summary>
        private ObservableCollection<RubberModel> List_rubberModel = new ObservableCollection<RubberModel>();

        /// <summary>
        /// 画笔大小菜单
        /// </summary>
        private ObservableCollection<PenSizeModel> list_PenSizeModel = new ObservableCollection<PenSizeModel>();

        /// <summary>
        /// 橡皮大小菜单
        /// </summary>
        private ObservableCollection<PenSizeModel> list_RubberSizeModel = new ObservableCollection<PenSizeModel>();

        /// <summary>
        /// 选择颜色index
        /// </summary>
        private int penColorIndex;

        /// <summary>
        /// 选择笔选择index
        /// </summary>
        private int penSizeIndex;

        /// <summary>
        /// 橡皮菜单index
        /// </summary>
        private int rubberModelIndex;

        /// <summary>
        /// 橡皮大小index
        /// </summary>
        private int rubberSizeIndex;

        /// <summary>
        /// 透明
        /// </summary>
        private double inkCanvasOpacity;

        /// <summary>
        /// 画笔按钮
        /// </summary>
        private bool brushState = true;

        /// <summary>
        /// 橡皮按钮
        /// </summary>
        private bool rubberState;

        /// <summary>
        /// 橡皮类型true:批注清除，false：常规橡皮
        /// </summary>
        private bool rubberClearState;

        /// <summary>
        /// 选择框按钮
        /// </summary>
        private bool selectedState;

        /// <summary>
        /// 批注存储
        /// </summary>
        private StrokeCollection strokes = new StrokeCollection();

        /// <summary>
        /// 画笔大小
        /// </summary>
        private double paintBrushSize = 10;

        /// <summary>
        /// 橡皮大小
        /// </summary>
        private double rubberSize;

        /// <summary>
        /// Text for a bound block; nothing in this class assigns it after the field initialiser.
        /// </summary>
        public string Blocktext
        {
            get { return blocktext; }
            set
            {
                blocktext = value;
                RaisePropertyChanged("Blocktext");
            }
        }
        /// <summary>
        /// Holds an event name string; RubberSizeChangeCommand writes it just before calling the
        /// service, for example "RubberSizeChangeCommand2" when RubberSizeIndex is 2.
        /// </summary>
        public string EventName
        {
            get { return eventName; }
            set
            {
                eventName = value;
                RaisePropertyChanged("EventName");
            }
        }

        /// <summary>
        /// A colour name string; InitializedAttribute copies it from the Color of the
        /// List_ImageModel entry at PenColorIndex, so with index 2 it takes the third entry's
        /// value.
        /// </summary>
        public string Color
        {
            get { return color; }
            set
            {
                color = value;
                RaisePropertyChanged("Color");
            }
        }

        /// <summary>
        /// Selected position in List_MenuModel; initialisation sets 1, the entry added with id 1.
        /// </summary>
        public int IndexMenuModel
        {
            get { return indexMenuModel; }
            set
            {
                indexMenuModel = value;
                RaisePropertyChanged("IndexMenuModel");
            }
        }

        /// <summary>
        /// Unlike the other setters this one raises no change notification, so a binding only picks
        /// up a new value when it re-reads the property for some other reason.
        /// </summary>
        public string MainMenuRadioButtonText
        {
            get { return mainMenuRadioButtonText; }
            set
            {
                mainMenuRadioButtonText = value;
            }
        }

        public string ButtonExitText
        {
            get { return buttonExitText; }
            set
            {
                buttonExitText = value;
                RaisePropertyChanged("ButtonExitText");
            }
        }

        public string MainMenuButtonText
        {
            get { return mainMenuButtonText; }
            set
            {
                mainMenuButtonText = value;
                RaisePropertyChanged("MainMenuButtonText");
            }
        }

        public string MainSelectRadioButtonText
        {
            get { return mainSelectRadioButtonText; }
            set
            {
                mainSelectRadioButtonText = value;
                RaisePropertyChanged("MainSelectRadioButtonText");
            }
        }

        /// <summary>
        /// Open state for the pen popup; nothing in this class sets it, so it changes only through
        /// bindings or other callers.
        /// </summary>
        public bool PopupPenIsOpen
        {
            get { return popupPenIsOpen; }
            set
            {
                popupPenIsOpen = value;
                RaisePropertyChanged("PopupPenIsOpen");
            }
        }

        /// <summary>
        /// Open state for the eraser popup; like PopupPenIsOpen it is not assigned anywhere in this
        /// class.
        /// </summary>
        public bool PopupRubberIsOpen
        {
            get { return popupRubberIsOpen; }
            set
            {
                popupRubberIsOpen = value;
                RaisePropertyChanged("PopupRubberIsOpen");
            }
        }

        /// <summary>
        /// 菜单区域-列表
        /// </summary>
        public ObservableCollection<CropTypeModel> List_MenuModel
        {
            // Replacing the whole collection raises a notification; adding or removing items goes
            // through ObservableCollection's own collection events instead.
            get { return list_MenuModel; }
            set
            {
                list_MenuModel = value;
                RaisePropertyChanged("List_MenuModel");
            }
        }

        /// <summary>
        /// 颜色菜单-列表
        /// </summary>
        public ObservableCollection<ImageColorModel> List_ImageModel
        {
            get { return list_ImageModel; }
            set
            {
                list_ImageModel = value;
                RaisePropertyChanged("List_ImageModel");
            }
        }

        /// <summary>
        /// 橡皮菜单-列表
        /// </summary>
        public ObservableCollection<RubberModel> List_RubberModel
        {
            // The backing field is named List_rubberModel with a capital L, which differs from the
            // other list fields' naming.
            get { return List_rubberModel; }
            set
            {
                List_rubberModel = value;
                RaisePropertyChanged("List_RubberModel");
            }
        }

        /// <summary>
        /// radio选中index
        /// </summary>
        public int PenColorIndex
        {
            // Initialisation sets 2 and reads List_ImageModel at this index, so the value must
            // stay within the six colour entries when used that way.
            get { return penColorIndex; }
            set
            {
                penColorIndex = value;
                RaisePropertyChanged("PenColorIndex");
            }
        }

        /// <summary>
        /// 画笔大小菜单-列表
        /// </summary>
        public ObservableCollection<PenSizeModel> List_PenSizeModel
        {
            get { return list_PenSizeModel; }
            set
            {
                list_PenSizeModel = value;
                RaisePropertyChanged("List_PenSizeModel");
            }
        }

        /// <summary>
        /// 橡皮大小菜单-列表
        /// </summary>
        public ObservableCollection<PenSizeModel> List_RubberSizeModel
        {
            get { return list_RubberSizeModel; }
            set
            {
                list_RubberSizeModel = value;
                RaisePropertyChanged("List_RubberSizeModel");
            }
        }

        /// <summary>
        /// 大小菜单选中index
        /// </summary>
        public int PenSizeIndex
        {
            // Initialisation sets 0, the 8 entry in List_PenSizeModel; PaintBrushSize is assigned
            // separately and does not follow this index in this class.
            get { return penSizeIndex; }
            set
            {
                penSizeIndex = value;
                RaisePropertyChanged("PenSizeIndex");
            }
        }

        /// <summary>
        /// 橡皮菜单选中index
        /// </summary>
        public int RubberModelIndex
        {
            get { return rubberModelIndex; }
            set
            {
                // The field is written first so the switch below, which reads through the getter,
                // sees the new value.
                rubberModelIndex = value;
                // Index 0 selects the normal eraser and 1 the stroke-clearing one, matching the
                // ids of the two List_RubberModel entries; any other value leaves RubberClearState
                // as it was. RubberClearState's notification fires before RubberModelIndex's.
                switch (RubberModelIndex)
                {
                    case 0:
                        RubberClearState = false;
                        break;
                    case 1:
                        RubberClearState = true;
                        break;
                }
                RaisePropertyChanged("RubberModelIndex");
            }
        }

        /// <summary>
        /// 橡皮大小菜单index
        /// </summary>
        public int RubberSizeIndex
        {
            // Selected position in List_RubberSizeModel; its value is appended to EventName by
            // RubberSizeChangeCommand.
            get { return rubberSizeIndex; }
            set
            {
                rubberSizeIndex = value;
                RaisePropertyChanged("RubberSizeIndex");
            }
        }

        /// <summary>
        /// 透明
        /// </summary>
        public double InkCanvasOpacity
        {
            // Stays at the double default 0 until InitializedAttribute sets 0.01.
            get { return inkCanvasOpacity; }
            set
            {
                inkCanvasOpacity = value;
                RaisePropertyChanged("InkCanvasOpacity");
            }
        }

        /// <summary>
        /// 画笔按钮状态
        /// </summary>
        public bool BrushState
        {
            // Starts true both from the field initialiser and from InitializedAttribute.
            get { return brushState; }
            set
            {
                brushState = value;
                RaisePropertyChanged("BrushState");
            }
        }

        /// <summary>
        /// 橡皮按钮状态
        /// </summary>
        public bool RubberState
        {
            get { return rubberState; }
            set
            {
                rubberState = value;
                RaisePropertyChanged("RubberState");
            }
        }

        /// <summary>
        /// 橡皮类型批注清除
        /// </summary>
        public bool RubberClearState
        {
            // Normally changed through RubberModelIndex rather than directly, so the two stay
            // consistent.
            get { return rubberClearState; }
            set
            {
                rubberClearState = value;
                RaisePropertyChanged("RubberClearState");
            }
        }

        /// <summary>
        /// 选择框按钮状态
        /// </summary>
        public bool SelectedState
        {
            get { return selectedState; }
            set
            {
                selectedState = value;
                RaisePropertyChanged("SelectedState");
            }
        }

        /// <summary>
        /// 批注
        /// </summary>
        public StrokeCollection Strokes
        {
            // Only replacing the collection goes through this setter; strokes added to or removed
            // from the existing collection do not raise this notification.
            get { return strokes; }
            set
            {
                strokes = value;
                RaisePropertyChanged("Strokes");
            }
        }

        /// <summary>
        /// 画笔大小
        /// </summary>
        public double PaintBrushSize
        {
            // Starts at 10 from the field and is set to 10 again in InitializedAttribute.
            get { return paintBrushSize; }
            set
            {
                paintBrushSize = value;
                RaisePropertyChanged("PaintBrushSize");
            }
        }

        /// <summary>
        /// 觉橡皮大小
        /// </summary>
        public double RubberSize
        {
            // Not assigned in InitializedAttribute, so it stays 0 unless something else sets it.
            get { return rubberSize; }
            set
            {
                rubberSize = value;
                RaisePropertyChanged("RubberSize");
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Main窗口初始化
        /// </summary>
        public DelegateCommand<EventCommandParameter> WindowLoadedCommand
        {
            get
            {
                // Each read of the property builds a new DelegateCommand. The as cast gives a null
                // window when Parameter is not a MainWindow, and that null is passed on to the
                // service.
                return new DelegateCommand<EventCommandParameter>( parameter =>
                {
                    MainWindow window = parameter.Parameter as MainWindow;
                    MainOperationService.WindowLoaded(window);
                });
            }
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        public DelegateCommand<EventCommandParameter> BtnExitCommand
        {
            get
            {
                // Hands the window to MainOperationService.BtnExit; this class does no cleanup of
                // its own before that call.
                return new DelegateCommand<EventCommandParameter>(parameter =>
                {
                    MainWindow window = parameter.Parameter as MainWindow;
                    MainOperationService.BtnExit(window);
                });
            }
        }

        /// <summary>
        /// 菜单选择
        /// </summary>
        public DelegateCommand<EventCommandParameter> ListSelectionChangedCommand
        {
            get
            {
                // Passes the window to the service's selection handler; IndexMenuModel is not
                // changed here, so any change comes from the binding.
                return new DelegateCommand<EventCommandParameter>(parameter =>
                {
                    MainWindow window = parameter.Parameter as MainWindow;
                    MainOperationService.ListSelectionChangedCommand(window);
                });
            }
        }

        /// <summary>
        /// 菜单按钮
        /// </summary>
        public DelegateCommand<EventCommandParameter> ListBoxMenuClickCommand
        {
            get
            {
                return new DelegateCommand<EventCommandParameter>(parameter =>
                {
                    MainWindow window = parameter.Parameter as MainWindow;
                    // Resetting to 0 runs the RubberModelIndex setter, which sets RubberClearState
                    // to false, so the eraser is back in normal mode before the service handles
                    // the menu click.
                    RubberModelIndex = 0;
                    MainOperationService.ListBoxMenuClickCommand(window);
                });
            }
        }

        /// <summary>
        /// 选择画笔颜色
        /// </summary>
        public DelegateCommand<EventCommandParameter> PenSelectionChangedCommand 
        {
            get
            {
                // Passes the window to the service for a pen colour change; PenColorIndex and
                // Color are not updated here.
                return new DelegateCommand<EventCommandParameter>(parameter =>
                {
                    MainWindow window = parameter.Parameter as MainWindow;
                    MainOperationService.PenSelectionChangedCommand(window);
                });
            }
        }

        /// <summary>
        /// 橡皮类型切换
        /// </summary>
        public DelegateCommand<EventCommandParameter> RubberModelChangeCommand
        {
            get
            {
                return new DelegateCommand<EventCommandParameter>(parameter =>
                {
                    // Passes the window to the service; RubberModelIndex itself is expected to be
                    // updated by its binding, which also sets RubberClearState.
                    MainWindow window = parameter.Parameter as MainWindow;
                    MainOperationService.RubberModelChangeCommand(window);
                });
            }
        }

        /// <summary>
        /// 橡皮大小按钮
        /// </summary>
        public DelegateCommand<EventCommandParameter> RubberSizeOpenCommand
        {
            get
            {
                return new DelegateCommand<EventCommandParameter>(parameter =>
                {
                    // The window is cast but not used; the only effect is resetting
                    // RubberModelIndex to 0, which turns RubberClearState off.
                    MainWindow window = parameter.Parameter as MainWindow;
                    RubberModelIndex = 0;
                });
            }
        }

        /// <summary>
        /// 橡皮大小改变
        /// </summary>
        public DelegateCommand<EventCommandParameter> RubberSizeChangeCommand
        {
            get
            {
                return new DelegateCommand<EventCommandParameter>(parameter =>
                {
                    MainWindow window = parameter.Parameter as MainWindow;
                    // Reads the view model from the window's DataContext rather than using this
                    // instance, so it acts on whichever view model the window is bound to; a
                    // window that is null or bound to another type would leave viewModel null.
                    MainWindowsViewModel viewModel = window.DataContext as MainWindowsViewModel;
                    // EventName is set before the service call so the combined name, for example
                    // "RubberSizeChangeCommand0" for the first size entry, is already in place
                    // when the service runs.
                    viewModel.EventName = "RubberSizeChangeCommand" + viewModel.RubberSizeIndex;
                    MainOperationService.RespondEventCommand(window);
                });
            }
        }
        #endregion

        /// <summary>
        /// Order matters here: the colour list must be filled before PenColorIndex is used to index
        /// it, otherwise List_ImageModel[2] would throw ArgumentOutOfRangeException.
        /// </summary>
        protected override void InitializedAttribute()
        {
            #region List_Menu
            // Each entry has an id, a label, and an image path for its normal and selected looks;
            // ids 0 to 2 match the list positions.
            List_MenuModel.Add(new CropTypeModel(0, "选择", "/InkCanvasPaint;component/Resouces/imgs/MenuBar/Choose_Normal.png", "/InkCanvasPaint;component/Resouces/imgs/MenuBar/Choose_Sel.png"));
            List_MenuModel.Add(new CropTypeModel(1, "画笔", "/InkCanvasPaint;component/Resouces/imgs/MenuBar/Pen_Normal.png", "/InkCanvasPaint;component/Resouces/imgs/MenuBar/Pen_Sel.png"));
            List_MenuModel.Add(new CropTypeModel(2, "橡皮", "/InkCanvasPaint;component/Resouces/imgs/MenuBar/Rubber_Normal.png", "/InkCanvasPaint;component/Resouces/imgs/MenuBar/Rubber_Sel.png"));
            #endregion
            // Selects position 1, the second entry added above.
            IndexMenuModel = 1;//菜单当前选择Index

            #region List_Color
            // Six entries with ids 0 to 5 matching their positions; the second entry's two strings
            // differ ("White" and "Silver") while the others repeat one name.
            List_ImageModel.Add(new ImageColorModel(0, "Black", "Black"));
            List_ImageModel.Add(new ImageColorModel(1, "White", "Silver"));
            List_ImageModel.Add(new ImageColorModel(2, "Red", "Red"));
            List_ImageModel.Add(new ImageColorModel(3, "Yellow", "Yellow"));
            List_ImageModel.Add(new ImageColorModel(4, "Blue", "Blue"));
            List_ImageModel.Add(new ImageColorModel(5, "Green", "Green"));
            #endregion

            #region List_PenSize
            // Three pen sizes, 8, 14 and 22, with ids 0 to 2 matching their positions.
            List_PenSizeModel.Add(new PenSizeModel(0, 8));
            List_PenSizeModel.Add(new PenSizeModel(1, 14));
            List_PenSizeModel.Add(new PenSizeModel(2, 22));
            PenColorIndex = 2;//画笔颜色Index
            // With PenColorIndex 2 this reads the third colour entry, the one added with id 2.
            Color = List_ImageModel[PenColorIndex].Color;//画笔颜色
            PenSizeIndex = 0;//画笔大小Index
            // Set as a plain value, independent of PenSizeIndex, so the brush starts at 10 even
            // though index 0 points at the 8 entry.
            PaintBrushSize = 10;//画笔大小
            BrushState = true;//画笔状态
            RubberState = false;//橡皮状态
            #endregion

            // A very low opacity of 0.01 rather than 0.
            InkCanvasOpacity = 0.01;//不透明度

            #region List_Rubber
            // Ids 0 and 1 line up with the two cases in RubberModelIndex's setter, so picking the
            // second entry turns on stroke clearing.
            List_RubberModel.Add(new RubberModel(0, "橡皮", "/InkCanvasPaint;component/Resouces/imgs/SubMenu/RubberNormal.png"));
            List_RubberModel.Add(new RubberModel(1, "清除笔记", "/InkCanvasPaint;component/Resouces/imgs/SubMenu/RubberClear.png"));
            // Same three sizes as the pen list, kept as separate PenSizeModel instances.
            List_RubberSizeModel.Add(new PenSizeModel(0, 8));
            List_RubberSizeModel.Add(new PenSizeModel(1, 14));
            List_RubberSizeModel.Add(new PenSizeModel(2, 22));
            // Only the index is set; RubberSize is left at its default 0.
            RubberSizeIndex = 0;//橡皮大小菜单Inde
            #endregion
        }

        /// <summary>
        /// Empty because each command property builds its DelegateCommand when it is read, rather
        /// than once here.
        /// </summary>
        protected override void InitializedCommand()
        {
        }

        /// <summary>
        /// Empty; the button texts keep their English defaults from the field initialisers.
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
        }
    }
}
