/*
 * Shows a preferences window whose general settings live as values under one per-user registry
 * subkey and whose annotation colours come from an XML defaults file in the roaming
 * application-data folder. The constructor reads both sources into the controls and into a
 * PreferenceGeneralItem that later becomes the window's DataContext. Each control handler writes
 * its own setting straight back to the registry as it changes, so closing the window needs no save
 * step. Document-information edits and colour picks are not stored here; they leave through
 * WPFControlEvent as a name plus a string value. A small converter at the end turns a Color into a
 * SolidColorBrush for XAML bindings.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Microsoft.Win32;
using DevExpress.Xpf.Editors;
using WpfControls.ViewModel;
using WpfControls.Controls;

namespace WpfControls
{
    /// <summary>
    /// Interaction logic for PreferenceWindow.xaml
    /// </summary>
    public partial class PreferenceWindow : Window
    {
        /// <summary>
        /// Its numeric values are matched against the integer "type" attribute of each Annotation
        /// element in the defaults XML; a type with no member here is skipped.
        /// </summary>
        private enum PdfAnnotationType
        {
            Highlight = 1,
            Line = 3,
            Underline = 5,
            Square = 6,
            Circle = 7,
            Ink = 8,
            StrikeOut = 9,
            FreeText = 10
        }

        /// <summary>
        /// Raised with the names Title, Subject, Author, Keywords, CreationDate, ModDate and
        /// ChangeColor, each carrying its text in Value.
        /// </summary>
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        /// <summary>
        /// Opened under HKEY_CURRENT_USER; every GetPreference and SetPreference call uses this one
        /// subkey.
        /// </summary>
        private string REG_PREFERENCE_KEY = @"SOFTWARE\NORDALIO\ezPDF Editor4\Settings";
        /// <summary>
        /// Filled by LoadRegistry in the constructor and bound as DataContext only in
        /// Window_Loaded, so bindings first read the values already loaded.
        /// </summary>
        public PreferenceGeneralItem _infoGeneralItem = new PreferenceGeneralItem();
        /// <summary>
        /// Set to 96 when the first resolution option is chosen and to the spin editor's value on
        /// each edit.
        /// </summary>
        private int m_nResolutionNum = 0;
        public PreferenceWindow()
        {
            // Must run before the two loads, because they assign to named controls that
            // InitializeComponent creates.
            InitializeComponent();
            
            LoadRegistry();
            LoadAnnotationXML();
        }

        /// <summary>
        /// With IsEditor4 true the group is 6 shorter than its 80, however often this runs on a
        /// switch to the annotation tab. Hidden, unlike Collapsed, keeps the checkbox's layout
        /// space.
        /// </summary>
        public void SetIsEditor4()
        {
            if (_infoGeneralItem.IsEditor4)
            {
                cbLoginNameAsAnnotAuthor.Visibility = !_infoGeneralItem.IsEditor4 ? Visibility.Visible : Visibility.Hidden;
                gbAnnotGeneral.Height = 80 - 6;
            }
            else
            {
                gbAnnotGeneral.Height = 80;
            }
        }
        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot leave a null delegate to invoke.
        /// </summary>
        public virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            EventHandler<WPFControlEventArgs> handler = WPFControlEvent;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = _infoGeneralItem;
        }

        #region Preference Load / Write
        /// <summary>
        /// The default is used only when the subkey exists but the value is missing; when the
        /// subkey itself is absent the result is an empty string, so "LoginNameAsAnnotAuthor" would
        /// then read as unchecked rather than as its default "1".
        /// </summary>
        private string GetPreference(string name, string defaultvalue="")
        {
            string ret = string.Empty;
            using (RegistryKey mKey = Registry.CurrentUser.OpenSubKey(REG_PREFERENCE_KEY))
            {
                if (mKey != null)
                {
                    object objRet = mKey.GetValue(name);
                    ret = (objRet == null) ? defaultvalue : objRet.ToString();
                    mKey.Close();
                }
            }

            return ret;
        }
      
        /// <summary>
        /// The subkey is opened, not created, so when it does not exist the write is dropped
        /// without an error. With RegistryValueKind.DWord the string is stored as a 32-bit integer,
        /// so a value that is not an integer makes SetValue throw.
        /// </summary>
        private void SetPreference(string name, string value, Microsoft.Win32.RegistryValueKind valuetype)
        {
            using (RegistryKey mKey = Registry.CurrentUser.OpenSubKey(REG_PREFERENCE_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                if (mKey != null)
                {
                    mKey.SetValue(name, value, valuetype);
                    mKey.Close();
                }
            }
        }
        /// <summary>
        /// Turns "R,G,B" or "A,R,G,B" decimal text into a WPF colour. "255,0,0" gives opaque red
        /// (alpha 255), "128,255,0,0" gives half-transparent red, and any other number of parts
        /// gives transparent. Non-numeric parts throw from Convert.ToInt32, and parts outside 0 to
        /// 255 throw from FromArgb.
        /// </summary>
        private static System.Windows.Media.Color ConvertColor(string color)
        {
            string[] argb = color.Split(','); 
            System.Drawing.Color drawcolor;
            switch (argb.Length)
            {
                case 3:
                    drawcolor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(argb[0]), System.Convert.ToInt32(argb[1]), System.Convert.ToInt32(argb[2]));
                    break;
                case 4:
                    drawcolor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(argb[0]), System.Convert.ToInt32(argb[1]), System.Convert.ToInt32(argb[2]), System.Convert.ToInt32(argb[3]));
                    break;
                default:
                    drawcolor = System.Drawing.Color.Transparent;
                    break;
            }
            // Copies all four channels from the System.Drawing colour into the WPF colour type
            // that the colour pickers take.
            System.Windows.Media.Color wpfcolor = System.Windows.Media.Color.FromArgb(drawcolor.A, drawcolor.R, drawcolor.G, drawcolor.B);
            return wpfcolor;
        }

        private void LoadAnnotationXML()
        {
            XmlDocument _doc = new XmlDocument();
            // Combines the roaming application-data folder with a fixed subfolder; a missing file
            // just leaves the pickers at their XAML colours.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ezPDF PelnoVan\Annotation\";
            path += "Defaults.xml";
            if (!File.Exists(path)) return;
            _doc.Load(path);
            XmlNodeList annotations = _doc.GetElementsByTagName("Annotation");           
            foreach (XmlNode node in annotations)
            {
                // Each Annotation element must carry "type" and "color" attributes; if either is
                // missing, the indexer returns null and .Value throws.
                string type = node.Attributes["type"].Value;
                int annotationType = Convert.ToInt32(type);
                string colorstr = node.Attributes["color"].Value;
                System.Windows.Media.Color color = ConvertColor(colorstr);
                switch (annotationType)
                {
                    // For free text the element's own colour is not used; the text colour of a
                    // child FreeText element goes to the font picker instead. With several such
                    // children the last one wins, and with none the font picker is left unchanged.
                    case (int)PdfAnnotationType.FreeText:
                        XmlNodeList childs = node.ChildNodes;
                        foreach (XmlNode child in childs)
                        {
                            string tagname = child.Name;
                            if (tagname.CompareTo("FreeText") == 0)
                            {
                                string textcolor = child.Attributes["textcolor"].Value;
                                color = ConvertColor(textcolor);
                                cpFont.Color = color;
                            }
                        }
                        break;
                    case (int)PdfAnnotationType.Highlight:
                        cpHighlight.Color = color;
                        break;
                    case (int)PdfAnnotationType.StrikeOut:
                        cpStrike.Color = color;
                        break;
                    case (int)PdfAnnotationType.Underline:
                        cpUnderline.Color = color;
                        break;
                    case (int)PdfAnnotationType.Square:
                        cpRect.Color = color;
                        break;
                    case (int)PdfAnnotationType.Circle:
                        cpEllipse.Color = color;
                        break;
                    case (int)PdfAnnotationType.Line:
                        cpLine.Color = color;
                        break;
                    case (int)PdfAnnotationType.Ink:
                        cpInk.Color = color;
                        break;
                }
            }
        }

        private void LoadRegistry()
        {
            // Stored values 1 to 4 pick the matching radio button; any other value, including a
            // missing one, checks none of them.
            string viewtype = GetPreference("DefaultViewMode");
            if (viewtype == "1") viewtype0.IsChecked = true;
            if (viewtype == "2") viewtype1.IsChecked = true;
            if (viewtype == "3") viewtype2.IsChecked = true;
            if (viewtype == "4") viewtype3.IsChecked = true;

            string strVolume = GetPreference("DrawVolumeEffect");
            // Only the exact string "1" gives true; the DWord values written by the handlers read
            // back as "1" or "0".
            _infoGeneralItem.DrawVolumeEffect = (strVolume == "1") ? true : false;

            string strCenter = GetPreference("DrawCenterShadow");
            _infoGeneralItem.DrawCenterShadow = (strCenter == "1") ? true : false;

            string strBookmarktag = GetPreference("DrawBookmarkTags");
            _infoGeneralItem.DrawBookmarkTags = (strBookmarktag == "1") ? true : false;            

            string readingorder = GetPreference("ReadingOrder");
            if (readingorder == "1") viewmode1.IsChecked = true;
            else viewmode0.IsChecked = true;

            // Value 0 leaves both resolution inputs disabled, 1 enables only the spin editor and 2
            // enables only the zoom combo box. Any other value leaves their checked and enabled
            // states as set in XAML.
            string dpiType = GetPreference("DeviceResolutionType");
            if (dpiType == "0")
            {
                viewdpi0.IsChecked = true;
                spindpi.IsEnabled = false;
                cbdpi.IsEnabled = false;
            }
            if (dpiType == "1")
            {
                viewdpi1.IsChecked = true; 
                spindpi.IsEnabled = true;
                cbdpi.IsEnabled = false;
            }
            if (dpiType == "2")
            {
                viewdpi2.IsChecked = true; 
                spindpi.IsEnabled = false;
                cbdpi.IsEnabled = true;
            }

            string dpi = GetPreference("DeviceResolution");
            spindpi.Text = dpi;

            // A missing or blank value selects index 0; text that is not an integer makes
            // Convert.ToInt32 throw.
            string strzoom = GetPreference("DefaultZoom");
            int zoom = 0;
            if (string.IsNullOrWhiteSpace(strzoom) == false)
                zoom = Convert.ToInt32(strzoom);
            cbdpi.SelectedIndex = zoom;

            string strAlways = GetPreference("AlwaysShowAnnot");
            cbAlwaysShowAnnot.IsChecked = (strAlways == "1") ? true : false;

            // The only read with a non-empty default, so the box starts checked when the value has
            // never been written but the subkey exists.
            string loginname = GetPreference("LoginNameAsAnnotAuthor", "1");
            cbLoginNameAsAnnotAuthor.IsChecked = (loginname == "1") ? true : false;
        }

        #endregion

        #region Button events
        /// <summary>
        /// Works as a three-way tab switch: exactly one toggle is checked and exactly one of the
        /// three panels is visible, matched by the sender's Name. Any sender that is not an
        /// ImageToggleButton arrives here as null.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ImageToggleButton btn = sender as ImageToggleButton;
            if(btn.Name == "btnGeneral")
            {
                btnGeneral.IsChecked = true;
                btnAnnot.IsChecked = false;
                btnDocInfo.IsChecked = false;
                spGeneral.Visibility = Visibility.Visible;
                spAnnot.Visibility = Visibility.Collapsed;
                spDocinfo.Visibility = Visibility.Collapsed;
            }
            else if (btn.Name == "btnAnnot")
            {
                btnGeneral.IsChecked = false;
                btnAnnot.IsChecked = true;
                btnDocInfo.IsChecked = false;
                // Runs before the annotation panel is shown, so the group box's height and the
                // checkbox's visibility are already set when it appears.
                SetIsEditor4();
                spGeneral.Visibility = Visibility.Collapsed;
                spAnnot.Visibility = Visibility.Visible;
                spDocinfo.Visibility = Visibility.Collapsed;
            }
            else if (btn.Name == "btnDocInfo")
            {
                btnGeneral.IsChecked = false;
                btnAnnot.IsChecked = false;
                btnDocInfo.IsChecked = true;
                spGeneral.Visibility = Visibility.Collapsed;
                spAnnot.Visibility = Visibility.Collapsed;
                spDocinfo.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region View events
        /// <summary>
        /// Picks the branch by comparing the radio button's content with three fixed labels, in the
        /// order of the stored types 0, 1 and 2 that LoadRegistry reads. Content that matches none
        /// of them still writes type 0.
        /// </summary>
        private void viewdpi_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            int devicetype = 0;
            if (rb.Content.ToString() == "시스템 해상도")
            {
                spindpi.IsEnabled = false;
                cbdpi.IsEnabled = false;
                devicetype = 0;
                // The first option resets the resolution to 96, shows it in the spin editor and
                // stores it, so the stored value always matches the display.
                m_nResolutionNum = 96;
                spindpi.Text = m_nResolutionNum.ToString();
                SetPreference("DeviceResolution", m_nResolutionNum.ToString(), Microsoft.Win32.RegistryValueKind.DWord);
            }
            else if (rb.Content.ToString() == "사용자 지정")
            {
                spindpi.IsEnabled = true;
                cbdpi.IsEnabled = false;
                devicetype = 1;
            }
            else if (rb.Content.ToString() == "배율")
            {
                spindpi.IsEnabled = false;
                cbdpi.IsEnabled = true;
                devicetype = 2;
            }
            SetPreference("DeviceResolutionType", devicetype.ToString(), Microsoft.Win32.RegistryValueKind.DWord);
        }

        /// <summary>
        /// Maps viewtype0 to viewtype3 onto the stored values 1 to 4, the same mapping LoadRegistry
        /// uses to check them. A sender with any other name stores 0, which no button matches on
        /// the next load.
        /// </summary>
        private void viewtype_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            int type = 0;
            if (rb.Name == "viewtype0") 
            { 
                type = 1;
            }
            else if (rb.Name == "viewtype1")
            {
                type = 2;
            }
            else if (rb.Name == "viewtype2")
            {
                type = 3;                
            }
            else if (rb.Name == "viewtype3")
            {
                type = 4;
            }
            SetPreference("DefaultViewMode", type.ToString(), Microsoft.Win32.RegistryValueKind.DWord);
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The cast throws if the checkbox is three-state and in its null state; otherwise it
            // stores 1 or 0, which LoadRegistry compares against "1".
            int bVolume = ((bool)cb.IsChecked) ? 1 : 0;            
            SetPreference("DrawVolumeEffect", bVolume.ToString(), Microsoft.Win32.RegistryValueKind.DWord);
        }

        private void CheckBox_Click_1(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            int bCenter = ((bool)cb.IsChecked) ? 1 : 0;
            SetPreference("DrawCenterShadow", bCenter.ToString(), Microsoft.Win32.RegistryValueKind.DWord);
        }

        private void CheckBox_Click_2(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            int bBookmark = ((bool)cb.IsChecked) ? 1 : 0;
            SetPreference("DrawBookmarkTags", bBookmark.ToString(), Microsoft.Win32.RegistryValueKind.DWord);
        }

        /// <summary>
        /// Only viewmode0 stores 0; any other sender stores 1, matching LoadRegistry, which checks
        /// viewmode1 for "1" and viewmode0 for everything else.
        /// </summary>
        private void viewmode_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            int _viewmode;
            if (rb.Name == "viewmode0")
                _viewmode = 0;
            else
                _viewmode = 1;
            SetPreference("ReadingOrder", _viewmode.ToString(), Microsoft.Win32.RegistryValueKind.DWord);
        }

        private void spindpi_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            SpinEdit sp = sender as SpinEdit;
            string _dpi = sp.Text;
            // The text must be a whole number: for example "120" stores 120, while text such as
            // "96.5" makes Convert.ToInt32 throw before anything is written.
            m_nResolutionNum = Convert.ToInt32(_dpi);
            SetPreference("DeviceResolution", _dpi, Microsoft.Win32.RegistryValueKind.DWord);
        }

        private void cbdpi_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // SelectedIndex is -1 when nothing is selected, and that -1 is stored and later
            // assigned back to SelectedIndex by LoadRegistry, meaning no selection.
            int _index = cb.SelectedIndex;
            SetPreference("DefaultZoom", _index.ToString(), Microsoft.Win32.RegistryValueKind.DWord);
        }

        /// <summary>
        /// Both buttons only close the window, because every setting was already written to the
        /// registry when it changed.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        { 
            this.Close();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            this.Close();           
        }

        #endregion

        #region DocumentInfo events
        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            // "HH" is the 24-hour clock, so 14:05 is written as "14:05:00".
            string s = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Both boxes get the same timestamp, so creation and modification dates start out
            // equal.
            tbCreateDate.Text = s;
            tbModDate.Text = s;
        }

        /// <summary>
        /// Sends the whole current text on every change, keystroke by keystroke, under the fixed
        /// name "Title"; the handlers below differ only in the name they send.
        /// </summary>
        private void TextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string s = tb.Text;
            string name = "Title";
            WPFControlEventArgs args = new WPFControlEventArgs(name);
            args.Value = s;
            FireWPFControlEvent(args);
        }

        private void TextBox_TextChanged_1(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string s = tb.Text;
            string name = "Subject";
            WPFControlEventArgs args = new WPFControlEventArgs(name);
            args.Value = s;
            FireWPFControlEvent(args);
        }

        private void TextBox_TextChanged_2(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string s = tb.Text;
            string name = "Author";
            WPFControlEventArgs args = new WPFControlEventArgs(name);
            args.Value = s;
            FireWPFControlEvent(args);
        }

        private void TextBox_TextChanged_3(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string s = tb.Text;
            string name = "Keywords";
            WPFControlEventArgs args = new WPFControlEventArgs(name);
            args.Value = s;
            FireWPFControlEvent(args);
        }

        private void tbCreateDate_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string s = tb.Text;
            string name = "CreationDate";
            WPFControlEventArgs args = new WPFControlEventArgs(name);
            args.Value = s;
            FireWPFControlEvent(args);
        }

        private void tbModDate_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string s = tb.Text;
            string name = "ModDate";
            WPFControlEventArgs args = new WPFControlEventArgs(name);
            args.Value = s;
            FireWPFControlEvent(args);
        }
        #endregion

        /// <summary>
        /// Sends "pickerName=R,G,B". For example, a red pick in cpHighlight gives
        /// "cpHighlight=255,0,0". Alpha is not included, unlike the four-part form ConvertColor can
        /// read.
        /// </summary>
        private void cp_ColorChanged(object sender, RoutedEventArgs e)
        {
            PopupColorEdit popup = sender as PopupColorEdit;
            System.Windows.Media.Color color = popup.Color;

            // Each channel is written as a plain decimal byte, in the same comma-separated form
            // that ConvertColor parses.
            string _argb = color.R.ToString() + "," + color.G.ToString() + "," + color.B.ToString();
            string name = "ChangeColor";
            string _value = popup.Name + "=" + _argb;
            WPFControlEventArgs args = new WPFControlEventArgs(name);
            args.Value = _value;
            FireWPFControlEvent(args);
        }
    }

    /// <summary>
    /// Returning itself from ProvideValue lets XAML use the converter inline as a markup extension,
    /// with no resource declaration. Convert gives null for anything that is not a Color.
    /// ConvertBack always throws, so the converter only supports one-way bindings.
    /// </summary>
    public class Converter : System.Windows.Markup.MarkupExtension, System.Windows.Data.IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || !(value is System.Windows.Media.Color))
            {
                return null;
            }

            return new SolidColorBrush((System.Windows.Media.Color)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }


}
