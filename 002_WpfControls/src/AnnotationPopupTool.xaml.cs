/*
 * Builds a small popup toolbar of ToolkitItem entries shown by icAnnotPopup. The entries are
 * either three fixed text-markup buttons or property buttons chosen from an annotation type and a
 * '|' separated properties string. Property items carry an Order from 1 to 5. GetIndexItemOfInsert
 * keeps them sorted and replaces an item of equal Order. A click raises WPFControlEvent with the
 * item's Name as the command. Size changes report the panel size to the host as "width/height".
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// AnnotationPopupTool.xaml에 대한 상호작용 논리
    /// </summary>
    public partial class AnnotationPopupTool : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        /// <summary>
        /// Bound as the ItemsControl source, so every Clear, Insert and RemoveAt here updates the
        /// popup directly.
        /// </summary>
        public ObservableCollection<ToolkitItem> _popupItems = new ObservableCollection<ToolkitItem>();

        public AnnotationPopupTool()
        {
            InitializeComponent();

            this.icAnnotPopup.ItemsSource = _popupItems;
        }

        public void MakeTextPopupItems()
        {
            // These three items get no Order, unlike the property items.
            _popupItems.Clear();

            ToolkitItem item = new ToolkitItem();
            item.Name = "textToHighlight";
            item.Style = this.Resources["ibHighlightAnnot"] as Style;
            _popupItems.Add(item);

            item = new ToolkitItem();
            item.Name = "textToUnderline";
            item.Style = this.Resources["ibUnderlineAnnot"] as Style;
            _popupItems.Add(item);

            item = new ToolkitItem();
            item.Name = "textToStrikeout";
            item.Style = this.Resources["ibStrikeoutAnnot"] as Style;
            _popupItems.Add(item);
        }

        /// <summary>
        /// Returns the index that keeps the list sorted by Order, assuming it already is. It also
        /// removes an existing item with the same Order, so the caller's insert replaces it. For
        /// example, with orders [1,2,5], inserting 4 returns 2, and inserting 2 removes the item at
        /// index 1 and returns 1.
        /// </summary>
        private int GetIndexItemOfInsert(ToolkitItem item)
        {
            int idx = 0;

            int count = 0;
            while (count< _popupItems.Count)
            {
                var order = _popupItems[count].Order;
                if (order < item.Order)
                    idx = count + 1;
                else if (order == item.Order)
                {
                    _popupItems.RemoveAt(count);
                    return count;
                }
                if (order > item.Order)
                    return count;

                count++;
            }

            return idx;
        }
        private void AddPopupItem(AnnotPropertiesViewModel.ANNOT_TYPE annotType, string properties, int annotIdx=0)
        {
            // Index 0 starts a fresh popup. A non-zero index keeps the current items, and new
            // items replace those with the same Order.
            if (annotIdx == 0)
                _popupItems.Clear();

            ToolkitItem item = null;
            Brush borderColor = Brushes.Red;
            Brush bgColor = null;
            Brush fontColor = Brushes.Black;
            bool isDefaultTtype = false;
            // Each '|' separated entry is matched by prefix. For example,
            // "color:#FF0000|fillColor:no" gives a red border and leaves the fill null. A
            // "typewriter" entry suppresses the line item and the free-text fill item.
            if (properties.Length > 0)
            {
                var split = properties.Split('|');
                foreach (var param in split)
                {
                    if (param.IndexOf("color:") == 0)
                        borderColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(param.Substring(6)));
                    else if (param.IndexOf("fillColor:") == 0)
                    {
                        var fillColor = param.Substring(10);
                        if(fillColor != "no")
                            bgColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(fillColor));
                    }
                    else if (param.IndexOf("textColor:") == 0)
                        fontColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(param.Substring(10)));
                    else if (param.IndexOf("typewriter") == 0)
                        isDefaultTtype = true;
                }
            }

            if (!isDefaultTtype)
            {
                item = new ToolkitItem();
                item.Name = "lineProperties";
                item.Style = this.Resources["ibLineProperties"] as Style;
                item.BackgroundColor = borderColor;
                item.Order = 1;
                _popupItems.Insert(GetIndexItemOfInsert(item), item);
            }

            // A fill button appears only for these closed shapes and for free text that is not
            // typewriter style.
            if (annotType == AnnotPropertiesViewModel.ANNOT_TYPE.GARROTIX_ANNOT_TYPE_ELLIPSE
                || annotType == AnnotPropertiesViewModel.ANNOT_TYPE.GARROTIX_ANNOT_TYPE_POLYGON
                || annotType == AnnotPropertiesViewModel.ANNOT_TYPE.GARROTIX_ANNOT_TYPE_RECTANGLE
                || annotType == AnnotPropertiesViewModel.ANNOT_TYPE.GARROTIX_ANNOT_TYPE_REDACT
                || (annotType == AnnotPropertiesViewModel.ANNOT_TYPE.GARROTIX_ANNOT_TYPE_FREETEXT && !isDefaultTtype))
            {
                item = new ToolkitItem();
                item.Name = "fillProperties";
                item.Style = this.Resources["ibFillProperties"] as Style;
                item.BackgroundColor = bgColor;
                item.Order = 2;
                _popupItems.Insert(GetIndexItemOfInsert(item), item);
            }

            if (annotType == AnnotPropertiesViewModel.ANNOT_TYPE.GARROTIX_ANNOT_TYPE_FREETEXT)
            {
                
                item = new ToolkitItem();
                item.Name = "textProperties";
                item.Style = this.Resources["ibTextProperties"] as Style;
                item.BackgroundColor = fontColor;
                item.Order = 3;
                _popupItems.Insert(GetIndexItemOfInsert(item), item);
            }

            // The align item appears only for a non-zero index and the delete item only for index
            // 0, so the two never appear together.
            if (annotIdx > 0)
            {
                item = new ToolkitItem();
                item.Name = "alignAnnot";
                item.Style = this.Resources["ibAlignAnnot"] as Style;
                item.Order = 4;
                _popupItems.Insert(GetIndexItemOfInsert(item), item);
            }

            if (annotIdx == 0)
            {
                item = new ToolkitItem();
                item.Name = "deleteAnnot";
                item.Style = this.Resources["ibDeleteAnnot"] as Style;
                item.Order = 5;
                _popupItems.Insert(GetIndexItemOfInsert(item), item);
            }
        }
        public void AddAnnotProperties(int annotIdx, int annotType, string annotProperties)
        {
            // The view model is updated before the popup items, both from the same integer type
            // cast to ANNOT_TYPE.
            AnnotPropertiesViewModel.MakeProperties((AnnotPropertiesViewModel.ANNOT_TYPE)annotType, annotProperties, annotIdx);
            AddPopupItem((AnnotPropertiesViewModel.ANNOT_TYPE)annotType, annotProperties, annotIdx);
        }

        public void UpdatePropertiesItem(string clr)
        {
            foreach (var item in _popupItems)
            {
                if (item.Name == "btnPreferenceAnnot")
                {
                    // Only items named "btnPreferenceAnnot" are recoloured, using any colour
                    // string BrushConverter accepts.
                    item.BackgroundColor = (Brush)new BrushConverter().ConvertFrom(clr);
                }
            }
        }
        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            if (WPFControlEvent != null)
                this.WPFControlEvent(this, args);
        }

       private void Button_Click(object sender, RoutedEventArgs e)
        {

            var button = (Button)sender;

            if(button != null)
            {
                // Each button's DataContext is the ToolkitItem it was generated from, and that
                // item's Name becomes the command sent to the host.
                ToolkitItem item = button.DataContext as ToolkitItem;

                if(item != null)
                {
                    WPFControlEventArgs args = new WPFControlEventArgs(item.Name);
                    FireWPFControlEvent(args);
                }
            }
        }

        private void AnnotPopupTool_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            string cmd = "Child_SizeChanged";
            // Reports the items control's rendered size, for example "120/32", rather than the
            // grid's new size from the event args.
            string msg = icAnnotPopup.ActualWidth + "/" + icAnnotPopup.ActualHeight;

            WPFControlEventArgs args = new WPFControlEventArgs(cmd);
            args.Value = msg;
            FireWPFControlEvent(args);
        }
    }
}
