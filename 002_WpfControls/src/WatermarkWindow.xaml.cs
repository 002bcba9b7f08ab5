/*
 * Code-behind for a watermark options window. On load it binds to a WatermarkItem and fills the
 * font size, alignment, position, font and page-subset lists with their defaults. The host calls
 * SetDocPage to fill the start and end page lists. Closing the window is cancelled and turned into
 * a queued Hide, so the same instance can be shown again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// WatermarkWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WatermarkWindow : Window
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        public WatermarkItem _WatermarkItem = new WatermarkItem();


        public WatermarkWindow()
        {
            InitializeComponent();

        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = _WatermarkItem;
            cbFontsize.Items.Add("8");
            cbFontsize.Items.Add("9");
            cbFontsize.Items.Add("10");
            cbFontsize.Items.Add("11");
            cbFontsize.Items.Add("12");
            cbFontsize.Items.Add("14");
            cbFontsize.Items.Add("16");
            cbFontsize.Items.Add("18");
            cbFontsize.Items.Add("20");
            cbFontsize.Items.Add("22");
            cbFontsize.Items.Add("26");
            cbFontsize.Items.Add("28");
            cbFontsize.Items.Add("36");
            cbFontsize.Items.Add("48");
            cbFontsize.Items.Add("72");
            // Index 4 selects "12" in the list above.
            cbFontsize.SelectedIndex = 4;

            cbTextAlign.Items.Add("왼쪽");
            cbTextAlign.Items.Add("가운데");
            cbTextAlign.Items.Add("오른쪽");
            // Index 1 is the middle entry, so alignment and both position lists below default to
            // centre.
            cbTextAlign.SelectedIndex = 1;

            cbVPos.Items.Add("위쪽");
            cbVPos.Items.Add("가운데");
            cbVPos.Items.Add("아래쪽");
            cbVPos.SelectedIndex = 1;
            cbHPos.Items.Add("왼쪽");
            cbHPos.Items.Add("가운데");
            cbHPos.Items.Add("오른쪽");
            cbHPos.SelectedIndex = 1;

            spRotation.Text = "0";

            // Fonts with a family name in the current UI language show that name; any other font
            // falls back to its ToString text.
            var lang = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name);
            List<string> fontFamilyNames = new List<string>();

            foreach (var fontFamily in Fonts.SystemFontFamilies)
            {
                if (fontFamily.FamilyNames.ContainsKey(lang))
                    fontFamilyNames.Add(fontFamily.FamilyNames[lang]);
                else
                {
                    fontFamilyNames.Add(fontFamily.ToString());
                }
            }
            // The list is sorted after both kinds of names are added, so localized and fallback
            // names are mixed together alphabetically.
            fontFamilyNames.Sort();
            cbFont.ItemsSource = fontFamilyNames;
            cbSubset.Items.Add("모든 페이지");
            cbSubset.Items.Add("홀수 페이지");
            cbSubset.Items.Add("짝수 페이지");
            cbSubset.SelectedIndex = 0;
            // The transparency control starts at 50.
            spAlpha.Value = 50;
        }
        public void SetDocPage(string numpage)
        {
            // 페이지 선택에 페이지 수를 채워 넣는다
            var numPage = Convert.ToInt32(numpage);
            // Items are appended without clearing, so a second call adds the pages again. For "3",
            // both lists get 1, 2 and 3, with the start set to 1 and the end set to 3. A
            // non-numeric string makes Convert.ToInt32 throw.
            for (int i = 0; i < numPage; i++)
            {
                var page = (i + 1).ToString();
                cbstartpage.Items.Add(page);
                cbendpage.Items.Add(page);
            }
            cbstartpage.SelectedIndex = 0;
            cbendpage.SelectedIndex = cbendpage.Items.Count - 1;
        }

        private delegate void FHideWindow();
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The close is cancelled, and Hide is queued on the dispatcher to run after this
            // handler returns instead of being called during Closing.
            e.Cancel = true;
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new FHideWindow(this._HideThisWindow));
        }
        private void _HideThisWindow()
        {
            this.Hide();
        }
    }
}
