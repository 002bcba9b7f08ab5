/*
 * Hosts a short strip of tool toggle buttons, held as FullscreenToolItem entries in an observable
 * collection that the icTools items control displays. The constructor and SetTool fill the strip
 * with a primary tool followed by the pen and highlight tools, and the primary tool is checked. A
 * button click makes its item the only checked one and reports the item's name through
 * WPFControlEvent. Size changes of the strip go out through the same event, so a host needs just
 * one handler.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WpfControls.ViewModel;

namespace WpfControls
{
    public partial class FullscreenTool : Grid
    {
        /// <summary>
        /// Single outlet for everything this control reports: the argument's command id names the
        /// action and Value carries its text.
        /// </summary>
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        // Add an Observable collection to house the Checked Tool Panels 
        public ObservableCollection<FullscreenToolItem> _ToolItems = new ObservableCollection<FullscreenToolItem>();

        public FullscreenTool()
        {
            this.InitializeComponent();
            // The items control keeps this exact collection instance, so SetTool clears and
            // refills it rather than assigning a new one.
            icTools.ItemsSource = _ToolItems;
            FullscreenToolItem item = new FullscreenToolItem { Name = "handtool", Style = (Style)this.Resources["itbHandTool"], IsChecked = true };
            _ToolItems.Add(item);
            item = new FullscreenToolItem { Name = "pentool", Style = (Style)this.Resources["itbPenTool"], VisibilityMore = System.Windows.Visibility.Hidden };
            _ToolItems.Add(item);
            item = new FullscreenToolItem { Name = "heightlighttool", Style = (Style)this.Resources["itbHighlightTool"], VisibilityMore = System.Windows.Visibility.Hidden };
            _ToolItems.Add(item);
        }

        /// <summary>
        /// Rebuilds the strip for a primary tool: 0 puts the hand tool first and any other value
        /// puts the text selection tool first. That first item comes back checked, and the pen and
        /// highlight entries follow as in the constructor.
        /// </summary>
        public void SetTool(int nTool)
        {
            _ToolItems.Clear();
            FullscreenToolItem item;
            if (nTool == 0) { item = new FullscreenToolItem { Name = "handtool", Style = (Style)this.Resources["itbHandTool"] }; }
            else { item = new FullscreenToolItem { Name = "TextSelTool", Style = (Style)this.Resources["itbTextSelTool"] }; }
            item.IsChecked = true;
            _ToolItems.Add(item);
            item = new FullscreenToolItem { Name = "pentool", Style = (Style)this.Resources["itbPenTool"], VisibilityMore = System.Windows.Visibility.Hidden };
            _ToolItems.Add(item);
            item = new FullscreenToolItem { Name = "heightlighttool", Style = (Style)this.Resources["itbHighlightTool"], VisibilityMore = System.Windows.Visibility.Hidden };
            _ToolItems.Add(item);
        }
        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            // With no subscribers the event is null, so it is raised only when a handler is
            // attached.
            if (this.WPFControlEvent != null)
            {
                this.WPFControlEvent(this, args);
            }
        }

        public void SetCheckValue(string btnname, bool bValue)
        {
            FullscreenToolItem toolitem;
            // The name match is exact and case-sensitive. With several matches only the first item
            // changes, and an unknown name does nothing.
            toolitem = _ToolItems.Where(x => x.Name == btnname).FirstOrDefault();
            if (toolitem != null)
            {
                toolitem.IsChecked = bValue;
            }
        }
        private void UncheckAllPanes()
        {
            foreach (FullscreenToolItem _ToolItem in _ToolItems)
                _ToolItem.IsChecked = false;        // Canceling all pane display
        }
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton _tb = (ToggleButton)sender;
            if (_tb != null)
            {
                // Forces the button checked, so clicking a tool that is already active cannot
                // toggle it off.
                _tb.IsChecked = true;
                FullscreenToolItem _ToolItem = _tb.DataContext as FullscreenToolItem;
                if (_ToolItem != null)
                {
                    // Clearing every item and then flipping the clicked one, which is now false,
                    // leaves exactly that item checked, so the strip acts like a radio group.
                    UncheckAllPanes();
                    _ToolItem.IsChecked = !_ToolItem.IsChecked;
                    WPFControlEventArgs args = new WPFControlEventArgs(_ToolItem.Name);
                    // Value is the button's IsChecked as text, which was forced to checked above.
                    args.Value = _tb.IsChecked.ToString();
                    FireWPFControlEvent(args);
                }
            }
        }
        private void icToolkit_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            string cmdid = "Child_SizeChanged";
            // Reports the strip's actual size as "width/height", for example "120/40". ToString
            // uses the current culture, so fractional sizes may be written with a comma.
            string strsize = icTools.ActualWidth.ToString() + "/" + icTools.ActualHeight.ToString();
            WPFControlEventArgs args = new WPFControlEventArgs(cmdid);
            args.Value = strsize;
            FireWPFControlEvent(args);
        }
    }
}
