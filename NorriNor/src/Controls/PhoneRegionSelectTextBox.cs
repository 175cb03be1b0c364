/*
 * A phone-number text box whose template hosts a ComboBox for choosing a dialing region. When the
 * control loads, regions from JsonHelper.GetPhoneRegion are sorted by Name into RegionList, which
 * also becomes ItemSource. ComboBox events then narrow ItemSource to regions whose Code contains
 * the typed text, record the last real pick, and restore a selection when the pointer leaves,
 * falling back to the "+86" region. The text box itself blocks the space key and most non-numeric
 * input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NorriNor.Helpers;
using MControls.Controls;

namespace NorriNor.Controls
{
    public class PhoneRegionSelectTextBox : TextBox
    {
        /// <summary>
        /// Holds the list currently offered; each key release in the ComboBox replaces it with a
        /// filtered list, while RegionList keeps the full one.
        /// </summary>
        public static readonly DependencyProperty ItemSourceProperty = DependencyProperty.Register("ItemSource", typeof(IEnumerable<AreaSource>), typeof(PhoneRegionSelectTextBox), new PropertyMetadata(null));
        /// <summary>
        /// Full sorted list, used as the source for filtering, for the default lookup and for
        /// indexes stored in lastSelect.
        /// </summary>
        private List<AreaSource> RegionList = new List<AreaSource>();
        /// <summary>
        /// Index in the full list of the last real selection, used to restore the picker when its
        /// text is cleared (which brings back the full list).
        /// </summary>
        private int lastSelect = 0;

        public IEnumerable<AreaSource> ItemSource
        {
            get
            {
                return (IEnumerable<AreaSource>)GetValue(ItemSourceProperty);
            }
            set
            {
                SetValue(ItemSourceProperty, value);
            }
        }

        public static readonly DependencyProperty SelectedNoProperty = DependencyProperty.Register("SelectedNo", typeof(string), typeof(PhoneRegionSelectTextBox), new PropertyMetadata(string.Empty));
        /// <summary>
        /// 电话号
        /// </summary>
        public string SelectedNo
        {
            get
            {
                return (string)GetValue(SelectedNoProperty);
            }
            set
            {
                SetValue(SelectedNoProperty, value);
            }
        }

        public static readonly DependencyProperty IsEnLanguageProperty = DependencyProperty.Register("IsEnLanguage", typeof(bool), typeof(PhoneRegionSelectTextBox), new PropertyMetadata(false));
        public bool IsEnLanguage
        {
            get
            {
                return (bool)GetValue(IsEnLanguageProperty);
            }
            set
            {
                SetValue(IsEnLanguageProperty, value);
            }
        }

        public PhoneRegionSelectTextBox()
        {
            //只能输入数字
            this.PreviewTextInput += CustomDigTextBox_PreviewTextInput;
            //禁用空格键
            this.PreviewKeyDown += CustomDigTextBox_PreviewKeyDown; 
            this.Loaded += PhoneRegionSelectTextBox_Loaded;
        }

        private void PhoneRegionSelectTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            RegionList = JsonHelper.GetPhoneRegion().OrderBy(t => t.Name).ToList();
            ItemSource = RegionList;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must supply a ComboBox named "cb", or the subscriptions below have
            // nothing to attach to.
            ComboBox cb = Template.FindName("cb", this) as ComboBox;
            cb.PreviewKeyUp += Cb_PreviewKeyUp;
            cb.MouseLeave += Cb_MouseLeave;
            cb.SelectionChanged += Cb_SelectionChanged;
            cb.Loaded += CB_Loaded;
        }

        private void CB_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as System.Windows.Controls.ComboBox;
            // FirstOrDefault gives null when no region has Code "+86", which leaves nothing
            // selected.
            cb.SelectedItem = RegionList.FirstOrDefault(r => r.Code == "+86");
        }

        private void Cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = sender as System.Windows.Controls.ComboBox;
            // SelectedIndex is -1 while nothing matches, so skipping it keeps the last real
            // choice; the index is taken in RegionList, not the filtered list.
            if (cb.SelectedIndex > -1)
            {
                lastSelect = RegionList.IndexOf((AreaSource)cb.SelectedItem);
            }
        }

        private void Cb_MouseLeave(object sender, MouseEventArgs e)
        {
            var cb = sender as System.Windows.Controls.ComboBox;
            // An empty text matches every Code in the key-up filter, since every string contains
            // "", so the full list is back and the stored index applies.
            if (string.IsNullOrEmpty(cb.Text.Trim()))
            {
                cb.SelectedIndex = this.lastSelect;
            }
            // Still nothing selected, for example after typing text that names no region, so fall
            // back to "+86".
            if (cb.SelectedIndex == -1)
            {
                // An empty filtered list is replaced by the full one first, so the default item
                // exists to be selected.
                if (ItemSource.Count() == 0)
                {
                    ItemSource = RegionList;
                    cb.SelectedItem = RegionList.FirstOrDefault(r => r.Code == "+86");
                }
                else
                {
                    cb.SelectedItem = RegionList.FirstOrDefault(r => r.Code == "+86");
                }
            }
        }

        private void Cb_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            var cb = sender as System.Windows.Controls.ComboBox;
            cb.IsDropDownOpen = true;
            // Example: text "4" keeps every region whose Code contains the character 4; Contains
            // is ordinal and case-sensitive.
            ItemSource = RegionList.Where(t => t.Code.Contains(cb.Text.Trim())).ToList();
            // With no matches there is nothing to show, so the drop-down is closed again.
            if (ItemSource.Count() == 0)
            {
                cb.IsDropDownOpen = false;
            }
        }

        private void CustomDigTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is blocked here because a WPF TextBox does not reliably report it through
            // PreviewTextInput.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void CustomDigTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Acts on whichever TextBox raised the routed input, which need not be this control.
            var originalTextBox = e.OriginalSource as TextBox;

            //检测输入的非数字加入操作动作
            if (!long.TryParse(e.Text, out _))
            {
                // Non-numeric input into an empty box is refused, so the text never starts with
                // it.
                if (originalTextBox.Text == "") e.Handled = true;
                else if (originalTextBox.Text.EndsWith(e.Text))
                {
                    // Example: text "12a" with input "a" becomes "12" and the caret moves to the
                    // end; the event stays unhandled.
                    originalTextBox.Text = originalTextBox.Text.Remove(originalTextBox.Text.Length - e.Text.Length, e.Text.Length);
                    originalTextBox.CaretIndex = originalTextBox.Text.Length;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }
    }
}
