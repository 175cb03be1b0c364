/*
 * Draws a rotatable thumbnail navigator. It shows a dimmed copy of an image, plus a clipped window
 * that shows the same image undimmed inside a dashed frame, marking which part of a larger content
 * element is visible in its container. The host sizes it with SetSize, then calls BirdMatrix_Event
 * with the container, the content and the content size; that call sizes and places the window from
 * the content's offset and caches a thumbnail-to-content scale in DPI. Dragging the frame, or
 * pressing elsewhere on the thumbnail, converts pointer movement back into content units and
 * raises RectMouseMoveSize. Changing Angle rotates the thumbnail, counter-rotates the window and
 * replays the last BirdMatrix_Event; only exactly 90, 180 and 270 get their own geometry, and
 * every other value takes the unrotated path.
 */
namespace MControls.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// 鸟瞰图控件
    /// </summary>
    public class BirdEyesViewControl : Grid
    {
        /// <summary>
        /// 顶级容器
        /// </summary>
        private Grid TopMainGrid;

        /// <summary>
        /// 主容器
        /// </summary>
        private Grid MainGrid;

        /// <summary>
        /// 背景图
        /// </summary>
        private Image BgImage;

        /// <summary>
        /// 鸟瞰图
        /// </summary>
        private Image BirdEyesImage;

        /// <summary>
        /// 矩形框
        /// </summary>
        private Rectangle Rect;

        /// <summary>
        /// 画布
        /// </summary>
        private Canvas Canvas;

        /// <summary>
        /// 滤镜布
        /// </summary>
        private Border Border;

        /// <summary>
        /// 坐标变换组
        /// </summary>
        private TransformGroup CanvasTransformGroup = new TransformGroup();

        /// <summary>
        /// 坐标变换组
        /// </summary>
        private TransformGroup BirdImageTransformGroup = new TransformGroup();

        /// <summary>
        /// Source依赖属性
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
          "Source", typeof(ImageSource), typeof(BirdEyesViewControl), new PropertyMetadata(null, LoadSource));

        /// <summary>
        /// Angle依赖属性
        /// </summary>
        public static readonly DependencyProperty AngleProperty
            = DependencyProperty.Register("Angle", typeof(double), typeof(BirdEyesViewControl), new PropertyMetadata(0d, SetAngle));

        /// <summary>
        /// 设计界面宽度
        /// </summary>
        public const double DesignWidth = 1920;

        /// <summary>
        /// 设计界面高度
        /// </summary>
        public const double DesignHeight = 1080;

        /// <summary>
        /// 外推元素
        /// </summary>
        private FrameworkElement OUTELEMENT;

        /// <summary>
        /// 内填元素
        /// </summary>
        private FrameworkElement INELEMENT;

        /// <summary>
        /// 开始点
        /// </summary>
        private Point StartPoint = new Point();

        /// <summary>
        /// 结束点
        /// </summary>
        private Point EndPoint;

        /// <summary>
        /// DPI
        /// </summary>
        private double DPI;

        /// <summary>
        /// X比例
        /// </summary>
        private double DpiX;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BirdEyesViewControl()
        {
            // Builds TopMainGrid > MainGrid > (BgImage, Border, Canvas) and Canvas >
            // (BirdEyesImage, Rect); child order sets drawing order, so the translucent Border
            // dims BgImage while the Canvas above it shows its own undimmed copy.
            this.TopMainGrid = new Grid();
            this.TopMainGrid.Background = new SolidColorBrush(Color.FromArgb(180,105,105,105));
            this.MainGrid = new Grid();
            this.MainGrid.Background = new SolidColorBrush(Colors.Transparent);
            // MainGrid turns about its centre when Angle changes; ClipToBounds keeps the rotated
            // thumbnail and any overhanging window inside it.
            this.MainGrid.RenderTransformOrigin = new Point(0.5, 0.5);
            this.MainGrid.ClipToBounds = true;
            this.MainGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            this.MainGrid.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            this.Canvas = new Canvas();
            // The canvas is the viewport window, and clipping it to its own size is what lets only
            // the matching patch of BirdEyesImage show through.
            this.Canvas.ClipToBounds = true;
            this.Canvas.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            this.Canvas.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            this.Canvas.Cursor = Cursors.ScrollAll;
            // Each transform group holds a rotation followed by a translation; later code finds
            // them by type rather than by index, so SetAngle, BirdMatrix_Event and the Rotate
            // methods update every transform of the matching kind.
            RotateTransform rtCanvas = new RotateTransform();
            TranslateTransform ttCanvas=new TranslateTransform() { X = 0, Y = 0 };
            rtCanvas.Angle = 0;
            this.CanvasTransformGroup.Children.Add(rtCanvas);
            this.CanvasTransformGroup.Children.Add(ttCanvas);
            this.Canvas.RenderTransform = this.CanvasTransformGroup;
            // Origin (0,0) makes the canvas rotate about its top-left corner, which is the point
            // the Rotate methods measure the window's extent from.
            this.Canvas.RenderTransformOrigin = new Point(0, 0);
            this.BgImage = new Image();
            this.BgImage.Stretch = System.Windows.Media.Stretch.Uniform;
            this.Border = new Border();
            // Not hit-testable, so presses on the dimmed area pass through the overlay to BgImage,
            // whose handler recentres the window.
            this.Border.IsHitTestVisible = false;
            this.Border.Background = new SolidColorBrush(Color.FromArgb(180, 105, 105, 105));
            this.BirdEyesImage = new Image();
            this.BirdEyesImage.Stretch = System.Windows.Media.Stretch.Uniform;
            this.BirdEyesImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            this.BirdEyesImage.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            this.BirdEyesImage.Tag = "BirdEyesImage";
            RotateTransform rtBirdEyesImage = new RotateTransform();
            TranslateTransform ttBirdEyesImage = new TranslateTransform();
            rtBirdEyesImage.Angle = 0;
            ttBirdEyesImage.Y = 0;
            ttBirdEyesImage.X = 0;
            this.BirdImageTransformGroup.Children.Add(rtBirdEyesImage);
            this.BirdImageTransformGroup.Children.Add(ttBirdEyesImage);
            this.BirdEyesImage.RenderTransform = this.BirdImageTransformGroup;
            // The image's translation is set to cancel the canvas offset, expressed in the
            // canvas's rotated frame, so inside the moving window it stays aligned with BgImage
            // beneath.
            this.BirdEyesImage.RenderTransformOrigin = new Point(0, 0);
            this.Rect = new Rectangle();
            this.Rect.Fill = new SolidColorBrush(Colors.Transparent);
            this.Rect.Stretch = System.Windows.Media.Stretch.Fill;
            this.Rect.Stroke = new SolidColorBrush(Color.FromRgb(114,128,204));
            this.Rect.StrokeDashArray = new DoubleCollection(1);
            this.Rect.StrokeThickness = 2;
            this.Canvas.Children.Add(this.BirdEyesImage);
            this.Canvas.Children.Add(this.Rect);
            this.MainGrid.Children.Add(this.BgImage);
            this.MainGrid.Children.Add(this.Border);
            this.MainGrid.Children.Add(this.Canvas);
            this.TopMainGrid.Children.Add(this.MainGrid);
            this.Children.Add(this.TopMainGrid);
            // InitDPI reads Application.Current.MainWindow, so the control depends on the
            // application's main window being set when it is constructed.
            this.InitEvent();
            this.InitDPI();
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitEvent()
        {
            // Pressing the frame starts a drag that RectMouseMove_Event turns into offsets;
            // pressing the background jumps the window's centre to the pressed point.
            this.Rect.MouseMove += this.RectMouseMove_Event;
            this.Rect.MouseDown += this.RectMouseDown_Event;
            this.BgImage.MouseDown += this.BgImgMouseDown_Event;
        }

        /// <summary>
        /// 初始化DPI
        /// </summary>
        private void InitDPI()
        {
            Window window = Application.Current.MainWindow;
            System.Drawing.Graphics gs = System.Drawing.Graphics.FromHwnd(new WindowInteropHelper(window).Handle);
            // DpiX ends up as the primary screen's bounds width divided by the 1920 design width,
            // because dpiFactor is multiplied in and divided out again; a 2560-wide screen gives
            // about 1.333. BirdMatrix_Event divides the container's size by this value.
            double dpiFactor = gs.DpiX / 96f;
            this.DpiX = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width * dpiFactor / DesignWidth / dpiFactor;
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~BirdEyesViewControl()
        {
            this.Rect.MouseMove -= this.RectMouseMove_Event;
            this.Rect.MouseDown -= this.RectMouseDown_Event;
            this.BgImage.MouseDown -= this.BgImgMouseDown_Event;
        }

        /// <summary>
        /// Callback signature for RectMouseMoveSize: the model carries the drag converted to
        /// content units, and sender is this control.
        /// </summary>
        public delegate void RectMouseMoveSizeHandler(BirdEyesViewActionModel model, object sender);

        /// <summary>
        /// Raised on each left-button move over the frame and on each left press on the background;
        /// with no subscribers nothing is raised.
        /// </summary>
        public event RectMouseMoveSizeHandler RectMouseMoveSize;

        /// <summary>
        /// 作图
        /// </summary>
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// 旋转制定角度
        /// </summary>
        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// 设置作图
        /// </summary>
        /// <param name="sender">dp对象</param>
        /// <param name="arg">修改参数</param>
        public static void LoadSource(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            // Both images get the same source: BgImage as the dimmed full thumbnail and
            // BirdEyesImage as the undimmed patch inside the window. A null or non-ImageSource
            // value clears both.
            if (sender != null && sender is BirdEyesViewControl)
            {
                var current = sender as BirdEyesViewControl;
                current.BgImage.Source = arg.NewValue as ImageSource;
                current.BirdEyesImage.Source = arg.NewValue as ImageSource;
            }
        }

        /// <summary>
        /// 设置角度
        /// </summary>
        /// <param name="sender">dp对象</param>
        /// <param name="arg">修改参数</param>
        public static void SetAngle(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is BirdEyesViewControl)
            {
                var current = sender as BirdEyesViewControl;
                current.SetAngle();
            }
        }

        /// <summary>
        /// Rotates MainGrid by Angle and the canvas by -Angle, so the frame stays upright on screen
        /// while the thumbnail turns; BirdEyesImage turns by +Angle again so its content matches
        /// the rotated BgImage.
        /// </summary>
        private void SetAngle()
        {
            foreach (var tans in this.CanvasTransformGroup.Children)
            {
                if (tans is RotateTransform)
                {
                    ((RotateTransform)tans).Angle = -this.Angle;
                }
            }
            // A new RotateTransform replaces the previous one; with the origin set to (0.5, 0.5)
            // in the constructor, the grid turns about its centre.
            this.MainGrid.RenderTransform = new RotateTransform { Angle = this.Angle };
            foreach (var tans in this.BirdImageTransformGroup.Children)
            {
                if (tans is RotateTransform)
                {
                    ((RotateTransform)tans).Angle = this.Angle;
                }
            }
            // The container and content are known only after BirdMatrix_Event has run once. The
            // replay uses the content's current ActualWidth and ActualHeight as the size, so the
            // frame is re-sized and re-clamped for the new angle.
            if (this.OUTELEMENT != null && this.INELEMENT != null)
                this.BirdMatrix_Event(new BirdEyesViewOutEventModel { OutElement = this.OUTELEMENT, InElement = this.INELEMENT, SizePoint = new Point(this.INELEMENT.ActualWidth, this.INELEMENT.ActualHeight) });
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="args">参数</param>
        private void RectMouseMove_Event(object sender, MouseEventArgs args)
        {
            // Only moves with the left button held produce offsets. StartPoint comes from one of
            // the two press handlers and is advanced at the end, so each call reports only the
            // movement since the previous one.
            if (args.LeftButton.Equals(MouseButtonState.Pressed))
            {
                // Positions are read in BgImage's frame, which turns with MainGrid, so the mapping
                // back to unrotated content axes differs per angle.
                this.EndPoint = args.GetPosition(this.BgImage);
                double offX = this.EndPoint.X - this.StartPoint.X;
                double offY = this.EndPoint.Y - this.StartPoint.Y;
                double offsetX, offsetY;
                // Dividing by DPI converts thumbnail pixels to content units. With DPI 0.15625, a
                // 10-pixel drag right at angle 0 gives OffsetX = -64, negated because moving the
                // window right means moving the content left. DPI is set only by BirdMatrix_Event;
                // until then it is 0 and the offsets come out infinite or NaN.
                switch (this.Angle)
                {
                    // At 90 the axes swap: vertical movement in the rotated frame becomes
                    // horizontal content movement, and horizontal becomes negated vertical.
                    case 90:
                        offsetX = offY / this.DPI;
                        offsetY = -offX / this.DPI;
                        break;
                    // At 180 the frame itself is inverted, so the default case's negation cancels
                    // and the deltas pass through with their signs unchanged.
                    case 180:
                        offsetX = offX / this.DPI;
                        offsetY = offY / this.DPI;
                        break;
                    case 270:
                        offsetX = -offY / this.DPI;
                        offsetY = offX / this.DPI;
                        break;
                    default:
                        offsetX = -offX / this.DPI;
                        offsetY = -offY / this.DPI;
                        break;
                }
                this.RectMouseMoveSize?.Invoke(new BirdEyesViewActionModel { OffsetX = offsetX, OffsetY = offsetY }, this);
                this.StartPoint = this.EndPoint;
            }
        }

        /// <summary>
        /// 按下鼠标
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void RectMouseDown_Event(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled keeps it from bubbling on to the containing grids;
            // StartPoint anchors the drag that RectMouseMove_Event measures.
            e.Handled = true;
            this.StartPoint = e.GetPosition(this.BgImage);
        }

        /// <summary>
        /// 按下鼠标
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void BgImgMouseDown_Event(object sender, MouseButtonEventArgs e)
        {
            // Jumps the window so its centre lands on the pressed point: StartPoint is set to the
            // window's current centre and the press itself is treated as a move, so the offset
            // equals the distance from centre to press.
            e.Handled = true;
            // This is the canvas origin in BgImage coordinates; because the canvas rotates by
            // -Angle about that origin, its centre lies at a rotated half-size offset from it.
            Point center = this.Canvas.TranslatePoint(new Point(), this.BgImage);
            switch (this.Angle)
            {
                // Example at 90: a 150x84 window turned by -90 reaches 84 to the right and 150
                // upward from its origin, so the centre is the origin plus (42, -75).
                case 90:
                    center.X += this.Canvas.Height / 2;
                    center.Y -= this.Canvas.Width / 2;
                    break;
                case 180:
                    center.X -= this.Canvas.Width / 2;
                    center.Y -= this.Canvas.Height / 2;
                    break;
                case 270:
                    center.X -= this.Canvas.Height / 2;
                    center.Y += this.Canvas.Width / 2;
                    break;
                default:
                    center.X += this.Canvas.Width / 2;
                    center.Y += this.Canvas.Height / 2;
                    break;
            }
            this.StartPoint = center;
            // RectMouseMove_Event checks LeftButton, so only a left press produces an offset; any
            // other button only moves StartPoint.
            this.RectMouseMove_Event(sender, e);
        }

        /// <summary>
        /// 设置大小
        /// </summary>
        /// <param name="W">宽</param>
        /// <param name="H">高</param>
        public void SetSize(double W, double H)
        {
            // Fits W by H content into the control's own Width and Height, scaling by the longer
            // side. With Width 300 and W=1920, H=1080, rate is 6.4 and the elements become 300 by
            // 168.75. Equal sides use Height. Width and Height must be set explicitly, since their
            // unset value NaN makes every size NaN.
            double rate = 1;
            if (W > H)
                rate = W / this.Width;
            else
                rate = H / this.Height;
            // MainGrid and BgImage share one size, so positions measured in MainGrid can be
            // compared directly with BgImage.Width and Height; the canvas size set here is
            // replaced by BirdMatrix_Event.
            this.MainGrid.Width = this.Canvas.Width = this.BirdEyesImage.Width = this.BgImage.Width = W / rate;
            this.MainGrid.Height = this.Canvas.Height = this.BirdEyesImage.Height = this.BgImage.Height = H / rate;
        }

        /// <summary>
        /// 鸟瞰图事件并变换框坐标
        /// </summary>
        /// <param name="model">显示列表模型：外壳、画布框尺寸、内容横纵坐标中心点偏离的距离、内容尺寸</param>
        public void BirdMatrix_Event(BirdEyesViewOutEventModel model)
        {
            FrameworkElement frameworkElement = model.InElement;
            // point is the content's top-left relative to the container, negative on an axis once
            // the content is shifted past the container's edge, for example (-480, 0) after a
            // 480-unit shift left.
            Point point = frameworkElement.TranslatePoint(new Point(), model.OutElement);  //算出相对偏移量
            // Window height is the visible fraction of the content height mapped onto the
            // thumbnail: container height 540, DpiX 1, content height 1080 and BgImage height
            // 168.75 give 84.375. Once Rect's height is exactly 8 it stays 8 on later calls, and
            // likewise for the width.
            this.Canvas.Height = this.Rect.Height = this.Rect.Height.Equals(8) ? 8 : model.OutElement.ActualHeight / this.DpiX / model.SizePoint.Y * this.BgImage.Height;
            // Width follows the container's aspect ratio rather than the content width: a 960x540
            // container gives 960 / 540 * 84.375 = 150.
            this.Canvas.Width = this.Rect.Width = this.Rect.Width.Equals(8) ? 8 : model.OutElement.ActualWidth / model.OutElement.ActualHeight * this.Canvas.Height;
            // DPI is thumbnail pixels per content unit, used by RectMouseMove_Event to turn drags
            // back into content offsets; with the numbers above it is 150 / 960 = 0.15625.
            this.DPI = this.Canvas.Width / (model.OutElement.ActualWidth / this.DpiX);  //用于将内容偏移 相对偏移量 连接起来
            // Places the window at the content offset scaled into thumbnail space. At angle 0, a
            // point of (-480, 0) with content width 1920 and thumbnail width 300 gives X = 75; for
            // the other angles, axes and signs follow the canvas's -Angle rotation about its
            // origin.
            foreach (var tans in this.CanvasTransformGroup.Children)
            {
                if (tans is TranslateTransform)
                {
                    switch (this.Angle)
                    {
                        case 90:
                            ((TranslateTransform)tans).Y = point.X / model.SizePoint.X * this.BgImage.Width;
                            ((TranslateTransform)tans).X = -point.Y / model.SizePoint.Y * this.BgImage.Height;
                            break;
                        case 180:
                            ((TranslateTransform)tans).X = point.X / model.SizePoint.X * this.BgImage.Width;
                            ((TranslateTransform)tans).Y = point.Y / model.SizePoint.Y * this.BgImage.Height;
                            break;
                        case 270:
                            ((TranslateTransform)tans).Y = -point.X / model.SizePoint.X * this.BgImage.Width;
                            ((TranslateTransform)tans).X = point.Y / model.SizePoint.Y * this.BgImage.Height;
                            break;
                        default:
                            ((TranslateTransform)tans).X = -point.X / model.SizePoint.X * this.BgImage.Width;
                            ((TranslateTransform)tans).Y = -point.Y / model.SizePoint.Y * this.BgImage.Height;
                            break;
                    }
                }
            }
            // The image moves by the opposite amount (here -75), cancelling the canvas offset so
            // the patch seen through the window matches the background under it.
            foreach (var tans in this.BirdImageTransformGroup.Children)
            {
                if (tans is TranslateTransform)
                {
                    ((TranslateTransform)tans).X = point.X / model.SizePoint.X * this.BgImage.Width;
                    ((TranslateTransform)tans).Y = point.Y / model.SizePoint.Y * this.BgImage.Height;
                }
            }
            // sub is the window's origin in MainGrid space, which equals BgImage space after
            // SetSize. The Rotate method for the current angle then trims and pins the window so
            // it stays inside the thumbnail.
            Point sub = this.Canvas.TranslatePoint(new Point(), this.MainGrid);
            switch (this.Angle)
            {
                case 90:
                    this.Rotate90(sub);
                    break;
                case 180:
                    this.Rotate180(sub);
                    break;
                case 270:
                    this.Rotate270(sub);
                    break;
                default:
                    this.Rotate0(sub);
                    break;
            }
            // Cached so SetAngle can replay this call when the angle changes.
            this.OUTELEMENT = model.OutElement;
            this.INELEMENT = model.InElement;
        }

        /// <summary>
        /// 旋转0度时
        /// </summary>
        /// <param name="point">点坐标</param>
        private void Rotate0(Point point)
        {
            // At 0 the window spans X from point.X to point.X + Width. If it starts left of 0, it
            // is narrowed by the overhang and pinned at 0 along with the image translation,
            // keeping both aligned: point.X -20 with width 150 gives width 130 at X 0. A result at
            // or below 0 becomes width 0.
            if (point.X < 0)
            {
                double diff = this.Canvas.Width + point.X;
                if (diff > 0)
                {
                    this.Rect.Width = this.Canvas.Width = diff;
                }
                else
                {
                    this.Rect.Width = this.Canvas.Width = 0;
                }
                foreach (var tans in this.CanvasTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).X = 0;
                    }
                }
                foreach (var tans in this.BirdImageTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).X = 0;
                    }
                }
            }
            else
            {
                // Overhang on the right only narrows the window; its position is kept.
                if (point.X + this.Canvas.Width > this.BgImage.Width)
                {
                    double diff = this.BgImage.Width - point.X;
                    if (diff > 0)
                    {
                        this.Rect.Width = this.Canvas.Width = diff;
                    }
                    else
                    {
                        this.Rect.Width = this.Canvas.Width = 0;
                    }
                }
            }
            // Same treatment vertically, pinning Y to 0 when the top edge is above the thumbnail.
            if (point.Y < 0)
            {
                double diff = this.Canvas.Height + point.Y;
                if (diff > 0)
                {
                    this.Rect.Height = this.Canvas.Height = diff;
                }
                else
                {
                    this.Rect.Height = this.Canvas.Height = 0;
                }
                foreach (var tans in this.CanvasTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).Y = 0;
                    }
                }
                foreach (var tans in this.BirdImageTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).Y = 0;
                    }
                }
            }
            else
            {
                if (point.Y + this.Canvas.Height > this.BgImage.Height)
                {
                    double diff = this.BgImage.Height - point.Y;
                    if (diff > 0)
                    {
                        this.Rect.Height = this.Canvas.Height = diff;
                    }
                    else
                    {
                        this.Rect.Height = this.Canvas.Height = 0;
                    }
                }
            }
            // Final cap so the window never exceeds the thumbnail, as when the container shows
            // more than the whole content.
            if (this.Canvas.Width >= this.BgImage.Width)
                this.Rect.Width = this.Canvas.Width = this.BgImage.Width;
            if (this.Canvas.Height >= this.BgImage.Height)
                this.Rect.Height = this.Canvas.Height = this.BgImage.Height;
        }

        /// <summary>
        /// 旋转90度时
        /// </summary>
        /// <param name="point">点坐标</param>
        private void Rotate90(Point point)
        {
            // Turned by -90 about its origin, the window spans X from point.X to point.X + Height
            // and Y from point.Y - Width up to point.Y, so Height is trimmed against the thumbnail
            // width and Width against its height.
            if (point.X < 0)
            {
                double diff = this.Canvas.Height + point.X;
                if (diff > 0)
                {
                    this.Rect.Height = this.Canvas.Height = diff;
                }
                else
                {
                    this.Rect.Height = this.Canvas.Height = 0;
                }
                foreach (var tans in this.CanvasTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).X = 0;
                    }
                }
                // The image translation is pinned on Y rather than X because it is expressed in
                // the canvas's rotated frame, where the canvas's Y axis runs along MainGrid's X.
                foreach (var tans in this.BirdImageTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).Y = 0;
                    }
                }
            }
            else
            {
                if (point.X + this.Canvas.Height > this.BgImage.Width)
                {
                    double diff = this.BgImage.Width - point.X;
                    if (diff > 0)
                    {
                        this.Rect.Height = this.Canvas.Height = diff;
                    }
                    else
                    {
                        this.Rect.Height = this.Canvas.Height = 0;
                    }
                }
            }
            // Here the origin is the window's bottom edge; when it lies below the thumbnail, the
            // window is shortened by that distance and pinned to the bottom.
            if (point.Y > this.BgImage.Height)
            {
                double diff = point.Y - this.BgImage.Height;
                if (this.Canvas.Width > diff)
                {
                    this.Rect.Width = this.Canvas.Width = this.Canvas.Width - diff;
                }
                else
                {
                    this.Rect.Width = this.Canvas.Width = 0;
                }
                foreach (var tans in this.CanvasTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).Y = this.BgImage.Height;
                    }
                }
                foreach (var tans in this.BirdImageTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).X = this.BgImage.Height;
                    }
                }
            }
            else
            {
                // Top edge above 0 leaves a width equal to point.Y: point.Y 40 with width 150
                // leaves 40, and a non-positive point.Y leaves 0.
                if (point.Y - this.Canvas.Width < 0)
                {
                    double diff = this.Canvas.Width - point.Y;
                    if (point.Y > 0)
                    {
                        this.Rect.Width = this.Canvas.Width = this.Canvas.Width - diff;
                    }
                    else
                    {
                        this.Rect.Width = this.Canvas.Width = 0;
                    }
                }
            }
            // Caps use swapped dimensions because the window lies across the rotated thumbnail.
            if (this.Canvas.Width >= this.BgImage.Height)
                this.Rect.Width = this.Canvas.Width = this.BgImage.Height;
            if (this.Canvas.Height >= this.BgImage.Width)
                this.Rect.Height = this.Canvas.Height = this.BgImage.Width;
        }

        /// <summary>
        /// 旋转180度时
        /// </summary>
        /// <param name="point">点坐标</param>
        private void Rotate180(Point point)
        {
            // Turned by 180, the window spans X from point.X - Width to point.X and Y from point.Y
            // - Height to point.Y, so its origin is the bottom-right corner. Past the right edge
            // it is narrowed by the overshoot and pinned at BgImage.Width; an overshoot larger
            // than the width leaves 0.
            if (point.X > this.BgImage.Width)
            {
                double diff = point.X - this.BgImage.Width;
                if (diff > this.Canvas.Width)
                {
                    this.Rect.Width = this.Canvas.Width = 0;
                }
                else
                {
                    this.Rect.Width = this.Canvas.Width = this.Canvas.Width - diff;
                }
                foreach (var tans in this.CanvasTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).X = this.BgImage.Width;
                    }
                }
                foreach (var tans in this.BirdImageTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).X = this.BgImage.Width;
                    }
                }
            }
            else
            {
                // Left edge below 0 leaves a width equal to point.X: point.X 100 with width 150
                // gives 100.
                if (point.X - this.Canvas.Width < 0)
                {
                    double diff = this.Canvas.Width - point.X;
                    if (point.X > 0)
                    {
                        this.Rect.Width = this.Canvas.Width = this.Canvas.Width - diff;
                    }
                    else
                    {
                        this.Rect.Width = this.Canvas.Width = 0;
                    }
                }
            }
            // Same vertically, with the origin as the window's bottom edge.
            if (point.Y > this.BgImage.Height)
            {
                double diff = point.Y - this.BgImage.Height;
                if (diff > this.Canvas.Height)
                {
                    this.Rect.Height = this.Canvas.Height = 0;
                }
                else
                {
                    this.Rect.Height = this.Canvas.Height = this.Canvas.Height - diff;
                }
                foreach (var tans in this.CanvasTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).Y = this.BgImage.Height;
                    }
                }
                foreach (var tans in this.BirdImageTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).Y = this.BgImage.Height;
                    }
                }
            }
            else
            {
                if (point.Y - this.Canvas.Height < 0)
                {
                    double diff = this.Canvas.Height - point.Y;
                    if (point.Y > 0)
                    {
                        this.Rect.Height = this.Canvas.Height = this.Canvas.Height - diff;
                    }
                    else
                    {
                        this.Rect.Height = this.Canvas.Height = 0;
                    }
                }
            }
            if (this.Canvas.Width >= this.BgImage.Width)
                this.Rect.Width = this.Canvas.Width = this.BgImage.Width;
            if (this.Canvas.Height >= this.BgImage.Height)
                this.Rect.Height = this.Canvas.Height = this.BgImage.Height;
        }

        /// <summary>
        /// 旋转270度时
        /// </summary>
        /// <param name="point">点坐标</param>
        private void Rotate270(Point point)
        {
            // Turned by -270, the window spans Y from point.Y to point.Y + Width and X from
            // point.X - Height to point.X, so Width is trimmed against the thumbnail height and
            // Height against its width.
            if (point.Y < 0)
            {
                double diff = this.Canvas.Width + point.Y;
                if (diff > 0)
                {
                    this.Rect.Width = this.Canvas.Width = diff;
                }
                else
                {
                    this.Rect.Width = this.Canvas.Width = 0;
                }
                foreach (var tans in this.CanvasTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).Y = 0;
                    }
                }
                foreach (var tans in this.BirdImageTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).X = 0;
                    }
                }
            }
            else
            {
                if (point.Y + this.Canvas.Width > this.BgImage.Height)
                {
                    double diff = this.BgImage.Height - point.Y;
                    if (diff > 0)
                    {
                        this.Rect.Width = this.Canvas.Width = diff;
                    }
                    else
                    {
                        this.Rect.Width = this.Canvas.Width = 0;
                    }
                }
            }
            // Origin past the right edge: Height shrinks by the overshoot, the canvas is pinned at
            // X = BgImage.Width and the image on its own frame's Y axis.
            if (point.X > this.BgImage.Width)
            {
                double diff = point.X - this.BgImage.Width;
                if (this.Canvas.Height > diff)
                {
                    this.Rect.Height = this.Canvas.Height = this.Canvas.Height - diff;
                }
                else
                {
                    this.Rect.Height = this.Canvas.Height = 0;
                }
                foreach (var tans in this.CanvasTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).X = this.BgImage.Width;
                    }
                }
                foreach (var tans in this.BirdImageTransformGroup.Children)
                {
                    if (tans is TranslateTransform)
                    {
                        ((TranslateTransform)tans).Y = this.BgImage.Width;
                    }
                }
            }
            else
            {
                // diff is negative here, so Height + diff leaves point.X: point.X 30 with height
                // 50 gives 30.
                if (point.X - this.Canvas.Height < 0)
                {
                    double diff = point.X - this.Canvas.Height;
                    if (point.X > 0)
                    {
                        this.Rect.Height = this.Canvas.Height = this.Canvas.Height + diff;
                    }
                    else
                    {
                        this.Rect.Height = this.Canvas.Height = 0;
                    }
                }
            }
            // Caps again use swapped dimensions because the window lies across the rotated
            // thumbnail.
            if (this.Canvas.Width >= this.BgImage.Height)
                this.Rect.Width = this.Canvas.Width = this.BgImage.Height;
            if (this.Canvas.Height >= this.BgImage.Width)
                this.Rect.Height = this.Canvas.Height = this.BgImage.Width;
        }
    }

    /// <summary>
    /// Drag result in content units produced by RectMouseMove_Event; at angle 0, a positive OffsetX
    /// comes from moving the window left.
    /// </summary>
    public class BirdEyesViewActionModel
    {

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }
    }

    /// <summary>
    /// Input to BirdMatrix_Event: OutElement is the container whose size sets the window's size,
    /// InElement is the content whose offset inside it sets the position, and SizePoint's X and Y
    /// are divided into that offset as the content's width and height.
    /// </summary>
    public class BirdEyesViewOutEventModel
    {
        /// <summary>
        /// 获取或设置外盒
        /// </summary>
        public FrameworkElement OutElement { get; set; }

        /// <summary>
        /// 获取或设置内容区
        /// </summary>
        public FrameworkElement InElement { get; set; }

        /// <summary>
        /// 获取或设置内容区中心坐标
        /// </summary>
        public Point SizePoint { get; set; }
    }
}
