/*
 * Attaches reusable behaviours to WPF elements through attached properties whose change callbacks
 * do the work. Blackout dates are copied into a DatePicker, a caret position is applied when a
 * TextBox loads, and system window commands are enabled through WindowCommandHelper. TextBlocks
 * get overflow tooltips, ListViews scroll to the top when their collection changes, named popups
 * open next to the element that sets a flag, children are pushed into a Grid, and a window can
 * switch to a borderless transparent style. Each callback checks the target's type and ignores
 * others. The popup flags share one lookup that climbs to the nearest Window or UserControl and
 * searches its visual tree by name.
 */
using MControls;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shell;
using NorriNor.Controls;
using NorriNor.Controls.Base;
using NorriNor.Helpers;

namespace NorriNor.Extensions
{
    // 通用附加属性工具类
    internal partial class AttachedProperties : DependencyObject
    {
        /// <summary>
        /// Holds a blackout-date collection that, once set on a DatePicker, replaces the picker's
        /// own blackout ranges; on other element types the value is stored but has no effect.
        /// </summary>
        public static DependencyProperty RegisterBlackoutDatesProperty = DependencyProperty.RegisterAttached("RegisterBlackoutDates", typeof(CalendarBlackoutDatesCollection), typeof(AttachedProperties), new PropertyMetadata(null, OnRegisterCommandBindingChanged));

        //设置禁用的GetCalendarBlackoutDatesCollection值
        public static void SetRegisterBlackoutDates(UIElement element, CalendarBlackoutDatesCollection value)
        {
            // A null element makes the setter a no-op and the getter return null.
            element?.SetValue(RegisterBlackoutDatesProperty, value);
        }
        //获取禁用的GetCalendarBlackoutDatesCollection值
        public static CalendarBlackoutDatesCollection GetRegisterBlackoutDates(UIElement element)
        {
            return (CalendarBlackoutDatesCollection)element?.GetValue(RegisterBlackoutDatesProperty);
        }
        //当值发生变化的时候进行操作
        static void OnRegisterCommandBindingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Nothing happens for non-DatePicker targets or when the new value is null, so
            // clearing the property leaves the last copied ranges in place.
            if (sender is DatePicker datePicker)
            {
                if (e.NewValue is CalendarBlackoutDatesCollection blackoutDatesCollection)
                {
                    // The selection is cleared first because the picker rejects a blackout range
                    // that covers the currently selected date.
                    datePicker.SelectedDate = null;
                    // Old ranges are removed so the picker ends up with exactly the ranges of the
                    // new collection, copied one by one.
                    datePicker.BlackoutDates.Clear();
                    foreach (CalendarDateRange calendarDateRange in blackoutDatesCollection)
                    {
                        if (calendarDateRange.Start >= DateTime.MinValue && calendarDateRange.End <= DateTime.MaxValue)
                        {
                            datePicker.BlackoutDates.Add(calendarDateRange);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requested caret position for a TextBox, default 0; the callback does not move the caret
        /// itself but applies the value at the TextBox's next Loaded event.
        /// </summary>
        public static readonly DependencyProperty MyCaretIndexProperty = DependencyProperty.RegisterAttached("MyCaretIndex", typeof(int), typeof(AttachedProperties), new PropertyMetadata(0, OnCaretIndexChanged));

        public static int GetMyCaretIndex(DependencyObject obj) => (int)obj.GetValue(MyCaretIndexProperty);

        public static void SetMyCaretIndex(DependencyObject obj, int value) => obj.SetValue(MyCaretIndexProperty, value);

        private static void OnCaretIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                // 在CaretIndex改变后，设置TextBox的CaretIndex
                textBox.Loaded -= TextBox_Loaded;
                // Removing before adding keeps a single subscription even if the value changes
                // several times before the TextBox loads.
                textBox.Loaded += TextBox_Loaded;
            }
        }

        private static void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // The handler detaches itself, so the caret is set once per change of the
                // property.
                textBox.Loaded -= TextBox_Loaded;
                int myCaretIndex = GetMyCaretIndex(textBox);
                // Out-of-range values are ignored: with text "abc" (length 3), 0 through 3 are
                // applied, while 5 or -1 leave the caret where it is.
                if (myCaretIndex >= 0 && myCaretIndex <= textBox.Text.Length)
                {
                    textBox.CaretIndex = myCaretIndex;
                }
            }
        }
        #region 主窗体

