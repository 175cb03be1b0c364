/*
 * Combines a phone number text box with a dialing-code picker named cb from the control's
 * template. On Loaded, three parallel comma lists become AreaSource entries named in Chinese or
 * English per IsEnLanguage, sorted, headed by China and published through ItemSource.
 * OnApplyTemplate hooks the picker: key releases filter ItemSource by code, selection changes
 * remember the choice's position in the full list, and mouse leave restores a valid selection. The
 * text box blocks Space and most non-numeric input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MControls.Controls
{
    /// <summary>
    /// region select and phone number text box
    /// </summary>
    public class MPhoneRegionSelectTextBox : TextBox
    {
        #region backup area source

        /// <summary>
        /// The three lists are parallel: entry i of the Chinese names, English names and codes is
        /// one region. Loading indexes all three by position up to the Chinese count, so they must
        /// keep equal length and order or an IndexOutOfRangeException follows.
        /// </summary>
        private string RegionCN = "阿尔巴尼亚,阿尔及利亚,阿富汗,阿根廷,阿拉伯联合酋长国,阿鲁巴,阿曼,阿塞拜疆,埃及,埃塞俄比亚,爱尔兰,爱沙尼亚,安道尔,安哥拉,安圭拉,安提瓜和巴布达,奥地利,澳大利亚,巴巴多斯,巴布亚新几内亚,巴哈马,巴基斯坦,巴拉圭,巴林,巴拿马,巴西,白俄罗斯,百慕大群岛,保加利亚,北马里亚那群岛,贝宁,比利时,冰岛,波多黎各,波兰,玻利维亚,伯利兹,博茨瓦纳,波斯尼亚和黑塞哥维那,不丹,布基纳法索,布隆迪,朝鲜,赤道几内亚,丹麦,德国,美属萨摩亚,东帝汶,多哥,多米尼加共和国,多米尼克,俄罗斯,厄立特里亚,厄瓜多尔,法国,法属玻利尼西亚,法属圣马丁,法罗群岛,梵蒂冈,菲律宾,斐济,芬兰,佛得角,马尔维纳斯群岛,冈比亚,刚果（布）,刚果（金）,格陵兰,哥伦比亚,哥斯达黎加,格林纳达,格鲁吉亚,古巴,关岛,圭亚那,哈萨克斯坦,海地,韩国,黑山,荷兰,洪都拉斯,吉布提,吉尔吉斯斯坦,基里巴斯,几内亚,几内亚比绍,加拿大,加纳,加蓬,柬埔寨,捷克共和国,津巴布韦,喀麦隆,卡塔尔,开曼群岛,克罗地亚,科摩罗,科特迪瓦,科威特,肯尼亚,库克群岛,拉脱维亚,莱索托,老挝,黎巴嫩,立陶宛,利比里亚,利比亚,列支敦士登,卢旺达,留尼旺,卢森堡,罗马尼亚,马达加斯加,马尔代夫,马耳他,马拉维,马来西亚,马里,马恩岛,马约特,北马其顿,马绍尔群岛,毛里求斯,毛里塔尼亚,美国,美属维尔京群岛,蒙古,蒙特塞拉特,孟加拉国,秘鲁,缅甸,密克罗尼西亚,摩尔多瓦,摩洛哥,摩纳哥,莫桑比克,墨西哥,纳米比亚,南非,瑙鲁,南极洲,尼加拉瓜,尼泊尔,尼日尔,尼日利亚,挪威,纽埃,帕劳,葡萄牙,日本,瑞典,瑞士,萨尔瓦多,塞拉利昂,塞尔维亚,塞内加尔,塞浦路斯,塞舌尔,沙特阿拉伯,圣巴泰勒米,圣多美和普林西比,圣卢西亚,圣赫勒拿,圣基茨和尼维斯,圣马力诺,圣皮埃尔和密克隆群岛,圣文森特和格林纳丁斯,斯里兰卡,斯洛伐克,斯洛文尼亚,斯威士兰,苏丹,苏里南,所罗门群岛,索马里,塔吉克斯坦,泰国,坦桑尼亚,汤加,特立尼达和多巴哥,特克斯和凯科斯群岛,突尼斯,土耳其,土库曼斯坦,托克劳群岛,图瓦卢,瓦利斯和富图纳,瓦努阿图,危地马拉,委内瑞拉,文莱,乌干达,乌克兰,乌拉圭,乌兹别克斯坦,西班牙,萨摩亚,希腊,新加坡,新西兰,匈牙利,新喀里多尼亚,叙利亚,牙买加,亚美尼亚,也门,伊拉克,伊朗,以色列,意大利,印度,印度尼西亚,英国,英属维尔京群岛,约旦,越南,赞比亚,乍得,直布罗陀,智利,中非共和国,中国,中国澳门,中国台湾,中国香港";

        private string RegionEN = "Albania,Algeria,Afghanistan,Argentina,United Arab Emirates,Aruba,Oman,Azerbaijan,Egypt,Ethiopia,Ireland,Estonia,Andorra,Angola,Anguilla,Antigua and Barbuda,Austria,Australia,Barbados,Papua New Cuinea,Bahamas,Pakistan,Paraguay,Bahrain,Panama,Brazil,Belarus,Bermuda Island,Bulgaria,Mariana Island,Benin,Belgium,Iceland,Puerto Rico,Poland,Bolivia,Belize,Botswana,Bosnia and Herzegovina,Bhutan,Burkina-faso,Burundi,North Korea,Equatorial Guinea,Denmark,Germany,American Samoa,Timor-Leste,Togo,Dominica Republic,Dominica,Russia,Eritrea,Ecuador,France,French Polynesia,Saint-Martin,Faroe Island,Vatican,Philippines,Fiji,Finland,Cabo Verde,Falkland Islands,Gambia,Congo-Brazzaville,Congo-Kinshasa,Greenland,Colombia,Costa Rica,Grenada,Georgia,Cuba,Guam,Guyana,Kazakstan,Haiti,Korea,Montenegro,Netherlands,Honduras,Djibouti,Kyrgyzstan,Kiribati,Guinea,Guinea-Bissau,Canada,Ghana,Gabon,Cambodia,Czech Republic,Zimbabwe,Cameroon,Qatar,Cayman Island,Croatia,Comores,Ivory Coast,Kuwait,Kenya,Cook Island,Latvia,Lesotho,Laos,Lebanon,Lithuania,Liberia,Libya,Liechtenstein,Rwanda,Reunion Island,Luxembourg,Romania,Madagascar,Maldives,Malta,Malawi,Malaysia,Mali,Isle of Man,Mayotte,North Macedonia,Marshall Islands,Mauritius,Mauritania,The United States of America,The United States Virgin Islands,Mongolia,Montserrat,Bangladesh,Peru,Burma,Micronesia,Republic of Moldova,Morocco,Monaco,Mozambique,Mexico,Namibia,South Africa,Nauru,Antarctica,Nicaragua,Nepal,Niger,Nigeria,Norway,Niue,Palau,Portugal,Japan,Sweden,Switzerland,El Salvador,Sierra Leone,Serbia,Senegal,Cyprus,Seychelles,Saudi Arabia,Saint-Barthelemy,Sao Tome and Principe,Saint Lueia,Saint Helena,Saint Kitts and Nevis,San Marino,Saint Pierre and Miquelon,Saint Vincent and the Grenadines,Sri Lanka,Slovakia,Slovenia,Swaziland,Sudan,Suriname,Solomon Island,Somali,Tajikstan,Thailand,Tanzania,Tonga,Trinidad and Tobago,Turks and Caicos Islands,Tunisia,Turkey,Turkmenistan,Tokelau,Tuvalu,Wallis and Futuna Islands,Vanuatu,Guatemala,Venezuela,Brunei,Uganda,Ukraine,Uruguay,Uzbekistan,Spain,Samoa,Greece,Singapore,New Zealand,Hungary,New Caledonia,Syria,Jamaica,Armenia,Yemen,Iraq,Iran,Israel,Italy,India,Indonesia,United Kiongdom,The British Virgin Islands,Jordan,Vietnam,Zambia,Chad,Gibraltar,Chile,Central African Republic,China,Chinese Macao,Chinese Taiwan,Chinese Hongkong";

        private string RegionCode = "+355,+213,+93,+54,+971,+297,+968,+994,+20,+251,+353,+372,+376,+244,+1264,+1268,+43,+61,+1246,+675,+1242,+92,+595,+973,+507,+55,+375,+1441,+359,+1670,+229,+32,+354,+1787,+48,+591,+501,+267,+387,+975,+226,+257,+850,+240,+45,+49,+1684,+670,+228,+1809,+1767,+7,+291,+593,+33,+689,+1599,+298,+379,+63,+679,+358,+238,+500,+220,+242,+243,+299,+57,+506,+1473,+995,+53,+1671,+592,+7,+509,+82,+382,+31,+504,+253,+996,+686,+224,+245,+1,+233,+241,+855,+420,+263,+237,+974,+1345,+385,+269,+225,+965,+254,+682,+371,+266,+856,+961,+370,+231,+218,+423,+250,+262,+352,+40,+261,+960,+356,+265,+60,+223,+44,+262,+389,+692,+230,+222,+1,+1340,+976,+1664,+880,+51,+95,+691,+373,+212,+377,+258,+52,+264,+27,+674,+672,+505,+977,+227,+234,+47,+683,+680,+351,+81,+46,+41,+503,+232,+381,+221,+357,+248,+966,+590,+239,+1758,+290,+1869,+378,+508,+1784,+94,+421,+386,+268,+249,+597,+677,+252,+992,+66,+255,+676,+1868,+1649,+216,+90,+993,+690,+688,+681,+678,+502,+58,+673,+256,+380,+598,+998,+34,+685,+30,+65,+64,+36,+687,+963,+1876,+374,+967,+964,+98,+972,+39,+91,+62,+44,+1284,+962,+84,+260,+235,+350,+56,+236,+86,+853,+886,+852";

        #endregion

        #region private field

        /// <summary>
        /// Full sorted list built on Loaded; it stays the master copy that filtering reads from and
        /// that lastSelect positions refer to.
        /// </summary>
        private List<AreaSource> RegionList = new List<AreaSource>();

        #endregion

        #region contructor

        /// <summary>
        /// The template with the picker "cb" is the default style in Themes/Generic.xaml.
        /// </summary>
        static MPhoneRegionSelectTextBox()
        {
            // Without this the control would keep TextBox's default template, which has no cb, and
            // OnApplyTemplate would fail.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MPhoneRegionSelectTextBox), new FrameworkPropertyMetadata(typeof(MPhoneRegionSelectTextBox)));
        }

        public MPhoneRegionSelectTextBox()
        {
            PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(CustomDigTextBox_PreviewTextInput);
            PreviewKeyDown += new KeyEventHandler(CustomDigTextBox_PreviewKeyDown);
            // The list is built on Loaded rather than here, so an IsEnLanguage value set in XAML
            // has already been applied when it is read.
            Loaded += MPhoneRegionSelectTextBox_Loaded;
        }

        #endregion


        #region method

        private void MPhoneRegionSelectTextBox_Loaded(object sender, RoutedEventArgs e)
        {

            // Loaded can fire again when the control re-enters the visual tree; clearing stops
            // entries being appended twice.
            RegionList.Clear();

            var cnS = RegionCN.Split(',');
            var enS = RegionEN.Split(',');
            var rgS = RegionCode.Split(',');
            if (IsEnLanguage)
            {
                for (int i = 0; i < cnS.Length; i++)
                {
                    RegionList.Add(new AreaSource(enS[i], rgS[i]));
                }
            }
            else
            {
                for (int i = 0; i < cnS.Length; i++)
                {
                    RegionList.Add(new AreaSource(cnS[i], rgS[i]));
                }
            }
            // OrderBy uses the culture-aware default string comparer, so the Chinese names' order
            // depends on the current culture; ToList replaces the field with a new list.
            RegionList = RegionList.AsEnumerable().OrderBy(t => t.Name).ToList();
            // China goes to index 0 so it is the first choice and the fallback Cb_MouseLeave
            // selects; its sorted entry also stays in the list.
            if (IsEnLanguage)
                RegionList.Insert(0, new AreaSource("China", "+86"));
            else
                RegionList.Insert(0, new AreaSource("中国", "+86"));
            // Filtering later assigns new lists to ItemSource and leaves this one untouched.
            ItemSource = RegionList;
        }

        #region test demo

        /// <summary>
        /// Sample PhoneNumbers library calls: map calling code 86 to its region, parse and format a
        /// sample national number internationally, validate it, then inspect an example fixed-line
        /// number for that region.
        /// </summary>
        public void PhoneNumberVer()
        {
            var phoneUtil = PhoneNumbers.PhoneNumberUtil.GetInstance();


            try
            {
                String regionCode = phoneUtil.GetRegionCodeForCountryCode(86);
                String phoneStr = "13900000000";
                var phoneNumber = phoneUtil.Parse(phoneStr, regionCode);
                String formatNumber = phoneUtil.Format(phoneNumber,
                PhoneNumbers.PhoneNumberFormat.INTERNATIONAL);
                bool isValidNumber = phoneUtil.IsValidNumber(phoneNumber);
                var exampleNumber = phoneUtil.GetExampleNumberForType(regionCode,
                                   PhoneNumbers.PhoneNumberType.FIXED_LINE);
                bool isValid = phoneUtil.IsValidNumber(exampleNumber);
                var numType = phoneUtil.GetNumberType(exampleNumber);
                String regionCodeForNumber = phoneUtil.GetRegionCodeForNumber(exampleNumber);
            }
            catch (PhoneNumbers.NumberParseException e)
            {
                // Only NumberParseException is caught and printed; other exceptions from the
                // library leave the method.
                Console.WriteLine("Exception was thrown: " + e.Message);
            }
        }

        #endregion

        #endregion

        #region public property

        public static readonly DependencyProperty ItemSourceProperty =
            DependencyProperty.Register("ItemSource", typeof(IEnumerable<AreaSource>),
                typeof(MPhoneRegionSelectTextBox), new PropertyMetadata(null));

        public IEnumerable<AreaSource> ItemSource
        {
            get { return (IEnumerable<AreaSource>)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }

        public static readonly DependencyProperty SelectedNoProperty =
            DependencyProperty.Register("SelectedNo", typeof(string),
                typeof(MPhoneRegionSelectTextBox), new PropertyMetadata(""));

        public string SelectedNo
        {
            get { return (string)GetValue(SelectedNoProperty); }
            set { SetValue(SelectedNoProperty, value); }
        }

        public static readonly DependencyProperty IsEnLanguageProperty =
            DependencyProperty.Register("IsEnLanguage", typeof(bool),
                typeof(MPhoneRegionSelectTextBox), new PropertyMetadata(false));

        public bool IsEnLanguage
        {
            get { return (bool)GetValue(IsEnLanguageProperty); }
            set { SetValue(IsEnLanguageProperty, value); }
        }

        #endregion

        #region override method

        /// <summary>
        /// override apply template
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the template lacks a ComboBox named cb, cb is null and the subscriptions below
            // throw NullReferenceException.
            var cb = Template.FindName("cb", this) as ComboBox;
            cb.PreviewKeyUp += Cb_PreviewKeyUp;
            cb.MouseLeave += Cb_MouseLeave;
            cb.SelectionChanged += Cb_SelectionChanged;
        }
        /// <summary>
        /// Index in the full list of the last valid choice, restored when the user leaves the box
        /// with empty text (which brings back the full list).
        /// </summary>
        int lastSelect = 0;

        private void Cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = sender as ComboBox;
            // -1 means no selection and must not overwrite the remembered choice. IndexOf compares
            // references, and filtered lists hold the same instances as RegionList, so the stored
            // value is the item's index in the full list; each China entry maps to its own index.
            if (cb.SelectedIndex > -1)
            {
                lastSelect = RegionList.IndexOf((AreaSource)cb.SelectedItem);
            }
        }

        private void Cb_MouseLeave(object sender, MouseEventArgs e)
        {
            var cb = sender as ComboBox;

            if (string.IsNullOrEmpty(cb.Text.Trim()))
            {
                cb.SelectedIndex = lastSelect;
            }

            // Fallback is the first entry, China. If the last filter matched nothing, the full
            // list is restored first, since an empty list has no index 0; e.g. typing +999 empties
            // the list, and leaving the picker then brings back RegionList with its first item
            // selected.
            if (cb.SelectedIndex == -1)// 选中的位置为负一（在列表中找不到该名）
            {
                if (ItemSource.Count() == 0)
                {
                    ItemSource = RegionList;
                    cb.SelectedIndex = 0;
                }
                else
                    cb.SelectedIndex = 0;

            }
        }

        private void Cb_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var cb = sender as ComboBox;
            // Each key release reopens the drop-down and refilters from the full list, so deleting
            // characters widens the match again. Matching is a substring test on the code: text 8
            // keeps +86, +81, +880 and any code containing 8, while empty text keeps everything.
            // With no match the drop-down closes.
            cb.IsDropDownOpen = true;
            ItemSource = RegionList.Where(t => t.Code.Contains(cb.Text.Trim())).ToList();
            if (ItemSource.Count() == 0)
                cb.IsDropDownOpen = false;
        }

        #endregion

        private void CustomDigTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Swallowing Space keeps spaces out of the number; other typed text is checked in the
            // handler below.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void CustomDigTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var cdtb = e.OriginalSource as TextBox;
            long result;
            // Text that parses as a long, such as a digit, passes through. Other input is blocked
            // when the box is empty or when the text does not end with it; e.g. typing a into 12
            // is blocked.
            if (!long.TryParse(e.Text, out result))
            {
                if (cdtb.Text == "")
                {
                    e.Handled = true;
                }
                else
                {
                    // When the text already ends with the same input, that trailing copy is
                    // removed and the caret moved to the end; this branch does not mark the event
                    // handled.
                    if (cdtb.Text.EndsWith(e.Text))
                    {
                        cdtb.Text = cdtb.Text.Remove(cdtb.Text.Length - e.Text.Length, e.Text.Length);
                        cdtb.CaretIndex = cdtb.Text.Length;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
            }
        }
    }
}
