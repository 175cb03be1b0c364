/*
 * Builds a horizontal row of MTextbox segments for entering an activation code, with short
 * dash-like rectangles between them. Typing moves focus to the next box when one fills and back
 * when one empties. Pasting text that contains '-' spreads its pieces across the boxes. After
 * every change the filled boxes are joined with '-' into ContentText and ActiveCodeChanged is
 * raised. The boxes are built once, on first Load, so the sizing and count properties must be set
 * before then.
 */
using MControls.AttachProperties;
using MControls.Event;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace MControls.Controls
{
    /// <summary>
    /// 激活码控件
    /// </summary>
    public class MActiveCode : StackPanel
    {
        public static readonly DependencyProperty IsActiveCodeErrorProperty = DependencyProperty.Register("IsActiveCodeError", typeof(bool), typeof(MActiveCode),
            new PropertyMetadata(new PropertyChangedCallback(IsActiveCodeErrorChanged)));
        public bool IsActiveCodeError
        {
            get { return (bool)GetValue(IsActiveCodeErrorProperty); }
            set { SetValue(IsActiveCodeErrorProperty, value); }
        }

        /// <summary>
        /// Holds the code built by UpdateContentText: boxes "AB12" and "CD34" give "AB12-CD34".
        /// </summary>
        private static readonly DependencyProperty ContentTextProperty = DependencyProperty.Register("ContentText", typeof(string), typeof(MActiveCode),
            new PropertyMetadata(string.Empty));
        public string ContentText
        {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }

        /// <summary>
        /// Image数字文本框里面填充的占位符
        /// </summary>
        private string waterMarkChar = "X";
        /// <summary>
        /// Read only when the boxes are built; it is repeated TbContentLength times, so the default
        /// gives a "XXXX" watermark.
        /// </summary>
        public string WaterMarkChar
        {
            get { return waterMarkChar; }
            set
            {
                if (waterMarkChar == value)
                    return;
                waterMarkChar = value;
            }
        }
        private int tbContentLength = 4;
        /// <summary>
        /// Maximum length of each box, and the cut-off length for each pasted piece.
        /// </summary>
        public int TbContentLength
        {
            get { return tbContentLength; }
            set
            {
                if (tbContentLength == value) return;
                tbContentLength = value;
            }
        }
        private int tbLength = 2;
        /// <summary>
        /// Number of boxes. UpdateContentText loops to this count, so changing it after Load no
        /// longer matches the built list.
        /// </summary>
        public int TbLength
        {
            get { return tbLength; }
            set
            {
                if (tbLength == value) return;
                tbLength = value;
            }
        }
        private double tbWidth = 0;
        /// <summary>
        /// TbWidth and TbHeight are set as local Width and Height, so they win over the style; both
        /// default to 0.
        /// </summary>
        public double TbWidth
        {
            get { return tbWidth; }
            set
            {
                if (tbWidth == value) return;
                tbWidth = value;
            }
        }
        private double tbHeight = 0;
        public double TbHeight
        {
            get { return tbHeight; }
            set
            {
                if (tbHeight == value) return;
                tbHeight = value;
            }
        }

        /// <summary>
        /// The same separator splits pasted text and joins the box texts into ContentText.
        /// </summary>
        private const char splitActiveCode = '-';
        /// <summary>
        /// Boxes in left-to-right order. The list stays empty until Loaded fills it, and it sets
        /// both the focus order and the join order.
        /// </summary>
        private List<MTextbox> mTextBoxs = new List<MTextbox>();
        public delegate void ActiveCodeChangedEventHandler(object sender, ActiveCodeChangedEventArgs eventArgs);
        public event ActiveCodeChangedEventHandler ActiveCodeChanged;

        public MActiveCode()
        {
            this.Orientation = Orientation.Horizontal;
            this.Loaded += MActiveCode_Loaded;
            // DataObject.Pasting is a routed event, so a handler on the panel catches pastes into
            // any child box before the text is inserted.
            DataObject.AddPastingHandler(this, DataObjectPastingEvent);
        }

        /// <summary>
        /// 激活码错误状态变化
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void IsActiveCodeErrorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// 粘贴事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataObjectPastingEvent(object sender, DataObjectPastingEventArgs e)
        {
            var textctrl = e.DataObject.GetData(typeof(String)) as string;
            // Text without a dash is left to the focused box's normal paste; that box's
            // TextChanged then refreshes ContentText.
            if (textctrl.Contains(splitActiveCode))
            {
                string[] aryRst = textctrl.Split(splitActiveCode);
                // Cancelling stops the whole string from also being inserted into the focused box.
                e.CancelCommand();
                for (int i = 0; i < aryRst.Length; i++)
                {
                    if (i < mTextBoxs.Count)
                    {
                        // The handler is detached while the text is set from code, so the
                        // focus-jump logic does not run. A single UpdateContentText at the end
                        // reports the result.
                        mTextBoxs[i].TextChanged -= MTextbox_TextChanged;
                        if (i < mTextBoxs.Count - 1)
                        {
                            // Focus moves ahead before each fill. For "AB12-CD34" with two boxes,
                            // focus ends on the second box; pieces beyond the box count are
                            // ignored.
                            mTextBoxs[i + 1].Focus();
                        }
                        // Pieces longer than the box are cut: "ABCDE" becomes "ABCD" when
                        // TbContentLength is 4.
                        mTextBoxs[i].Text = aryRst[i].Substring(0, tbContentLength > aryRst[i].Length ? aryRst[i].Length : tbContentLength);
                        mTextBoxs[i].SelectionStart = aryRst[i].Length;
                        mTextBoxs[i].TextChanged += MTextbox_TextChanged;
                    }
                }
            }

            UpdateContentText();
        }
        private void MActiveCode_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree; this check keeps
            // the boxes from being built twice.
            if (mTextBoxs.Count > 0)
                return;
            var waterMark = string.Empty;
            for (int i = 0; i < tbContentLength; i++)
            {
                waterMark += WaterMarkChar;
            }
            for (int i = 0; i < tbLength; i++)
            {
                MTextbox textbox = new MTextbox()
                {
                    Name = "tb_" + i,
                    Width = tbWidth,
                    Height = tbHeight,
                    MaxLength = tbContentLength,
                    IsAllowInputLetterNumber = true,
                };
                // Both resource keys must exist in the application resources, since FindResource
                // throws when a key is missing.
                textbox.Style = Application.Current.FindResource("ActiveCodeTextBox") as Style;
                textbox.SetValue(WaterMarkProperty.ValueProperty, waterMark);
                textbox.TextChanged += MTextbox_TextChanged;
                mTextBoxs.Add(textbox);
                var splitBrush = Application.Current.FindResource("AllCBrush") as System.Windows.Media.SolidColorBrush;
                this.Children.Add(textbox);
                // Separators go only between boxes, so N boxes get N-1 rectangles.
                if (i < tbLength - 1)
                {
                    Rectangle rectangle = new Rectangle()
                    {
                        Height = 1,
                        Width = 12,
                        Margin = new Thickness(6, 0, 6, 0),
                        Fill = splitBrush,
                    };
                    this.Children.Add(rectangle);
                }
            }
        }

        private void MTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            MTextbox tb = sender as MTextbox;
            if (tb != null)
            {
                foreach (var content in e.Changes)
                {
                    // A focus check runs when a character is typed into the last slot, when the
                    // first character is deleted, or when four characters are removed from the
                    // start. The literal 4 matches the default TbContentLength. SetFocus then
                    // decides from the box's actual text.
                    if ((content.Offset == tb.MaxLength - 1 && content.AddedLength == 1 && content.RemovedLength == 0)
                        || (content.Offset == 0 && content.AddedLength == 0 && content.RemovedLength == 1)
                        || (content.Offset == 0 && content.AddedLength == 0 && content.RemovedLength == 4))
                    {
                        SetFocus(tb);
                    }
                }
            }

            UpdateContentText();
        }

        private void UpdateContentText()
        {
            string content = string.Empty;
            // Empty boxes are skipped entirely: "AB12" plus an empty second box gives "AB12-", and
            // an empty first box plus "CD34" gives "CD34".
            for (int i = 0; i < tbLength; i++)
            {
                if (string.IsNullOrEmpty(mTextBoxs[i].Text))
                    continue;

                if (i == tbLength - 1)
                    content += mTextBoxs[i].Text;
                else
                    content += mTextBoxs[i].Text + '-';
            }
            ContentText = content;

            if (ActiveCodeChanged != null)
                ActiveCodeChanged(this, new ActiveCodeChangedEventArgs()
                {
                    ContentArgs = ContentText
                });
        }

        private void SetFocus(MTextbox tb)
        {
            var tbIndex = mTextBoxs.FindIndex(t => t == tb);
            // Moving forward needs a full box and moving back needs an empty one, so at most one
            // of the two calls changes focus. The last box never moves forward and the first never
            // moves back.
            if (tbIndex != tbLength - 1)
                next(tb, tbIndex);
            if (tbIndex > 0)
                previous(tb, tbIndex);
        }
        /// <summary>
        /// 文本删空时跳转上一个焦点
        /// </summary>
        private void previous(MTextbox tb, int tbIndex)
        {
            if (string.IsNullOrEmpty(tb.Text))
            {
                mTextBoxs[tbIndex - 1].Focus();
            }
        }
        /// <summary>
        /// 文本输入时跳转下一个焦点
        /// </summary>
        private void next(MTextbox tb, int tbIndex)
        {
            if (tb.Text.Length == tb.MaxLength)
            {
                mTextBoxs[tbIndex + 1].Focus();
            }
        }
    }
}