        /// <summary>
        /// When set to true on a Window, wires the window's system commands through a new
        /// WindowCommandHelper.
        /// </summary>
        public static readonly DependencyProperty IsBindingToSystemCommandsProperty = DependencyProperty.RegisterAttached("IsBindingToSystemCommands", typeof(bool), typeof(AttachedProperties), new PropertyMetadata(false, OnIsBindingToSystemCommandsChanged));

        public static bool GetIsBindingToSystemCommands(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsBindingToSystemCommandsProperty);
        }

        public static void SetIsBindingToSystemCommands(DependencyObject obj, bool value)
        {
            obj.SetValue(IsBindingToSystemCommandsProperty, value);
        }

        private static void OnIsBindingToSystemCommandsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool isBinding = (bool)e.NewValue;
            if (d is Window window)
            {
                // Only the switch to true acts; setting false later does not undo the commands
                // that were activated.
                if (isBinding)
                {
                    // The helper is not kept in a field; ActiveCommands is called right after
                    // construction.
                    WindowCommandHelper windowCommandHelper = new WindowCommandHelper(window);
                    windowCommandHelper.ActiveCommands();
                }
            }
        }

        #endregion
        #region TextBlock

        // 添加附加属性用于判断是否显示提示
        // 附加属性声明
        public static readonly DependencyProperty ShowTooltipOnOverflowProperty = DependencyProperty.RegisterAttached("ShowTooltipOnOverflow", typeof(bool), typeof(AttachedProperties), new PropertyMetadata(false, OnShowTooltipOnOverflowChanged));
        public static bool GetShowTooltipOnOverflow(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowTooltipOnOverflowProperty);
        }

        public static void SetShowTooltipOnOverflow(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowTooltipOnOverflowProperty, value);
        }

        // 属性值变化回调
        private static void OnShowTooltipOnOverflowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Applies only to TextBlocks; because the callback runs only on a change, setting true
            // twice in a row does not subscribe twice.
            if (d is TextBlock textBlock && e.NewValue is bool)
            {
                if ((bool)e.NewValue)
                {
                    // 只在启用时添加事件处理
                    textBlock.Loaded += TextBlock_Loaded;
                    // Loaded gives the first check and SizeChanged rechecks whenever the block is
                    // resized; disabling removes both handlers but leaves any tooltip already set.
                    textBlock.SizeChanged += TextBlock_SizeChanged;
                }
                else
                {
                    // 禁用时移除事件处理
                    textBlock.Loaded -= TextBlock_Loaded;
                    textBlock.SizeChanged -= TextBlock_SizeChanged;
                }
            }
        }

        private static void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateTooltip(sender as TextBlock);
        }

        private static void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateTooltip(sender as TextBlock);
        }

        /// <summary>
        /// Measures the full text as it would render with the block's own font settings, flow
        /// direction and DPI, then shows the text as a tooltip only when that width exceeds the
        /// width the block actually got.
        /// </summary>
        private static void UpdateTooltip(TextBlock textBlock)
        {
            if (textBlock != null)
            {
                // The brush only satisfies the constructor; the measured width depends on the
                // text, font, size and pixels-per-dip.
                var formattedText = new FormattedText(
                    textBlock.Text,
                    CultureInfo.CurrentCulture,
                    textBlock.FlowDirection,
                    new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
                    textBlock.FontSize,
                    Brushes.Black,
                    VisualTreeHelper.GetDpi(textBlock).PixelsPerDip);

                // 检查文本是否确实超出了视图范围
                bool isOverflowing = formattedText.Width > textBlock.ActualWidth;
                // For example, text measuring 180 device-independent pixels in a block with
                // ActualWidth 150 gets a tooltip; widening the block to 200 clears it on the next
                // SizeChanged.
                if (isOverflowing)
                {
                    ToolTipService.SetToolTip(textBlock, textBlock.Text);
                }
                else
                {
                    // 文本没有超出视图范围，移除已设置的提示
                    ToolTipService.SetToolTip(textBlock, null);
                }
            }
        }
        #endregion

        #region ListView
        /// <summary>
        /// When true on a ListView, scrolls the list to the top every time its current items view
        /// reports a collection change.
        /// </summary>
        public static readonly DependencyProperty AutoScrollToTopProperty =
           DependencyProperty.RegisterAttached(
               "AutoScrollToTop",
               typeof(bool),
               typeof(AttachedProperties),
               new PropertyMetadata(false, OnAutoScrollToTopChanged));

        public static bool GetAutoScrollToTop(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoScrollToTopProperty);
        }

        public static void SetAutoScrollToTop(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoScrollToTopProperty, value);
        }

        private static void OnAutoScrollToTopChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ListView listView && e.NewValue is bool enabled)
            {
                // ItemsSource has no changed event of its own, so a DependencyPropertyDescriptor
                // is used to observe it on this specific ListView.
                var dpd = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ListView));
                // Both the ItemsSource watcher and any collection handler are removed first, so
                // toggling the flag never stacks subscriptions and false leaves nothing attached.
                dpd.RemoveValueChanged(listView, ListView_ItemsSourceChanged);
                DetachScrollHandler(listView);
                if (enabled)
                {
                    // Only later ItemsSource assignments trigger a subscription; a collection
                    // already bound when the flag turns on gets no handler until ItemsSource is
                    // set again.
                    dpd.AddValueChanged(listView, ListView_ItemsSourceChanged);
                }
            }
        }

        /// <summary>
        /// Private per-ListView slot holding the action that unsubscribes the current collection
        /// handler, so the right view can be detached even after ItemsSource has moved on.
        /// </summary>
        private static readonly DependencyProperty ScrollDetachProperty = DependencyProperty.RegisterAttached("ScrollDetach", typeof(Action), typeof(AttachedProperties), new PropertyMetadata(null));

        private static void ListView_ItemsSourceChanged(object s, EventArgs ev)
        {
            if (s is ListView listView)
            {
                // The previous view's handler is removed before the new view is subscribed.
                DetachScrollHandler(listView);
                // With a null ItemsSource no view exists and nothing is subscribed until the next
                // assignment.
                var dataView = CollectionViewSource.GetDefaultView(listView.ItemsSource);
                if (dataView != null)
                {
                    // Every collection change, whether add, remove, move or reset, scrolls to the
                    // top.
                    NotifyCollectionChangedEventHandler handler = (snd, evt) => ScrollToTop(listView);
                    dataView.CollectionChanged += handler;
                    // The stored lambda captures this exact view and handler, since the ListView's
                    // ItemsSource may point elsewhere by the time it runs.
                    listView.SetValue(ScrollDetachProperty, (Action)(() => dataView.CollectionChanged -= handler));
                }
            }
        }

        /// <summary>
        /// Runs and then forgets the stored unsubscribe action; does nothing when none is stored.
        /// </summary>
        private static void DetachScrollHandler(ListView listView)
        {
            (listView.GetValue(ScrollDetachProperty) as Action)?.Invoke();
            listView.ClearValue(ScrollDetachProperty);
        }

        private static void ListView_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ListView listView)
            {
                var dataView = CollectionViewSource.GetDefaultView(listView.ItemsSource);
                if (dataView != null)
                    dataView.CollectionChanged += (s, ev) => ScrollToTop(listView);
                else
                    Console.WriteLine("dataView == null");
            }
        }

        /// <summary>
        /// Skips empty lists, then scrolls the first ScrollViewer found inside the list; if none is
        /// found the call does nothing.
        /// </summary>
        private static void ScrollToTop(ListView listView)
        {
            if (listView?.Items?.Count > 0)
            {
                var scrollViewer = GetDescendantByType(listView, typeof(ScrollViewer)) as ScrollViewer;
                scrollViewer?.ScrollToTop();
                Console.WriteLine("ScrollToTop");
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree, returning the element itself or the first
        /// descendant whose runtime type equals the given type, or null.
        /// </summary>
        private static Visual GetDescendantByType(Visual element, Type type)
        {
            if (element == null)
                return null;

            // The comparison is exact, so a subclass of ScrollViewer would not match.
            if (element.GetType() == type)
                return element;

            Visual foundElement = null;
            // Applying the template first creates the visual children of controls that have not
            // been templated yet, so the walk can reach them.
            if (element is FrameworkElement frameworkElement)
                frameworkElement.ApplyTemplate();

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var visual = VisualTreeHelper.GetChild(element, i) as Visual;
                // The first match in child order wins and ends the loop.
                foundElement = GetDescendantByType(visual, type);

                if (foundElement != null)
                    break;
            }

            return foundElement;
        }
        #endregion
        #region PopupCircularClock
        // IsFristCheckPopOpen 属性
        public static bool GetIsFristCheckPopOpen(DependencyObject obj) => (bool)obj.GetValue(IsFristCheckPopOpenProperty);

        public static void SetIsFristCheckPopOpen(DependencyObject obj, bool value) => obj.SetValue(IsFristCheckPopOpenProperty, value);

        public static readonly DependencyProperty IsFristCheckPopOpenProperty = DependencyProperty.RegisterAttached("IsFristCheckPopOpen",typeof(bool),typeof(AttachedProperties),new PropertyMetadata(false,OnIsFristCheckPopOpenChanged));

        /// <summary>
        /// Opens or closes the popup named FristCheckPop under the element's nearest Window or
        /// UserControl, anchored to the element; if no such popup is found the flag changes
        /// nothing.
        /// </summary>
        private static void OnIsFristCheckPopOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement frameworkElement)
            {
                var popup = FindPopup(frameworkElement, "FristCheckPop");
                if (popup != null)
                {
                    // The anchor is set before IsOpen so the popup opens at this element even when
                    // several elements drive the same popup.
                    popup.PlacementTarget = frameworkElement;
                    popup.IsOpen = (bool)e.NewValue;
                }
            }
        }

        // IsLastCheckPopOpen 属性
        public static bool GetIsLastCheckPopOpen(DependencyObject obj) => (bool)obj.GetValue(IsLastCheckPopOpenProperty);


        public static void SetIsLastCheckPopOpen(DependencyObject obj, bool value) => obj.SetValue(IsLastCheckPopOpenProperty, value);

        public static readonly DependencyProperty IsLastCheckPopOpenProperty = DependencyProperty.RegisterAttached("IsLastCheckPopOpen", typeof(bool), typeof(AttachedProperties), new PropertyMetadata(false, OnIsLastCheckPopOpenChanged));

        /// <summary>
        /// Same pattern as the first-check flag, for the popup named LastCheckPop.
        /// </summary>
        private static void OnIsLastCheckPopOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement frameworkElement)
            {
                var popup = FindPopup(frameworkElement, "LastCheckPop");
                if (popup != null)
                {
                    popup.PlacementTarget = frameworkElement;
                    popup.IsOpen = (bool)e.NewValue;
                }
            }
        }

        // IsUnablePopOpen 属性
        public static bool GetIsUnablePopOpen(DependencyObject obj) => (bool)obj.GetValue(IsUnablePopOpenProperty);


        public static void SetIsUnablePopOpen(DependencyObject obj, bool value) => obj.SetValue(IsUnablePopOpenProperty, value);

        public static readonly DependencyProperty IsUnablePopOpenProperty = DependencyProperty.RegisterAttached("IsUnablePopOpen", typeof(bool), typeof(AttachedProperties), new PropertyMetadata(false, OnIsUnablePopOpenChanged));

        /// <summary>
        /// Same pattern, for the popup named UnablePop.
        /// </summary>
        private static void OnIsUnablePopOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement frameworkElement)
            {
                var popup = FindPopup(frameworkElement, "UnablePop");
                if (popup != null)
                {
                    popup.PlacementTarget = frameworkElement;
                    popup.IsOpen = (bool)e.NewValue;
                }
            }
        }

        // IsAppointedPopOpen 属性
        public static bool GetIsAppointedPopOpen(DependencyObject obj) => (bool)obj.GetValue(IsAppointedPopOpenProperty);


        public static void SetIsAppointedPopOpen(DependencyObject obj, bool value) => obj.SetValue(IsAppointedPopOpenProperty, value);

        public static readonly DependencyProperty IsAppointedPopOpenProperty = DependencyProperty.RegisterAttached("IsAppointedPopOpen", typeof(bool), typeof(AttachedProperties), new PropertyMetadata(false, OnIsAppointedPopOpenChanged));

        /// <summary>
        /// Same pattern, for the popup named AppointedPop.
        /// </summary>
        private static void OnIsAppointedPopOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement frameworkElement)
            {
                var popup = FindPopup(frameworkElement, "AppointedPop");
                if (popup != null)
                {
                    popup.PlacementTarget = frameworkElement;
                    popup.IsOpen = (bool)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Climbs from the element to the nearest Window or UserControl and searches that root's
        /// visual tree for a Popup with the given name, returning null when no such root or popup
        /// exists.
        /// </summary>
        private static Popup FindPopup(DependencyObject startElement, string popupName)
        {
            DependencyObject parent = startElement;

            while (parent != null && !(parent is Window) && !(parent is UserControl))
            {
                // The logical parent is preferred; the visual parent covers elements that have no
                // logical parent.
                parent = LogicalTreeHelper.GetParent(parent) ?? VisualTreeHelper.GetParent(parent);
            }

            if (parent == null)
                return null;

            return FindPopupInChildren(parent, popupName);
        }

        private static Popup FindPopupInChildren(DependencyObject parent, string popupName)
        {
            if (parent == null)
                return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                // A match needs both the name and the Popup type; a same-named element of another
                // type is passed over and its children are still searched.
                if (child is FrameworkElement childFrameworkElement && childFrameworkElement.Name == popupName &&
                    child is Popup childPopup)
                {
                    return childPopup;
                }

                var foundPopup = FindPopupInChildren(child, popupName);
                if (foundPopup != null)
                {
                    return foundPopup;
                }
            }

            return null;
        }
        #endregion
        #region StackPanel
        /// <summary>
        /// Pushes an element into a Grid: each non-null UIElement value is appended to the Grid's
        /// children, and a null value clears all of them.
        /// </summary>
        public static readonly DependencyProperty AddChildProperty = DependencyProperty.RegisterAttached("AddChild",typeof(object),typeof(AttachedProperties),new PropertyMetadata(null,new PropertyChangedCallback(OnAddChildChanged)));

        public static void SetAddChild(DependencyObject element,object value)
        {
            element.SetValue(AddChildProperty,value);
        }

        public static object GetAddChild(DependencyObject element)
        {
            return  element.GetValue(AddChildProperty);
        }

        private static void OnAddChildChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)

        {
            // Skipped at design time so designer previews do not add or remove children.
            if (DesignerProperties.GetIsInDesignMode(d))
                return;

            if (d is Grid grid && e.NewValue is UIElement newChild)
            {
                // Earlier values are not removed, so successive assignments accumulate children;
                // values that are neither UIElement nor null are ignored.
                grid.Children.Add(newChild);
            }
            else if (d is Grid grid2 && e.NewValue == null)
            {
                // Clearing removes every child of the Grid, including ones declared in markup.
                grid2.Children.Clear();
            }
        }

        /// <summary>
        /// Flag whose callback opens a popup named by the element's Tag string; IsWbPopOpen serves
        /// as its getter.
        /// </summary>
        public static bool IsWbPopOpen(DependencyObject obj) => (bool)obj.GetValue(IsWbPopOpenProperty);

        public static void SetIsWbPopOpen(DependencyObject obj, bool value) => obj.SetValue(IsWbPopOpenProperty, value);

        // Using a DependencyProperty as the backing store for IsWbPopOpen.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsWbPopOpenProperty =
            DependencyProperty.RegisterAttached("IsWbPopOpen", typeof(bool), typeof(AttachedProperties), new PropertyMetadata(false, OnIsWbPopOpenChanged));

        // 修改的属性
        private static void OnIsWbPopOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement frameworkElement)
            {
                // The Tag text is the popup name; a PointerPopup with that name is tried first.
                var popup = FindPopup<PointerPopup>(frameworkElement, frameworkElement.Tag.ToString());
                if (popup != null)
                {
                    popup.PlacementTarget = frameworkElement;
                    // Opening happens before centring: HorizontalOffset = (target width − child
                    // width) / 2, so a 100-wide target and a 160-wide child give −30, shifting the
                    // popup 30 left so both share a centre.
                    popup.IsOpen = (bool)e.NewValue;
                    //调整弹窗显示位置，使弹窗居中显示。
                    if (popup. Child is FrameworkElement ele)
                        popup.HorizontalOffset = (frameworkElement.ActualWidth- ele.ActualWidth) / 2;
                }
                else
                {
                    // When no PointerPopup matches, the same lookup is repeated for a PopupEx and
                    // handled the same way.
                    var popupEx = FindPopup<PopupEx>(frameworkElement, frameworkElement.Tag.ToString());

                    if (popupEx != null)
                    {
                        popupEx.PlacementTarget = frameworkElement;
                        popupEx.IsOpen = (bool)e.NewValue;
                        if (popupEx.Child is FrameworkElement ele)
                            popupEx.HorizontalOffset = (frameworkElement.ActualWidth - ele.ActualWidth) / 2;
                    }
                }
            }
        }

        /// <summary>
        /// Generic form of FindPopup: the same upward climb to a Window or UserControl, then the
        /// typed child search FindPopupInChildren&lt;T&gt;; default(T) when no root is found.
        /// </summary>
        public static T FindPopup<T>(DependencyObject startElement, string popupName)
        {
            DependencyObject parent = startElement;

            while (parent != null && !(parent is Window) && !(parent is UserControl))
            {
                parent = LogicalTreeHelper.GetParent(parent) ?? VisualTreeHelper.GetParent(parent);
            }

            if (parent == null)
                return default(T);

            return FindPopupInChildren<T>(parent, popupName);
        }

        #endregion
        #region ImageSource
        //依赖属性 ImageSource
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.RegisterAttached(
                "ImageSource",
                typeof(ImageSource),
                typeof(AttachedProperties),
                new PropertyMetadata(null));
        //依赖属性 DotSize
        public static readonly DependencyProperty DotSizeProperty =
            DependencyProperty.RegisterAttached(
                "DotSize",
                typeof(double),
                typeof(AttachedProperties),
                new PropertyMetadata(8.0)); // 默认圆点大小

        //get & set 操作
        public static ImageSource GetImageSource(DependencyObject obj)
        {
            // ImageSource and DotSize have no change callbacks; setting them only stores a value
            // for whatever reads it, and DotSize reads 8.0 until set.
            return (ImageSource)obj.GetValue(ImageSourceProperty);
        }

        public static void SetImageSource(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(ImageSourceProperty, value);
        }

        public static double GetDotSize(DependencyObject obj)
        {
            return (double)obj.GetValue(DotSizeProperty);
        }

        public static void SetDotSize(DependencyObject obj, double value)
        {
            obj.SetValue(DotSizeProperty, value);
        }
        #endregion
        #region Transparent

        /// <summary>
        /// The default is false, and the callback fires only on a change, so a window must set the
        /// value to true for the style to be applied.
        /// </summary>
        public static readonly DependencyProperty IsTransparentModeProperty =
            DependencyProperty.RegisterAttached(
                "IsTransparentMode",
                typeof(bool),
                typeof(AttachedProperties),
                new PropertyMetadata(false, OnIsTransparentModeChanged));

        /// <summary>
        /// The accessors take a Window, matching the callback, which ignores any other target.
        /// </summary>
        public static bool GetIsTransparentMode(Window window) => (bool)window.GetValue(IsTransparentModeProperty);

        public static void SetIsTransparentMode(Window window, bool value) => window.SetValue(IsTransparentModeProperty, value);


        private static void OnIsTransparentModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
            {
                ApplyWindowStyle(window, (bool)e.NewValue);
            }
        }

        /// <summary>
        /// True switches the window to a borderless, non-resizable look with a transparent
        /// background and a shadow; false restores standard chrome, background and resizing.
        /// </summary>
        private static void ApplyWindowStyle(Window window, bool isTransparent)
        {
            if (isTransparent)
            {
                // 设置窗口样式为透明模式
                window.WindowStyle = WindowStyle.None;
                window.Background = Brushes.Transparent;
                // The WindowChrome that follows has zero caption height and resize border,
                // matching NoResize, and a glass frame thickness of -1, which extends the frame
                // over the whole window; the shadow has zero depth and blur 20, so it spreads
                // evenly around every edge.
                window.ResizeMode = ResizeMode.NoResize;

                // 设置窗口边框为透明
                WindowChrome.SetWindowChrome(window, new WindowChrome
                {
                    CaptionHeight = 0,
                    ResizeBorderThickness = new Thickness(0),
                    UseAeroCaptionButtons = false,
                    GlassFrameThickness = new Thickness(-1),
                    CornerRadius = new CornerRadius(0)
                });

                // 添加 DropShadowEffect
                window.Effect = new DropShadowEffect
                {
                    BlurRadius = 20,
                    ShadowDepth = 0,
                    Color = Colors.Black,
                    Opacity = 0.7
                };
            }
            else
            {
                // 恢复默认窗口样式
                window.WindowStyle = WindowStyle.SingleBorderWindow;
                // The background goes back to the system window colour, not to any value the
                // window had before the transparent mode was applied.
                window.Background = SystemColors.WindowBrush;
                window.ResizeMode = ResizeMode.CanResize;

                // 移除 DropShadowEffect
                window.Effect = null;

                // 恢复窗口边框
                WindowChrome.SetWindowChrome(window, null);
            }
        }
        #endregion
    }
}
