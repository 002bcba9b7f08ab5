/*
 * Backs an annotation properties panel. Colour, fill, thickness and opacity edits are written
 * straight onto the shared static AnnotPropertiesViewModel._annotProperties object, which
 * UpdateData also sets as the panel's DataContext. Font, size, style, alignment and panel-size
 * changes are reported instead as string messages through the static WPFControlEvent. Each message
 * carries a name such as "Property_Changed" and a Value such as "fontSize:12" or "300/450".
 * Callers load a property string with SetAnnotProperties or SetTextEditProperties, which both pass
 * it to MakeProperties. Setting NoFireEvent on the shared object silences every message this class
 * sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WpfControls.ViewModel;
using WpfControls.Controls;


namespace WpfControls
{
    /// <summary>
    /// Interaction logic for AnnotProperties.xaml
    /// </summary>
    /// 
    public partial class AnnotProperties : Grid
    {
        /// <summary>
        /// The handlers below never use this instance; they all read and write the static
        /// AnnotPropertiesViewModel._annotProperties, so every panel edits the same object.
        /// </summary>
        public AnnotPropertiesViewModel _annotPropViewModel =new AnnotPropertiesViewModel();
        public AnnotProperties()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The event is static, so each subscriber receives messages from every AnnotProperties
        /// instance and cannot tell them apart by subscription.
        /// </summary>
        public static event EventHandler<WPFControlEventArgs> WPFControlEvent;
        public static void FireWPFControlEvent(WPFControlEventArgs args)
        {
            EventHandler<WPFControlEventArgs> evt = WPFControlEvent;
            // A message is dropped when there are no subscribers or when NoFireEvent is true on
            // the shared properties object.
            if (evt != null && AnnotPropertiesViewModel._annotProperties.NoFireEvent == false)
            {
                // Handlers receive a newly constructed AnnotProperties as sender, not the panel
                // that raised the message, so they must take everything they need from args.
                AnnotProperties x = new AnnotProperties();
                evt(x, args);
            }
        }
        public void UpdateData()
        {
            // The XAML bindings under wpProperties resolve against the shared static object, so
            // values set by MakeProperties or by the handlers here show up in the panel.
            wpProperties.DataContext = AnnotPropertiesViewModel._annotProperties;
        }

        private void wpProperties_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateData();
            //System fonts...
           System.Windows.Markup.XmlLanguage lang =
            System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name);
            List<string> fontList = new List<string>();

            foreach (FontFamily font in Fonts.SystemFontFamilies)
            {
                if (font.FamilyNames.ContainsKey(lang))
                    fontList.Add(font.FamilyNames[lang]);
                else
                    fontList.Add(font.ToString());
            }
            // List.Sort uses the default culture-aware string comparison, so the order can differ
            // between UI cultures.
            fontList.Sort();
            // Unlike the size list below, the font list is rebuilt and reassigned on every Loaded
            // event.
            cbFonts.ItemsSource = fontList;
           
            // The sizes are added once, on the first load, as strings, so the fontSize message
            // carries the text shown, for example "fontSize:12".
            if (cbFontSize.Items.Count > 0) return;
            cbFontSize.Items.Add("6");
            cbFontSize.Items.Add("7");
            cbFontSize.Items.Add("8");
            cbFontSize.Items.Add("9");
            cbFontSize.Items.Add("10");
            cbFontSize.Items.Add("11");
            cbFontSize.Items.Add("12");
            cbFontSize.Items.Add("14");
            cbFontSize.Items.Add("16");
            cbFontSize.Items.Add("18");
            cbFontSize.Items.Add("20");
            cbFontSize.Items.Add("22");
            cbFontSize.Items.Add("24");
            cbFontSize.Items.Add("26");
            cbFontSize.Items.Add("28");
            cbFontSize.Items.Add("36");
            cbFontSize.Items.Add("48");
            cbFontSize.Items.Add("72");
            cbFontSize.Items.Add("76");
            cbFontSize.Items.Add("80");
            cbFontSize.Items.Add("88");

        }

        private void wpProperties_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Layouts with zero width or height, such as a collapsed or not-yet-measured panel,
            // send no message.
            if (this.wpProperties.ActualWidth > 0 && this.wpProperties.ActualHeight > 0)
            {
                string arg1 = "Child_SizeChanged";
                // The size is formatted with the current culture, for example "300/450", or
                // "300,5/450" under a culture that uses a comma as the decimal separator.
                string arg2 = this.wpProperties.ActualWidth.ToString() + "/" + this.wpProperties.ActualHeight.ToString();

                AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(arg1) { Value = arg2 });
            }
        }

        public void TransferKeyMessage(int key)
        {

            TextBox box = null;
            if (box == null) return;
            switch (key)
            {
                case (int)System.Windows.Forms.Keys.Enter:
                    break;
                case (int)System.Windows.Forms.Keys.Left:
                case (int)System.Windows.Forms.Keys.Right:
                    int pos = box.SelectionStart;
            
                    if (key == (int)System.Windows.Forms.Keys.Left) pos--;
                    if (key == (int)System.Windows.Forms.Keys.Right) pos++;
                    if (pos < 0) pos = 0;
                    box.Select(pos, 0);
                    break;
                case (int)System.Windows.Forms.Keys.Up:
                    break;

            }

        }

        public void SetAnnotProperties(int annotType, string annotProperties)
        {
            // The int is cast to the enum without a range check, so a value with no matching
            // member is passed to MakeProperties unchanged.
            AnnotPropertiesViewModel.MakeProperties((AnnotPropertiesViewModel.ANNOT_TYPE)annotType, annotProperties, 0);
        }

        public void SetTextEditProperties(string properties)
        {
            // Same as SetAnnotProperties with the type fixed to the text-edit type.
            AnnotPropertiesViewModel.MakeProperties(AnnotPropertiesViewModel.ANNOT_TYPE.GARROTIX_TYPE_TEXTEDIT, properties, 0);
        }
        public void SetPropertyMode(int mode)
        {
            AnnotPropertiesViewModel._annotProperties.Mode = mode;
        }

        private void cbNoFillColor_Checked(object sender, RoutedEventArgs e)
        {
            AnnotPropertiesViewModel._annotProperties.IsNoFillColor = true;
        }

        private void cbNoFillColor_Unchecked(object sender, RoutedEventArgs e)
        {
            AnnotPropertiesViewModel._annotProperties.IsNoFillColor = false;
            // Unchecking also resets the fill to White, so the colour in use before "no fill" was
            // checked is not restored. Checking only sets the flag and leaves FillColor alone.
            AnnotPropertiesViewModel._annotProperties.FillColor = System.Windows.Media.Colors.White;
        }

        private void colorEdit_ColorChanged(object sender, RoutedEventArgs e)
        {
            AnnotPropertiesViewModel._annotProperties.LineColor = colorEdit.Color;
        }

        private void fillColorEdit_ColorChanged(object sender, RoutedEventArgs e)
        {
            AnnotPropertiesViewModel._annotProperties.FillColor = fillColorEdit.Color;
        }

        private void textColorEdit_ColorChanged(object sender, RoutedEventArgs e)
        {
            AnnotPropertiesViewModel._annotProperties.TextColor = textColorEdit.Color;
        }

        private void tbeThickness_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            double tValue = 0.0;
            // The text is parsed with the current culture. A failed parse leaves tValue at 0, so
            // "abc" gives 0, and the clamp below turns "-2" into 0 as well. No upper bound is
            // applied.
            double.TryParse(tbeThickness.EditValue.ToString(), out tValue);

            if (tValue < 0) tValue = 0f;
            AnnotPropertiesViewModel._annotProperties.Thickness = tValue;
        }

        private void Opacity_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Only TrackBarEdit senders are handled; an event from any other sender changes
            // nothing.
            DevExpress.Xpf.Editors.TrackBarEdit tb = sender as DevExpress.Xpf.Editors.TrackBarEdit;

            if (tb != null)
            {
                double tValue = 0.0;
                string tStr = tb.EditValue.ToString();
                double.TryParse(tStr, out tValue);

                if (tValue < 0) tValue = 0f;
                // Opacity is stored as an int, so a value with a fraction, such as "50.5", is
                // rounded.
                int iValue = (int)Math.Round(tValue);

                // Math.Round rounds halves to the even neighbour by default, so 50.5 becomes 50
                // and 51.5 becomes 52.
                AnnotPropertiesViewModel._annotProperties.Opacity = iValue;
            }

        }
        private void cbFonts_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            string arg1 = "Property_Changed";
               // Here the name comes from the combo selection, while the Bold and Italic handlers
               // use FontName from the shared object. All three build the same suffix, always Bold
               // before Italic, e.g. "fontName:Arial-BoldItalic", "fontName:Arial-Italic" or plain
               // "fontName:Arial".
               string arg2 = "fontName:" + cbFonts.SelectedItem;
                if (AnnotPropertiesViewModel._annotProperties.IsBold || AnnotPropertiesViewModel._annotProperties.IsItalic) 
                {
                        arg2 += "-";
                        if (AnnotPropertiesViewModel._annotProperties.IsBold) arg2 += "Bold";
                        if (AnnotPropertiesViewModel._annotProperties.IsItalic) arg2 += "Italic";
                }
            AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(arg1) { Value = arg2 });
        }

        private void cbFontSize_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            string arg1 = "Property_Changed";
            // If nothing is selected, SelectedItem is null and concatenates as empty text,
            // producing "fontSize:".
            string arg2 = "fontSize:" + cbFontSize.SelectedItem;
            AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(arg1) { Value = arg2 });
        }

        private void btnBold_Click(object sender, RoutedEventArgs e)
        {
            // The flag is stored before the message is built, so the message reflects the new
            // state. For example, with Italic already on, clicking Bold sends
            // "fontName:Arial-BoldItalic".
            AnnotPropertiesViewModel._annotProperties.IsBold = btnBold.IsChecked.Value;
            string arg1 = "Property_Changed";
            string arg2 = "fontName:" + AnnotPropertiesViewModel._annotProperties.FontName;
                if (AnnotPropertiesViewModel._annotProperties.IsBold || AnnotPropertiesViewModel._annotProperties.IsItalic) 
                {
                        arg2 += "-";
                        if (AnnotPropertiesViewModel._annotProperties.IsBold) arg2 += "Bold";
                        if (AnnotPropertiesViewModel._annotProperties.IsItalic) arg2 += "Italic";
                }

            AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(arg1) { Value = arg2 });

        }

        private void btnItalic_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of btnBold_Click. The suffix order stays Bold then Italic whichever button
            // was clicked last.
            AnnotPropertiesViewModel._annotProperties.IsItalic = btnItalic.IsChecked.Value;
            string arg1 = "Property_Changed";
            string arg2 = "fontName:" + AnnotPropertiesViewModel._annotProperties.FontName;
                if (AnnotPropertiesViewModel._annotProperties.IsBold || AnnotPropertiesViewModel._annotProperties.IsItalic) 
                {
                        arg2 += "-";
                        if (AnnotPropertiesViewModel._annotProperties.IsBold) arg2 += "Bold";
                        if (AnnotPropertiesViewModel._annotProperties.IsItalic) arg2 += "Italic";
                }
            AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(arg1) { Value = arg2 });
        }

        private void btnUnderline_Click(object sender, RoutedEventArgs e)
        {
            string arg1 = "Property_Changed";
            // A bool concatenates as "True" or "False", so the message is "underline:True" or
            // "underline:False" with a capital letter.
            string arg2 = "underline:" + btnUnderline.IsChecked.Value;
            AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(arg1) { Value = arg2 });
        }

        private void btnStrikeout_Click(object sender, RoutedEventArgs e)
        {
            string arg1 = "Property_Changed";
            // Sends "strikeout:True" or "strikeout:False" in the same way as underline.
            string arg2 = "strikeout:" + btnStrikeout.IsChecked.Value;
            AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(arg1) { Value = arg2 });
        }

        private void AnnotAlignButton_Click(object sender, RoutedEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null)
            {
                string arg1 = "AnnotAlign_Changed";
                // The value is the button's XAML Name, so renaming an alignment button in XAML
                // changes the message receivers see.
                string arg2 = button.Name;
                AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(arg1) { Value = arg2 });
            }
        }
    }
}
