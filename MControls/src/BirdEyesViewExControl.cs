/*
 * Shows an image in a pannable, zoomable and rotatable viewport, with a BirdEyesViewControl
 * overlay placed in the bottom-left corner. All view changes build up in the MatrixTransform on
 * the inner Grid: mouse drag pans it, the wheel zooms it, the Angle property rotates it,
 * AdaptiveSize fits it, and the overlay's rectangle drag pans it too. After each change,
 * ActionComplate raises MoveSizeEvent, which InitEvents wires to the overlay's BirdMatrix_Event so
 * the overlay can follow the view. Panning from either source goes through CanMove, which cancels
 * a step on any axis that would push the content past the viewport limits. The Scale field tracks
 * the total zoom; the wheel handler, AdaptiveSize, CanMove and ActionComplate all rely on it.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using MControls.Event;

namespace MControls.Controls
{
    public class BirdEyesViewExControl : Grid
    {
        /// <summary>
        /// Overlay that receives the view's size and position through MoveSizeEvent and reports
        /// rectangle drags through RectMouseMoveSize.
        /// </summary>
        BirdEyesViewControl birdEyesView;
        private Image BgImage;
        private Canvas OutElement;
        private Grid InElement;

        delegate void MoveSizeHandler(BirdEyesViewOutEventModel model);
        /// <summary>
        /// Private event, subscribed only to birdEyesView.BirdMatrix_Event, so every view change
        /// reaches the overlay through it.
        /// </summary>
        event MoveSizeHandler MoveSizeEvent = null;
        public BirdEyesViewExControl()
        {
            birdEyesView = new BirdEyesViewControl();
            birdEyesView.HorizontalAlignment = HorizontalAlignment.Left;
            birdEyesView.VerticalAlignment = VerticalAlignment.Bottom;
            birdEyesView.Margin = new Thickness(10, 0, 0, 10);

            this.InElement = new Grid();
            this.OutElement = new Canvas();
            this.BgImage = new Image();
            this.BgImage.Tag = "BgImage";
            this.OutElement.Background = new SolidColorBrush(Colors.Black);
            // The default Matrix is the identity, so the view starts untransformed. Every later
            // edit casts this RenderTransform back to MatrixTransform and replaces its Matrix.
            this.InElement.RenderTransform = new MatrixTransform(new System.Windows.Media.Matrix());
            this.InElement.Children.Add(BgImage);
            this.OutElement.Children.Add(InElement);
            this.Children.Add(OutElement);
            // The overlay is added after the viewport, and its very high ZIndex keeps it drawn
            // above the image.
            this.Children.Add(this.birdEyesView);
            System.Windows.Controls.Panel.SetZIndex(this.birdEyesView, 999999);

            // Clipping keeps the zoomed or panned image from drawing outside the viewport's
            // bounds.
            this.OutElement.ClipToBounds = true;
            this.InitEvents();
        }

        ~BirdEyesViewExControl()
        {
            // Removes the mouse, move/size and overlay subscriptions that InitEvents made in the
            // constructor.
            this.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(BirdEyesViexExControl_MouseDown);
            this.MouseUp -= new System.Windows.Input.MouseButtonEventHandler(BirdEyesViexExControl_MouseUp);
            this.MouseMove -= new System.Windows.Input.MouseEventHandler(BirdEyesViexExControl_MouseMove);
            this.MouseWheel -= new System.Windows.Input.MouseWheelEventHandler(BirdEyesViexExControl_MouseWheel);

            this.MoveSizeEvent -= this.birdEyesView.BirdMatrix_Event;
            this.birdEyesView.RectMouseMoveSize -= BirdEyesView_RectMouseMoveSize;
        }

        void InitEvents()
        {
            this.Loaded += BirdEyesViewExControl_Loaded;
            this.MouseDown += new System.Windows.Input.MouseButtonEventHandler(BirdEyesViexExControl_MouseDown);
            this.MouseUp += new System.Windows.Input.MouseButtonEventHandler(BirdEyesViexExControl_MouseUp);
            this.MouseMove += new System.Windows.Input.MouseEventHandler(BirdEyesViexExControl_MouseMove);
            this.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(BirdEyesViexExControl_MouseWheel);

            this.MoveSizeEvent += this.birdEyesView.BirdMatrix_Event;
            this.birdEyesView.RectMouseMoveSize += BirdEyesView_RectMouseMoveSize;
        }

        private void BirdEyesViewExControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizing is skipped when no source has been set yet.
            if (Source == null)
                return;
            // The overlay is given the image size before AdaptiveSize fits the view and raises the
            // move/size event it listens to.
            this.birdEyesView.SetSize(Source.Width, Source.Height);
            this.AdaptiveSize();
        }

        private void BirdEyesViexExControl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each notch zooms by 10 percent: a positive Delta zooms in by 1.1, and any other
            // Delta, zero included, zooms out by 0.9.
            double scale = e.Delta > 0 ? 1.1 : 0.9;
            Point position = e.GetPosition(this);

            var newScale = Scale * scale;
            // The step is rejected whole if it would leave the 0.1 to 10 range. For example, Scale
            // 9.5 times 1.1 is 10.45, so nothing changes; Scale is not clamped to the limit.
            if (newScale <= MaxScale && newScale >= MinScale)
            {
                Scale *= scale;
                Matrix tempMatrix = ((MatrixTransform)InElement.RenderTransform).Matrix;
                // ScaleAt is appended after the existing matrix around the pointer position, so
                // the image point under the cursor stays put while the rest grows or shrinks
                // around it.
                tempMatrix.ScaleAt(scale, scale, position.X, position.Y);
                ((MatrixTransform)InElement.RenderTransform).Matrix = tempMatrix;
                this.ActionComplate();
            }
        }

        /// <summary>
        /// Pointer position at the last drag step, so each move only applies the distance since the
        /// previous one.
        /// </summary>
        Point StartPoint;
        bool IsTranslate = false;
        /// <summary>
        /// Total zoom factor of the view. The wheel and AdaptiveSize multiply into it, and CanMove
        /// and ActionComplate read it to get the displayed size.
        /// </summary>
        double Scale = 1;
        /// <summary>
        /// These limits only bound wheel zooming; AdaptiveSize may set a Scale outside them.
        /// </summary>
        const double MaxScale = 10, MinScale = 0.1;
        private void BirdEyesViexExControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsTranslate)
            {
                // Capturing the mouse keeps move events arriving while the drag leaves the
                // control, until MouseUp releases it.
                this.CaptureMouse();
                Point position = e.GetPosition(this);

                // Per-step delta: for StartPoint (100,50) and pointer (110,45), the offset is
                // (10,-5) before CanMove may zero either axis.
                double offsetX = position.X - StartPoint.X;
                double offsetY = position.Y - StartPoint.Y;

                // Where the content's own origin corner currently sits in this control's
                // coordinates; CanMove measures the limits from it.
                Point point = this.InElement.TranslatePoint(new Point(), this);
                this.CanMove(point, InElement, ref offsetX, ref offsetY);

                Matrix tempMatrix = ((MatrixTransform)InElement.RenderTransform).Matrix;
                // Translate is appended after the existing rotation and zoom, so the offset is in
                // screen pixels whatever the current angle or scale.
                tempMatrix.Translate(offsetX, offsetY);
                ((MatrixTransform)InElement.RenderTransform).Matrix = tempMatrix;

                StartPoint = position;

                this.ActionComplate();
            }
        }

        private void BirdEyesViexExControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            IsTranslate = false;
            this.ReleaseMouseCapture();
        }

        private void BirdEyesViexExControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StartPoint = e.GetPosition(this);
            // Any mouse button starts a drag; MouseUp of any button ends it.
            IsTranslate = true;
        }

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(BirdEyesViewExControl),
            new PropertyMetadata((ImageSource)null, LoadSource));
        public ImageSource Source { get { return (ImageSource)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }

        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(BirdEyesViewExControl),
            new PropertyMetadata((double)0, SetAngle));
        public double Angle { get { return (double)GetValue(AngleProperty); } set { SetValue(AngleProperty, value); } }

        public static readonly DependencyProperty IsShowProperty = DependencyProperty.Register("IsShow", typeof(bool), typeof(BirdEyesViewExControl),
            new PropertyMetadata((bool)true, SetIsShow));
        public bool IsShow { get { return (bool)GetValue(IsShowProperty); } set { SetValue(IsShowProperty, value); } }

        public static readonly DependencyProperty BirdEyeViewWidthProperty = DependencyProperty.Register("BirdEyeViewWidth", typeof(double), typeof(BirdEyesViewExControl),
            new PropertyMetadata((double)0, SetBirdEyeViewWidth));
        public double BirdEyeViewWidth { get { return (double)GetValue(BirdEyeViewWidthProperty); } set { SetValue(BirdEyeViewWidthProperty, value); } }
        public static readonly DependencyProperty BirdEyeViewHeightProperty = DependencyProperty.Register("BirdEyeViewHeight", typeof(double), typeof(BirdEyesViewExControl),
            new PropertyMetadata((double)0, SetBirdEyeViewHeight));
        public double BirdEyeViewHeight { get { return (double)GetValue(BirdEyeViewHeightProperty); } set { SetValue(BirdEyeViewHeightProperty, value); } }

        public static void LoadSource(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            // Property callbacks are static, so each one casts the sender back to this control
            // before touching its parts.
            if (sender != null && sender is BirdEyesViewExControl)
            {
                BirdEyesViewExControl birdEyesViewEx = sender as BirdEyesViewExControl;
                // A null Source leaves the images already shown in place instead of clearing them.
                if (arg.NewValue != null && !string.IsNullOrWhiteSpace(arg.NewValue.ToString()))
                {
                    ImageSource source = arg.NewValue as ImageSource;
                    // The overlay and the background image share the same ImageSource, so both
                    // show the same picture.
                    birdEyesViewEx.birdEyesView.Source = source;
                    birdEyesViewEx.BgImage.Source = source;
                }
            }
        }
        public static void SetAngle(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is BirdEyesViewExControl)
            {
                BirdEyesViewExControl birdEyesViewEx = sender as BirdEyesViewExControl;

                var newValue = (double)arg.NewValue;
                // Brings the angle into 0 to 360: 450 becomes 90, -450 becomes 270, -90 becomes
                // 270, and -360 becomes 0. 360 itself stays 360.
                if (newValue > 360 || newValue < -360)
                {
                    if (newValue > 360)
                        newValue %= 360;
                    else
                        newValue = 360 + (newValue % -360);
                }
                else if (newValue < 0)
                {
                    newValue = 360 + newValue;
                }
                // When the normalised value differs from the raw one, writing it back re-enters
                // this callback. For -90 from 0, the inner call rotates by 270-(-90)=360 and the
                // outer one by -90, so the net turn matches the normalised change.
                birdEyesViewEx.Angle = newValue;
                birdEyesViewEx.birdEyesView.Angle = newValue;

                Matrix tempMatrix = ((MatrixTransform)birdEyesViewEx.InElement.RenderTransform).Matrix;
                var offsetAngle = (double)arg.NewValue - (double)arg.OldValue;
                // Rotation is about the control's centre and is appended after the current pan and
                // zoom, so the view turns in place around the middle of the viewport.
                tempMatrix.RotateAt(offsetAngle, birdEyesViewEx.ActualWidth/ 2, birdEyesViewEx.ActualHeight / 2);
                ((MatrixTransform)birdEyesViewEx.InElement.RenderTransform).Matrix = tempMatrix;

                birdEyesViewEx.ActionComplate();
            }
        }
        public static void SetIsShow(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is BirdEyesViewExControl)
            {
                BirdEyesViewExControl birdEyesViewEx = sender as BirdEyesViewExControl;
                // Collapsed rather than Hidden, so the hidden overlay also takes no layout space.
                birdEyesViewEx.birdEyesView.Visibility = (bool)arg.NewValue ? Visibility.Visible : Visibility.Collapsed;
                birdEyesViewEx.ActionComplate();
            }
        }
        public static void SetBirdEyeViewWidth(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is BirdEyesViewExControl)
            {
                BirdEyesViewExControl birdEyesViewEx = sender as BirdEyesViewExControl;
                // Width and height are passed straight to the overlay. The 0 default only applies
                // to the overlay if a value is set, because the callback fires only on change.
                birdEyesViewEx.birdEyesView.Width = (double)arg.NewValue;
            }
        }
        public static void SetBirdEyeViewHeight(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is BirdEyesViewExControl)
            {
                BirdEyesViewExControl birdEyesViewEx = sender as BirdEyesViewExControl;
                birdEyesViewEx.birdEyesView.Height = (double)arg.NewValue;
            }
        }

        /// <summary>
        /// Fits the whole image in the viewport and centres it, at any of the four right angles. It
        /// needs BgImage.Source to be set, which the Loaded handler checks first.
        /// </summary>
        public void AdaptiveSize()
        {
            double scale, height, width;
            Point point;
            double offsetX, offsetY;

            // Here height holds the image's on-screen horizontal extent and width its vertical
            // one, which is why both swap with the angle. point is the source corner that rotation
            // brings to the top-left; any angle outside 90/180/270 uses the unrotated layout.
            switch (Angle)
            {
                case 90:
                    width = this.BgImage.Source.Width;
                    height = this.BgImage.Source.Height;
                    point = new Point(0, BgImage.Source.Height);
                    break;
                case 180:
                    height = this.BgImage.Source.Width;
                    width = this.BgImage.Source.Height;
                    point = new Point(this.BgImage.Source.Width, BgImage.Source.Height);
                    break;
                case 270:
                    width = this.BgImage.Source.Width;
                    height = this.BgImage.Source.Height;
                    point = new Point(this.BgImage.Source.Width, 0);
                    break;
                default:
                    height = this.BgImage.Source.Width;
                    width = this.BgImage.Source.Height;
                    point = new Point(0, 0);
                    break;
            }

            // scale becomes the total zoom that fits the unscaled image. For an 800x600 viewport
            // and a 1600x900 image at 0°, neither one-sided case holds, so it picks the smaller of
            // 800/1600 and 600/900, which is 0.5.
            if (this.RenderSize.Width < height * Scale && this.RenderSize.Height > width*Scale)
            {
                scale = this.RenderSize.Width / height;
            }
            else if (this.RenderSize.Width > height * Scale && this.RenderSize.Height < width*Scale)
            {
                scale = this.RenderSize.Height / width;
            }
            else
            {
                if (this.RenderSize.Width / (height * Scale) > this.RenderSize.Height / (width*Scale))
                    scale = this.RenderSize.Height / width;
                else
                    scale = this.RenderSize.Width / height;
            }
            height = height * Scale;
            width = width * Scale;
            // Turns the total fit zoom into a step relative to the current zoom. At Scale 2 with a
            // fit of 0.5, the matrix gets 0.25 and Scale then becomes 0.5.
            scale = scale * (1.0 / Scale);
            var pos = BgImage.TranslatePoint(point, OutElement);


            // Moves the content so its centre lands on the viewport centre; ScaleAt around that
            // same centre then keeps it centred while resizing.
            offsetX = this.RenderSize.Width / 2 - pos.X - height / 2;
            offsetY = this.RenderSize.Height / 2 - pos.Y - width / 2;
            

            Matrix tempMatrix = ((MatrixTransform)this.InElement.RenderTransform).Matrix;
            tempMatrix.Translate(offsetX, offsetY);
            tempMatrix.ScaleAt(scale, scale, this.RenderSize.Width / 2, this.RenderSize.Height / 2);
            ((MatrixTransform)this.InElement.RenderTransform).Matrix = tempMatrix;

            this.Scale *= scale;

            this.ActionComplate();
        }

        public void ActionComplate()
        {
            // Sends the overlay the inner element, this control as the outer frame, and the
            // displayed size. A 1600x900 inner element at Scale 0.5 gives SizePoint (800,450).
            if (!double.IsNaN(ActualWidth) && !double.IsNaN(ActualHeight))
                MoveSizeEvent?.Invoke(new BirdEyesViewOutEventModel
                {
                    InElement = InElement,
                    OutElement = this,
                    SizePoint = new Point(InElement.ActualWidth * Scale, InElement.ActualHeight * Scale),
                });
        }

        /// <summary>
        /// Panning requested by dragging the overlay's rectangle. It uses the same CanMove limits
        /// and screen-space translation as a mouse drag.
        /// </summary>
        private void BirdEyesView_RectMouseMoveSize(BirdEyesViewActionModel model, object sender)
        {
            var offsetX = model.OffsetX;
            var offsetY = model.OffsetY;
            Point point = this.InElement.TranslatePoint(new Point(), this);
            this.CanMove(point, InElement, ref offsetX, ref offsetY);
            Matrix tempMatrix = ((MatrixTransform)InElement.RenderTransform).Matrix;
            tempMatrix.Translate(offsetX, offsetY);
            ((MatrixTransform)InElement.RenderTransform).Matrix = tempMatrix;

            this.ActionComplate();
        }

        /// <summary>
        /// Zeroes offsetX and/or offsetY when the step would move content out of bounds. Content
        /// larger than the viewport must keep covering it, and smaller content must stay inside.
        /// Each axis is judged from the position before the step, and a blocked step is zeroed
        /// rather than shortened.
        /// </summary>
        private void CanMove(Point point, FrameworkElement element, ref double offsetX, ref double offsetY)
        {
            double height, width;
            // w and h are the displayed content size. In each case, height is the on-screen
            // horizontal extent and width the vertical one, each capped at the viewport size.
            var w = element.ActualWidth*Scale;
            var h = element.ActualHeight*Scale;

            switch (Angle)
            {
                // At 90° the origin corner sits on the right edge on screen and the content's
                // horizontal extent is h, so the horizontal checks are measured from the right
                // side.
                case 90:
                    height = h > this.ActualWidth ? this.ActualWidth : h;
                    width = w > this.ActualHeight ? this.ActualHeight : w;
                    if (offsetX > 0)
                    {
                        if (point.X > h)
                        {
                            if (point.X > (this.ActualWidth + h - height))
                                offsetX = 0;
                        }
                    }
                    else
                    {
                        if (point.X < height)
                        {
                            offsetX = 0;
                        }
                    }
                    if (offsetY > 0)
                    {
                        if (point.Y > (this.ActualHeight - width))
                            offsetY = 0;
                    }
                    else
                    {
                        if (point.Y < 0)
                        {
                            if (-point.Y > (w - width))
                            {
                                offsetY = 0;
                            }
                        }
                    }
                    break;
                // At 180° the origin corner is the bottom-right on screen, so both axes are
                // checked against the far edges plus the content size.
                case 180:
                    height = w > this.ActualWidth ? this.ActualWidth : w;
                    width = h > this.ActualHeight ? this.ActualHeight : h;
                    if (offsetX > 0)
                    {
                        if (point.X > (this.ActualWidth + w - height))
                            offsetX = 0;
                    }
                    else
                    {
                        if (point.X < height)
                        {
                            offsetX = 0;
                        }
                    }
                    if (offsetY > 0)
                    {
                        if (point.Y > (this.ActualHeight + h - width))
                            offsetY = 0;
                    }
                    else
                    {
                        if (point.Y < width)
                            offsetY = 0;
                    }
                    break;
                // At 270° the origin corner is the bottom-left on screen, and w spans the vertical
                // axis.
                case 270:
                    height = h > this.ActualWidth ? this.ActualWidth : h;
                    width = w > this.ActualHeight ? this.ActualHeight : w;
                    if (offsetX > 0)
                    {
                        if (point.X > (this.ActualWidth - height))
                        {
                            offsetX = 0;
                        }
                    }
                    else
                    {
                        if (point.X < 0)
                        {
                            if (point.X < (-h + height))
                            {
                                offsetX = 0;
                            }
                        }
                    }
                    if (offsetY > 0)
                    {
                        if (point.Y > 0)
                        {
                            if (point.Y > (w + this.ActualHeight - width))
                                offsetY = 0;
                        }
                    }
                    else
                    {
                        if (point.Y < width)
                        {
                            offsetY = 0;
                        }
                    }
                    break;
                default:
                    // Unrotated, with an 800-wide viewport and 1600-wide content, height is 800.
                    // Moving right stops once the left edge passes 0, and moving left stops once
                    // it passes -800, so the content always covers the view.
                    height = w > this.ActualWidth ? this.ActualWidth : w;
                    width = h > this.ActualHeight ? this.ActualHeight : h;
                    if (offsetX > 0)
                    {
                        if (point.X > (this.ActualWidth - height))
                            offsetX = 0;
                    }
                    else
                    {
                        if (point.X < 0)
                        {
                            if (-point.X > (w - height))
                            {
                                offsetX = 0;
                            }
                        }
                    }
                    if (offsetY > 0)
                    {
                        if (point.Y > (this.ActualHeight - width))
                            offsetY = 0;
                    }
                    else
                    {
                        if (point.Y < 0)
                        {
                            if (-point.Y > (h - width))
                            {
                                offsetY = 0;
                            }
                        }
                    }
                    break;
            }
        }
    }
}
