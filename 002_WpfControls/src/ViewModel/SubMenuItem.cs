/*
 * Describes one bindable submenu entry: its command id, caption, icon, visibility, enabled flag,
 * text brush and two SUBMENU_GROUP values, MenuType and SubGroup. Every setter except SubGroup's
 * raises a change notification under its property's name. As a result, SubGroup is read when it is
 * bound, and later changes to it are not pushed to the view.
 */
using System;
using System.Windows;
using System.Windows.Media;
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    public class SubMenuItem : ObservableObject
    {
        /// <summary>
        /// Values are explicit where they are set. TYPE_NULL is 0 and MAIN_TOOL is 1, and the tools
        /// after it count up to SEAL_TOOL at 9. PAGE_FITTING restarts at 20, so VIEW_MODE is 21 and
        /// STICKER ends at 30, leaving 10 to 19 unassigned.
        /// </summary>
        public enum SUBMENU_GROUP : int
        {
            TYPE_NULL = 0,
            MAIN_TOOL = 1,
            PEN_TOOL, MARKUP_ANNOT_TOOL,
            TEXT_EDIT_TOOL, STICKYNOTE_TOOL,
            INSERT_TOOL, SHAPE_ANNOT_TOOL,
            SCRAP_TOOL, SEAL_TOOL,
            PAGE_FITTING = 20, VIEW_MODE, ZOOM, ETC,
            PROPERTIES,
            MENU_REDACT, MENU_DRM, MENU_WATERMARK, MENU_HEADER_FOOTER, ANNOT_POPUP,
            STICKER
        }


        private SUBMENU_GROUP _menuType = SUBMENU_GROUP.MAIN_TOOL;
        private string _cmdId;
        private string _caption;
        /// <summary>
        /// Not initialized, so it starts as Visibility.Visible, the enum's zero value.
        /// </summary>
        private Visibility _itemVisibility;
        private Uri _iconUri;
        private bool _isEnable = true;
        private SUBMENU_GROUP _group = SUBMENU_GROUP.TYPE_NULL;
        /// <summary>
        /// Brushes.White is a shared frozen brush, so replace it through the setter rather than
        /// modifying it.
        /// </summary>
        private Brush _foregroundColor = Brushes.White;

        public SUBMENU_GROUP MenuType
        {
            get => _menuType;
            set
            {
                _menuType = value;
                OnPropertyChanged("MenuType");
            }
        }

        public string CmdId
        {
            get => _cmdId;
            set
            {
                _cmdId = value;
                OnPropertyChanged("CmdId");
            }
        }

        public string Caption
        {
            get => _caption;
            set
            {
                _caption = value;
                OnPropertyChanged("Caption");
            }
        }

        public Visibility ItemVisibility
        {
            get => _itemVisibility;
            set
            {
                _itemVisibility = value;
                OnPropertyChanged("ItemVisibility");
            }
        }

        public Uri IconUri
        {
            get => _iconUri;
            set
            {
                _iconUri = value;
                OnPropertyChanged("IconUri");
            }
        }

        public bool IsEnable
        {
            get => _isEnable;
            set
            {
                _isEnable = value;
                OnPropertyChanged("IsEnable");
            }
        }


        public SUBMENU_GROUP SubGroup
        {
            get => _group;
            set
            {
                _group = value;
            }
        }

        public Brush ForegroundColor
        {
            get => _foregroundColor;
            set
            {
                _foregroundColor = value;
                OnPropertyChanged("ForegroundColor");
            }
        }
    }
}
