/*
 * Replaces pasting in a TextBox with a digits-only insert and catches both Ctrl+V and the Paste
 * command. The clipboard text is filtered to digits, inserted at the caret or over the selection,
 * and trimmed to MaxLength. The caret is then placed using a digit count that is mapped back to an
 * index in the spaced text.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace NorriNor.Behaviors
{
    class PasteOnlyNumbersBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Kept so OnDetaching can remove the same binding instance it added.
        /// </summary>
        private CommandBinding _pasteBinding;

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
            _pasteBinding = new CommandBinding(ApplicationCommands.Paste, PasteOnlyNumbersHandler);
            AssociatedObject.CommandBindings.Add(_pasteBinding);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
            AssociatedObject.CommandBindings.Remove(_pasteBinding);
        }

        /// <summary>
        /// Covers paste that does not go through Ctrl+V, such as Shift+Insert or a context-menu
        /// Paste, both of which route through ApplicationCommands.Paste.
        /// </summary>
        private void PasteOnlyNumbersHandler(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true; // 阻止默认的粘贴行为
            PasteOnlyNumbers(); // 执行自定义的粘贴逻辑
        }

        private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // 检测Ctrl+V粘贴操作
            if (((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    && e.Key == Key.V)
            {
                // Marking the key handled stops the TextBox's own Ctrl+V handling, so the text is
                // inserted only once.
                e.Handled = true;
                PasteOnlyNumbers(); // 执行文本框内容的修改
            }
        }

        // 当Ctrl+V粘贴时，只允许输入数字字符串
        private void PasteOnlyNumbers()
        {
            TextBox textBox = AssociatedObject;

            // 保存光标位置、选中文本的开始位置和长度

            if (textBox != null && Clipboard.ContainsText())
            {
                int selectionStart = textBox.SelectionStart; // 获取文本框的光标位置
                int selectionLength = textBox.SelectionLength; // 获取选择的文本的长度

                // 获取剪切板内容
                string textToPaste = Clipboard.GetText();

                // 去除空格，只保留纯数字内容
                string numericText = new string(textToPaste
                                      .Where(char.IsDigit)
                                      .ToArray());

                // 获取插入点之前的文本内容（包括之前插入的空格）
                string formattedTextBefore = textBox.Text.Substring(0, selectionStart);

                // 计算在 `selectionStart` 之前插入的空格数量
                int spaceCount = formattedTextBefore.Count(c => c == ' ');

                // 计算压缩后的光标位置 (去除格式化中的空格)
                int newCursorPosition = selectionStart + numericText.Length - spaceCount;

                // newCursorPosition counts digits only: the caret index plus the pasted digits,
                // minus the spaces before the caret. Example: text "138 1" with the caret at 5 and
                // "2" pasted gives 5 + 1 - 1 = 5.
                string newText = string.Empty;
                // With a selection, newText is computed but the box is not touched yet. Without a
                // selection, Text is set immediately, so textBox.Text already equals newText
                // below.
                if (selectionLength > 0)
                {
                    //如果有选中的字符时，则是直接替换刚才选择的字符
                    newText = textBox.Text.Remove(selectionStart, selectionLength).Insert(selectionStart, numericText);
                }
                else
                {
                    //直接在光标后的字符前添加字符
                    newText = textBox.Text = textBox.Text.Insert(selectionStart, numericText);
                }

                // checkNewText is the current box text with spaces removed. When it equals
                // newText, as when an insert without a selection left no spaces in the box, the
                // caret simply goes to the end.
                string checkNewText = textBox.Text.Replace(" ", string.Empty);
                if (checkNewText == newText)
                {
                    // 限制总长度
                    if (textBox.MaxLength > 0 && textBox.Text.Length > textBox.MaxLength)
                    {
                        // Truncation cuts from the end, so any digits past MaxLength are dropped.
                        textBox.Text = textBox.Text.Substring(0, textBox.MaxLength);
                    }
                    textBox.CaretIndex = textBox.Text.Length;
                    // Scrolls horizontally so the caret's character is visible in a box narrower
                    // than its text.
                    textBox.ScrollToHorizontalOffset(textBox.GetRectFromCharacterIndex(textBox.CaretIndex).Right);
                }
                else
                {
                    // In this branch the box gets newText, which for an insert without a selection
                    // is a rewrite of the same text, and the caret is mapped from the digit count
                    // back to the spaced text.
                    textBox.Text = newText;
                    // 限制总长度
                    if (textBox.MaxLength > 0 && textBox.Text.Length > textBox.MaxLength)
                    {
                        textBox.Text = textBox.Text.Substring(0, textBox.MaxLength);
                    }
                    //光标需要修改
                    // 调整光标位置
                    if (newCursorPosition < 4)
                    {
                        //前三位是区号和空格，无需增加空格
                    }
                    else if (newCursorPosition < 7)
                    {
                        //增加一个空格
                        newCursorPosition++;
                    }
                    else if (newCursorPosition < 11)
                    {
                        //增加2个空格
                        newCursorPosition += 2;
                    }
                    else
                    {
                        newCursorPosition += 3;
                    }

                    // By the thresholds above, a digit position below 4 is kept, 4 to 6 gains one,
                    // 7 to 10 gains two, and 11 or more gains three. In the example, 5 becomes 6,
                    // right after "138 12".
                    textBox.CaretIndex = newCursorPosition;
                    // Same scrolling as in the other branch, so the caret's new position is
                    // brought into view.
                    textBox.ScrollToHorizontalOffset(textBox.GetRectFromCharacterIndex(textBox.CaretIndex).Right);
                }
            }
        }
    }
}
