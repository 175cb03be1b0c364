/*
 * Converts Unix timestamps to and from local DateTime values, and provides attached properties
 * that shorten a TextBlock's displayed text to fit its current width. Word trimming keeps the
 * leading space-separated words that fit, and character trimming keeps the longest leading run of
 * characters that fits. Both modes store the full string in OriginalText, measure it with
 * FormattedText on Loaded, SizeChanged and binding TargetUpdated, and write the shortened result
 * back into Text. When the TextBlock lives in a control template, a watcher stored on the
 * TextBlock copies the parent's Content, Header or Tag into Text and OriginalText. Loaded turns
 * that watcher on, while Unloaded or disabling the property turns it off.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace NorriNor.Helpers
{
    /// <summary>
    /// 时间戳转换工具
    /// </summary>
    public class TimeStampConverter
    {
        /// <summary>
        /// 将秒级 Unix 时间戳转换为本地时间
        /// </summary>
        public static System.DateTime UnixTimeStampToLocalDateTime(long unixTimestamp)
        {
            // The epoch is built with a zero offset, so the seconds count as UTC before
            // LocalDateTime applies the machine's time zone. For example, 0 in a UTC+8 zone gives
            // 1970-01-01 08:00 local, and negative values land before 1970. A result outside the
            // DateTimeOffset range throws ArgumentOutOfRangeException.
            var baseTime = new System.DateTimeOffset(1970, 1, 1, 0, 0, 0, System.TimeSpan.Zero);
            var dateTimeOffset = baseTime.AddSeconds(unixTimestamp);
            return dateTimeOffset.LocalDateTime;
        }

        /// <summary>
        /// 将毫秒级 Unix 时间戳转换为本地时间
        /// </summary>
        public static System.DateTime UnixTimeStampToLocalDateTimeMilliseconds(long unixTimestampMilliseconds)
        {
            // This works the same way as the seconds version but adds milliseconds, so 1500
            // becomes 1.5 seconds after the epoch, shown in local time.
            var baseTime = new System.DateTimeOffset(1970, 1, 1, 0, 0, 0, System.TimeSpan.Zero);
            var dateTimeOffset = baseTime.AddMilliseconds(unixTimestampMilliseconds);
            return dateTimeOffset.LocalDateTime;
        }

        /// <summary>
        /// 将 DateTime 转为毫秒级 Unix 时间戳
        /// </summary>
        public static long ToUnixTimeMilliseconds(System.DateTime dateTime)
        {
            // The DateTimeOffset constructor reads DateTime.Kind. Utc gets a zero offset, while
            // Local and Unspecified get the local zone's offset, so an Unspecified 1970-01-01
            // 08:00 in UTC+8 yields 0.
            var dateTimeOffset = new System.DateTimeOffset(dateTime);
            return dateTimeOffset.ToUnixTimeMilliseconds();
        }
    }

    public static class TextBlockHelper
    {
        /// <summary>
        /// Holds the untrimmed string, because trimming overwrites Text. Both trimming routines
        /// read only this value, and the empty default tells the Loaded handlers that no snapshot
        /// has been taken yet.
        /// </summary>
        public static readonly DependencyProperty OriginalTextProperty =
            DependencyProperty.RegisterAttached("OriginalText",
                typeof(string),
                typeof(TextBlockHelper),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Turns on word-level trimming, and its change callback subscribes or unsubscribes the
        /// event handlers.
        /// </summary>
        public static readonly DependencyProperty IsCustomTrimmingEnabledProperty =
            DependencyProperty.RegisterAttached("IsCustomTrimmingEnabled",
                typeof(bool),
                typeof(TextBlockHelper),
                new PropertyMetadata(false, OnIsCustomTrimmingEnabledChanged));

        public static string GetOriginalText(DependencyObject obj)
        {
            return (string)obj.GetValue(OriginalTextProperty);
        }

        public static void SetOriginalText(DependencyObject obj, string value)
        {
            obj.SetValue(OriginalTextProperty, value);
        }

        public static bool GetIsCustomTrimmingEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsCustomTrimmingEnabledProperty);
        }

        public static void SetIsCustomTrimmingEnabled(DependencyObject obj,
            bool value)
        {
            obj.SetValue(IsCustomTrimmingEnabledProperty, value);
        }

        /// <summary>
        /// Only TextBlocks are handled, so setting the property on any other element does nothing.
        /// The callback runs only when the value actually changes, so repeated true settings do not
        /// stack subscriptions.
        /// </summary>
        private static void OnIsCustomTrimmingEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBlock textBlock)
            {
                if ((bool)e.NewValue)
                {
                    // Apply custom trimming on loading
                    textBlock.Loaded += TextBlock_Loaded;
                    // Adjust trimming when size changes
                    textBlock.SizeChanged += TextBlock_SizeChanged;
                    // Adjust trimming when text content changes
                    // 属性值已被更新
                    textBlock.TargetUpdated += TextBlock_TargetUpdated;
                    // This reuses the character-mode Unloaded handler, because all it does is
                    // switch the content watcher off.
                    textBlock.Unloaded += CharacterTrimmingTextBlock_Unloaded;
                    // 检查 TextBlock 是否是某个 ContentControl 的内容
                    // 获取模板父控件
                    var templatedParent = textBlock.TemplatedParent as FrameworkElement;
                    // In word mode, only a Button templated parent gets a content watcher, so
                    // SetContentWatching is a no-op for TextBlocks in other templates.
                    if (templatedParent is Button button)
                    {
                        var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ContentControl.ContentProperty,
                            typeof(Button));
                        // The watcher is removed while the TextBlock is unloaded and when the
                        // property turns false.
                        WatchProperty(textBlock, dpd, button, (s, args) =>
                        {
                            textBlock.Text = button.Content?.ToString() ?? string.Empty;
                            SetOriginalText(textBlock, button.Content?.ToString() ?? string.Empty);
                        });
                    }
                }
                else
                {
                    textBlock.Loaded -= TextBlock_Loaded;
                    textBlock.SizeChanged -= TextBlock_SizeChanged;
                    textBlock.TargetUpdated -= TextBlock_TargetUpdated;
                    textBlock.Unloaded -= CharacterTrimmingTextBlock_Unloaded;
                    // The watcher must be switched off before it is cleared, so its ValueChanged
                    // handler is removed from the parent's descriptor. Clearing the stored action
                    // alone would leave that subscription in place with no way to reach it.
                    SetContentWatching(textBlock, false);
                    textBlock.ClearValue(ContentWatcherProperty);
                }
            }
        }

        private static void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBlock textBlock)
            {
                // OriginalText is copied from Text before trimming, because trimming overwrites
                // Text. Loaded takes this snapshot only when none exists yet, and TargetUpdated
                // always takes it; a Text set any other way is not captured.
                SetContentWatching(textBlock, true);
                // The snapshot is taken only when none exists. After an unload and reload, Text
                // already holds the trimmed string, and copying it would permanently lose the
                // cut-off part.
                if (string.IsNullOrEmpty(GetOriginalText(textBlock)))
                    SetOriginalText(textBlock, textBlock.Text);
                // 应用自定义裁剪
                ApplyCustomTrimming(textBlock);
            }
        }

        private static void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // 应用自定义裁剪
            ApplyCustomTrimming(sender as TextBlock);
        }

        private static void TextBlock_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (sender is TextBlock textBlock)
            {
                // 确保在文本内容改变后重新应用自定义裁剪
                SetOriginalText(textBlock, textBlock.Text);
                // 应用自定义裁剪
                ApplyCustomTrimming(textBlock);
            }
        }

        /// <summary>
        /// This is a greedy word fill: words are appended one at a time, joined by a single space,
        /// until the next addition would overflow. With "Alpha Beta Gamma", where only "Alpha Beta"
        /// fits, the loop stops at Gamma. Runs of spaces collapse to one, and text made only of
        /// spaces produces an empty Text. If the first word alone is wider than ActualWidth,
        /// including a width of 0, the result is empty.
        /// </summary>
        private static void ApplyCustomTrimming(TextBlock textBlock)
        {
            if (textBlock == null) return;

            string text = GetOriginalText(textBlock);
            if (string.IsNullOrEmpty(text)) return;

            // 获取当前的DPI比例
            double pixelsPerDip = VisualTreeHelper.GetDpi(textBlock).PixelsPerDip;

            // 以空格为分隔符解析文本内容
            string[] words = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string trimmedText = string.Empty;
            var typeface = new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight,
                textBlock.FontStretch);

            foreach (var word in words)
            {
                string testText = string.IsNullOrEmpty(trimmedText) ? word : trimmedText + " " + word;

                // 创建一个 FormattedText 对象来准确测量文本尺寸
                FormattedText formattedText = new FormattedText(
                    testText,
                    CultureInfo.CurrentCulture,
                    textBlock.FlowDirection,
                    typeface,
                    textBlock.FontSize,
                    textBlock.Foreground, // 颜色不用于布局计算。
                    pixelsPerDip);

                // The trailing-whitespace width is used so that the measurement matches the string
                // that will actually be displayed.
                if (formattedText.WidthIncludingTrailingWhitespace > textBlock.ActualWidth)
                {
                    break;
                }

                trimmedText = testText;
            }

            // SetCurrentValue changes the displayed value without replacing a binding on Text, so
            // later source updates still arrive and raise TargetUpdated.
            textBlock.SetCurrentValue(TextBlock.TextProperty, trimmedText);
        }

        /// <summary>
        /// Turns on character-level trimming. Unlike word mode, this also watches CheckBox Content,
        /// TabItem Header, or the TextBlock's own Tag.
        /// </summary>
        public static readonly DependencyProperty IsCharacterTrimmingEnabledProperty =
            DependencyProperty.RegisterAttached("IsCharacterTrimmingEnabled",
                typeof(bool),
                typeof(TextBlockHelper),
                new PropertyMetadata(false, OnIsCharacterTrimmingEnabledChanged));

        public static bool GetIsCharacterTrimmingEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsCharacterTrimmingEnabledProperty);
        }

        public static void SetIsCharacterTrimmingEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsCharacterTrimmingEnabledProperty, value);
        }

        /// <summary>
        /// Stores, per TextBlock, the closure created by WatchProperty that adds or removes its
        /// descriptor subscription. It stays null when no watcher was set up.
        /// </summary>
        private static readonly DependencyProperty ContentWatcherProperty =
            DependencyProperty.RegisterAttached("ContentWatcher",
                typeof(Action<bool>),
                typeof(TextBlockHelper),
                new PropertyMetadata(null));

        /// <summary>
        /// The closure captures the last value it saw. Each call first removes the handler, so
        /// repeated add calls never subscribe it twice. On add, if the value changed while
        /// unsubscribed, the handler runs at once to catch up. For example, Content is "A" when
        /// seen, the control unloads, Content becomes "B", and on Loaded the handler fires because
        /// "B" differs from "A". A null descriptor sets up nothing.
        /// </summary>
        private static void WatchProperty(TextBlock textBlock,
            System.ComponentModel.DependencyPropertyDescriptor dpd, object source, EventHandler handler)
        {
            if (dpd == null) return;
            object seen = dpd.GetValue(source);
            Action<bool> watch = add =>
            {
                dpd.RemoveValueChanged(source, handler);
                if (add) dpd.AddValueChanged(source, handler);
                // The static Equals accepts null on either side, so a null Content compares
                // without throwing.
                if (add && !Equals(seen, dpd.GetValue(source))) handler(source, EventArgs.Empty);
                seen = dpd.GetValue(source);
            };
            textBlock.SetValue(ContentWatcherProperty, watch);
            // Here the seen value equals the current one, so this first call only subscribes. It
            // does not copy the parent's initial value into Text.
            watch(true);
        }

        /// <summary>
        /// Does nothing when no watcher is stored, for example in word mode when the templated
        /// parent is not a Button.
        /// </summary>
        private static void SetContentWatching(TextBlock textBlock, bool add)
        {
            (textBlock.GetValue(ContentWatcherProperty) as Action<bool>)?.Invoke(add);
        }

        /// <summary>
        /// Chooses the watched source from the templated parent type: Content for Button and
        /// CheckBox, Header for TabItem, and otherwise the TextBlock's own Tag, which also covers
        /// TextBlocks with no templated parent.
        /// </summary>
        private static void OnIsCharacterTrimmingEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBlock textBlock)
            {
                if ((bool)e.NewValue)
                {
                    textBlock.Loaded += CharacterTrimmingTextBlock_Loaded;
                    textBlock.SizeChanged += CharacterTrimmingTextBlock_SizeChanged;
                    textBlock.TargetUpdated += CharacterTrimmingTextBlock_TargetUpdated;
                    textBlock.Unloaded += CharacterTrimmingTextBlock_Unloaded;
                    var templatedParent = textBlock.TemplatedParent as FrameworkElement;
                    if (templatedParent is Button button)
                    {
                        var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ContentControl.ContentProperty,
                            typeof(Button));
                        WatchProperty(textBlock, dpd, button, (s, args) =>
                        {
                            textBlock.Text = button.Content?.ToString() ?? string.Empty;
                            SetOriginalText(textBlock, button.Content?.ToString() ?? string.Empty);
                        });
                    }
                    else if (templatedParent is CheckBox check)
                    {
                        var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ContentControl.ContentProperty,
                            typeof(CheckBox));
                        WatchProperty(textBlock, dpd, check, (s, args) =>
                        {
                            textBlock.Text = check.Content?.ToString() ?? string.Empty;
                            SetOriginalText(textBlock, check.Content?.ToString() ?? string.Empty);
                        });
                    }
                    else if (templatedParent is TabItem tab)
                    {
                        var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(HeaderedContentControl.HeaderProperty,
                            typeof(TabItem));
                        WatchProperty(textBlock, dpd, tab, (s, args) =>
                        {
                            textBlock.Text = tab.Header?.ToString() ?? string.Empty;
                            SetOriginalText(textBlock, tab.Header?.ToString() ?? string.Empty);
                        });
                    }
                    else
                    {
                        // In the fallback, setting Tag replaces both Text and OriginalText, so Tag
                        // acts as the full-text source for a plain TextBlock.
                        var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(FrameworkElement.TagProperty,
                            typeof(TextBlock));
                        WatchProperty(textBlock, dpd, textBlock, (s, args) =>
                        {
                            textBlock.Text = textBlock.Tag?.ToString() ?? string.Empty;
                            SetOriginalText(textBlock, textBlock.Tag?.ToString() ?? string.Empty);
                        });
                    }
                }
                else
                {
                    textBlock.Loaded -= CharacterTrimmingTextBlock_Loaded;
                    textBlock.SizeChanged -= CharacterTrimmingTextBlock_SizeChanged;
                    textBlock.TargetUpdated -= CharacterTrimmingTextBlock_TargetUpdated;
                    textBlock.Unloaded -= CharacterTrimmingTextBlock_Unloaded;
                    SetContentWatching(textBlock, false);
                    textBlock.ClearValue(ContentWatcherProperty);
                }
            }
        }

        /// <summary>
        /// Mirrors the word-mode Loaded handler: it re-enables the watcher, snapshots Text only if
        /// OriginalText is empty, then trims.
        /// </summary>
        private static void CharacterTrimmingTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBlock textBlock)
            {
                SetContentWatching(textBlock, true);
                if (string.IsNullOrEmpty(GetOriginalText(textBlock)))
                    SetOriginalText(textBlock, textBlock.Text);
                ApplyCharacterTrimming(textBlock);
            }
        }

        /// <summary>
        /// Detaching here keeps the parent's descriptor from holding the handler while the
        /// TextBlock is out of the tree. Loaded reattaches it and replays any missed change.
        /// </summary>
        private static void CharacterTrimmingTextBlock_Unloaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBlock textBlock)
            {
                SetContentWatching(textBlock, false);
            }
        }

        private static void CharacterTrimmingTextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ApplyCharacterTrimming(sender as TextBlock);
        }

        /// <summary>
        /// TargetUpdated is raised only for bindings that set NotifyOnTargetUpdated. Each new bound
        /// value becomes the fresh snapshot before trimming.
        /// </summary>
        private static void CharacterTrimmingTextBlock_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            if (sender is TextBlock textBlock)
            {
                SetOriginalText(textBlock, textBlock.Text);
                ApplyCharacterTrimming(textBlock);
            }
        }

        /// <summary>
        /// Measures growing prefixes, one character longer each time, and keeps the last one that
        /// fits. With "Hello", if "Hel" fits but "Hell" does not, then at i = 3 Text becomes "Hel".
        /// Each call measures up to text.Length prefixes.
        /// </summary>
        private static void ApplyCharacterTrimming(TextBlock textBlock)
        {
            if (textBlock == null) return;

            string text = GetOriginalText(textBlock);
            if (string.IsNullOrEmpty(text)) return;

            // A zero width usually means layout has not run yet. Returning here leaves Text
            // unchanged instead of emptying it, and a later SizeChanged trims it.
            if (textBlock.ActualWidth == 0) return;

            // 获取当前的DPI比例
            double pixelsPerDip = VisualTreeHelper.GetDpi(textBlock).PixelsPerDip;

            // 创建一个Typeface来构建FormattedText。
            var typeface = new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight,
                textBlock.FontStretch);

            // 从开始到结束逐个字符地迭代文本。
            for (int i = 0; i < text.Length; i++)
            {
                string substring = text.Substring(0, i + 1);

                // 创建一个FormattedText来测量子字符串的宽度。
                FormattedText formattedText = new FormattedText(
                    substring,
                    CultureInfo.CurrentCulture,
                    textBlock.FlowDirection,
                    typeface,
                    textBlock.FontSize,
                    textBlock.Foreground, // 颜色不用于布局计算。
                    pixelsPerDip);

                // 如果测量的宽度大于TextBlock的实际宽度，中断循环。
                if (formattedText.WidthIncludingTrailingWhitespace > textBlock.ActualWidth)
                {
                    // 从索引0到当前索引的子字符串（不包括当前索引）是适合的。
                    textBlock.SetCurrentValue(TextBlock.TextProperty, text.Substring(0, i));
                    // Returning here skips the final full-text assignment, which runs only when
                    // every prefix fits.
                    return;
                }
            }

            // 如果没有找到超过实际宽度的子字符串，显示全文。
            textBlock.SetCurrentValue(TextBlock.TextProperty, text);
        }
    }
}
