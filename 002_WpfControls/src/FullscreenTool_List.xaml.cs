/*
 * Shows a submenu list whose items come from a MenuListViewModel and turns user actions into
 * WPFControlEvent calls. SetGroup maps a tool number to a group setup on the view model. Releasing
 * the mouse raises the selected item's command id, and size changes raise a "width/height" report.
 * Moving the mouse over the list or leaving it swaps the icons of certain items between a hover
 * image and a normal image, so the row under the pointer is highlighted.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WpfControls.Helpers;
using WpfControls.ViewModel;

namespace WpfControls
{
    public partial class FullscreenTool_List : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        public MenuListViewModel _menuListViewModel = new MenuListViewModel();
        public FullscreenTool_List()
        {
            this.InitializeComponent();
            // The view model is given an empty group before lbMenu is bound to its MenuItems
            // collection, so the list starts from that setup.
            _menuListViewModel.SetGroup(SubMenuItem.SUBMENU_GROUP.TYPE_NULL, 0,"", CurrentTool.TOOL_TYPE.NULL);
            lbMenu.ItemsSource = _menuListViewModel.MenuItems;
        }
        /// <summary>
        /// Public and virtual, so hosts or subclasses can raise the same event; it is raised only
        /// when a handler is attached.
        /// </summary>
        public virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            if (this.WPFControlEvent != null)
            {
                this.WPFControlEvent(this, args);
            }
        }

        private void lbMenu_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            string cmdid = "Child_SizeChanged";
            string strsize = "";
            // Only a sender whose exact type is ListBox supplies a size. Any other sender still
            // raises the event, with an empty value.
            if (sender.GetType() == typeof(ListBox))
            {
                ListBox lb = (ListBox)sender;
                if(lb != null)
                {
                    strsize = lb.ActualWidth.ToString() + "/" + lb.ActualHeight.ToString();
                }
            }
            WPFControlEventArgs args = new WPFControlEventArgs(cmdid);
            args.Value = strsize;
            FireWPFControlEvent(args);
        }

        /// <summary>
        /// Always selects the main tool group: 0 maps to the hand tool, 1 to text selection and any
        /// other number to no tool. FullscreenTool.SetTool treats every nonzero number as text
        /// selection, so the two agree only on 0 and 1.
        /// </summary>
        public void SetGroup(int nCurTool)
        {
            if (nCurTool == 0) _menuListViewModel.SetGroup(SubMenuItem.SUBMENU_GROUP.MAIN_TOOL, 0, "", CurrentTool.TOOL_TYPE.HAND);
            else if (nCurTool == 1) _menuListViewModel.SetGroup(SubMenuItem.SUBMENU_GROUP.MAIN_TOOL, 0, "", CurrentTool.TOOL_TYPE.TEXTSELECT);
            else _menuListViewModel.SetGroup(SubMenuItem.SUBMENU_GROUP.MAIN_TOOL, 0, "", CurrentTool.TOOL_TYPE.NULL);
        }

        private void lbMenu_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Acts on the item that is selected at release time. With nothing selected no event is
            // raised; otherwise the item's command id is sent with an empty value.
            SubMenuItem sub = (SubMenuItem)lbMenu.SelectedItem;
            if(sub == null) return;
            string cmdid = sub.CmdId;
            string value = "";
            WPFControlEventArgs args = new WPFControlEventArgs(cmdid);
            args.Value = value;
            FireWPFControlEvent(args);
        }

        private void lbMenu_MouseMove(object sender, MouseEventArgs e)
        {
            int nCount = lbMenu.Items.Count;
            // Hit-tests the pointer position and walks up the visual tree until it finds a
            // ListBoxItem, then maps that item's data back to an index in Items.
            HitTestResult result = VisualTreeHelper.HitTest(lbMenu, e.GetPosition(lbMenu) ) ;
            if (result == null) return;
            DependencyObject dep = (DependencyObject)result.VisualHit;
            while (dep != null && !(dep is ListBoxItem))
            {
                dep = VisualTreeHelper.GetParent(dep);
            }

            if (dep != null)
            {
                int n = lbMenu.Items.IndexOf(((ListBoxItem)dep).DataContext);
                if(n > -1)
                {
                    // Once set, the flag is never reset inside the loop, so every item from the
                    // first qualifying one onward has its icon updated. It is set by a MENU_DRM
                    // item at index 0, or by any MENU_REDACT, MENU_WATERMARK or MENU_HEADER_FOOTER
                    // item, because && binds tighter than ||. Example: with items REDACT, A, B and
                    // the pointer on index 1, indexes 0 and 2 get the normal icon and index 1 gets
                    // the hover icon if it is enabled.
                    bool bRedaction = false;
                    for (int k = 0; k < nCount; k++)
                    {
                        SubMenuItem _item = (SubMenuItem)lbMenu.Items[k];
                        if(k == 0 && _item.SubGroup == SubMenuItem.SUBMENU_GROUP.MENU_DRM || 
                           (_item.SubGroup == SubMenuItem.SUBMENU_GROUP.MENU_REDACT || _item.SubGroup == SubMenuItem.SUBMENU_GROUP.MENU_WATERMARK )
                           || (_item.SubGroup == SubMenuItem.SUBMENU_GROUP.MENU_HEADER_FOOTER)) bRedaction = true;
                        if (_item != null && bRedaction)
                        {
                            if (k == n)
                            {
                                // A hovered item that is disabled keeps whatever icon it already
                                // had.
                                if (_item.IsEnable) _item.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_ov.png", UriKind.Relative);
                            }
                            else _item.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        }
                    }
                }
            }
        }

        private void lbMenu_MouseLeave(object sender, MouseEventArgs e)
        {
            // Resets icons to the normal image, using the same flag rule as lbMenu_MouseMove so
            // that the same items are affected.
            int nCount = lbMenu.Items.Count;
            bool bRedaction = false;
            for (int k = 0; k < nCount; k++)
            {
                SubMenuItem _item = (SubMenuItem)lbMenu.Items[k];
                if (k == 0 && _item.SubGroup == SubMenuItem.SUBMENU_GROUP.MENU_DRM ||
                   (_item.SubGroup == SubMenuItem.SUBMENU_GROUP.MENU_REDACT || _item.SubGroup == SubMenuItem.SUBMENU_GROUP.MENU_WATERMARK)
                   || (_item.SubGroup == SubMenuItem.SUBMENU_GROUP.MENU_HEADER_FOOTER)) bRedaction = true;
                if (_item != null && bRedaction)
                {
                    _item.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                }
            }
        }
    }
}
