/*
 * Builds and maintains an annotation toolbar as a WPF grid whose items control shows a shared
 * static list of ToolkitItem entries. The constructor and UpdatePermissions both go through
 * RemakeToolkit, which clears that list and refills it according to the annotate and change
 * permission values. UpdateCurrentTool then marks the active tool. Each submenu group has one slot
 * that is renamed and restyled for the chosen sub-tool, and property buttons are inserted right
 * after it. Button clicks and size changes go back out through WPFControlEvent as a name plus a
 * string value, while login events only enable or disable the items.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using WpfControls.Helpers;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// toolkit.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Toolkit : Grid
    {
        /// <summary>
        /// Raised with the clicked item's Name and "True"/"False" for its checked state, or with
        /// "Child_SizeChanged" and a "width/height" string whenever the items control is resized or
        /// laid out.
        /// </summary>
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;//이벤트 선언

        /// <summary>
        /// The XAML must be initialized before icToolkit is touched, and the login handler is
        /// attached before the first build so that later login events reach the items.
        /// </summary>
        public Toolkit()
        {
            InitializeComponent();

            // Each constructed Toolkit adds its own handler to LoginInfo.PelnoVanLoginEvent, and
            // every handler walks the same shared item list.
            LoginInfo.PelnoVanLoginEvent += LoginInfoUpdated;

            // The items control is bound to the shared static collection, so every add, insert and
            // remove below shows up in the toolbar at once, and every Toolkit instance shares the
            // same list, which each new instance rebuilds rather than appends to.
            icToolkit.ItemsSource = ToolkitViewModel._toolkitItems;
            // Starts with both permissions granted, which builds the fullest tool set until
            // UpdatePermissions supplies real values.
            RemakeToolkit(1,1);
        }

        /// <summary>
        /// Copying the delegate to a local first means a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            EventHandler<WPFControlEventArgs> handler = WPFControlEvent;
            handler?.Invoke(this, args);
        }

        //로그인 이벤트
        void LoginInfoUpdated(object sender, WPFControlEventArgs e)
        {
            // Only the exact string "subscribe" enables the tools. Any other value, including
            // null, disables every item currently in the list. Items created later by
            // RemakeToolkit are not touched here.
            bool ok = e.Value == "subscribe";
            foreach(ToolkitItem item in ToolkitViewModel._toolkitItems)
            {
                item.IsEnabled = ok; //구독자는 enabled
            }
        }

        //Toolkit재생성
        public void RemakeToolkit(int okToAnnot, int okToChange)
        {
            // Clearing first keeps a rebuild from duplicating entries. It also drops any checked
            // state and any inserted property buttons, so the caller must reapply the current tool
            // after a rebuild if it should stay highlighted.
            ToolkitViewModel._toolkitItems.Clear();
            MakeToolkitItem(okToAnnot, okToChange);
        }

        //툴킷 생성
        private void MakeToolkitItem(int okToAnnot, int okToChange)
        {
            // HandTool is added whatever the permissions are. It is the only MAIN_TOOL item, and
            // UpdateCurrentTool later swaps it between hand and text-select. If neither branch
            // below matches, for example (0,0) or a negative value such as (1,-1), the toolbar
            // holds this single item.
            ToolkitItem item = new ToolkitItem();//핸드 툴은 번들
            item.Name = "HandTool";
            item.Group = SubMenuItem.SUBMENU_GROUP.MAIN_TOOL;
            item.Style = (this.Resources["itbHandTool"] as Style);
            ToolkitViewModel._toolkitItems.Add(item);

            // With both permissions above zero the list ends up with 11 items, Hand followed by
            // Pen, Eraser, Highlight, Freetext, StickyNote, FileAttachment, Line, Snapshot, Seal
            // and Sticker.
            if (okToAnnot > 0 && okToChange > 0)//주석 권한 있으면 1,
            {
                item = new ToolkitItem();
                item.Name = "PenTool";

                item.Group = SubMenuItem.SUBMENU_GROUP.PEN_TOOL;
                item.Style = (this.Resources["itbPenTool"] as Style);
                // VisibilityMore is collapsed on this item, while Highlight, Freetext,
                // FileAttachment, Line and Snapshot keep their default.
                item.VisibilityMore = System.Windows.Visibility.Collapsed; //보류
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                // EraserTool gets no Group, so UpdateCurrentTool looks it up by Name instead of by
                // group.
                item.Name = "EraserTool";//번들
                item.Style = (this.Resources["itbEraserTool"] as Style);
                item.VisibilityMore = System.Windows.Visibility.Collapsed; //보류
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "HighlightTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.MARKUP_ANNOT_TOOL;
                item.Style = (this.Resources["itbHighlightTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "FreetextTypewriteTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.TEXT_EDIT_TOOL;
                item.Style = (this.Resources["itbFreetextTypewriteTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "StickyNoteTool";
                item.Group = SubMenuItem.SUBMENU_GROUP.STICKYNOTE_TOOL;
                item.Style = (this.Resources["itbStickyNoteTool"] as Style);
                item.VisibilityMore = System.Windows.Visibility.Collapsed; //보류
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "FileAttachmentTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.INSERT_TOOL;
                item.Style = (this.Resources["itbAttachmentTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "LineTool";
                item.Group = SubMenuItem.SUBMENU_GROUP.SHAPE_ANNOT_TOOL;
                item.Style = (this.Resources["itbLineTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "SnapshotTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.SCRAP_TOOL;
                item.Style = (this.Resources["itbSnapshotTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                // Seal and Sticker come last. ToggleButton_Click unchecks them right after a
                // click, so they act as one-shot buttons rather than modes.
                item = new ToolkitItem(); //보류
                item.Name = "Seal";
                item.Group = SubMenuItem.SUBMENU_GROUP.SEAL_TOOL;
                item.Style = (this.Resources["itbSeal"] as Style);
                item.VisibilityMore = System.Windows.Visibility.Collapsed;
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem(); //보류
                item.Name = "Sticker";
                item.Group = SubMenuItem.SUBMENU_GROUP.TYPE_NULL;
                item.Style = (this.Resources["itbSticker"] as Style);
                item.VisibilityMore = System.Windows.Visibility.Collapsed;
                ToolkitViewModel._toolkitItems.Add(item);
            }
            else if (okToAnnot > 0 && okToChange == 0)//주석권한만 있으면
            {
                // This branch needs okToChange to be exactly 0. It yields 9 items, the same as the
                // full set but without Snapshot and Seal.
                item = new ToolkitItem();
                item.Name = "PenTool";

                item.Group = SubMenuItem.SUBMENU_GROUP.PEN_TOOL;
                item.Style = (this.Resources["itbPenTool"] as Style);
                item.VisibilityMore = System.Windows.Visibility.Collapsed; //보류
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "EraserTool";//번들
                item.Style = (this.Resources["itbEraserTool"] as Style);
                item.VisibilityMore = System.Windows.Visibility.Collapsed; //보류
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "HighlightTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.MARKUP_ANNOT_TOOL;
                item.Style = (this.Resources["itbHighlightTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "FreetextTypewriteTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.TEXT_EDIT_TOOL;
                item.Style = (this.Resources["itbFreetextTypewriteTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "StickyNoteTool";
                item.Group = SubMenuItem.SUBMENU_GROUP.STICKYNOTE_TOOL;
                item.Style = (this.Resources["itbStickyNoteTool"] as Style);
                item.VisibilityMore = System.Windows.Visibility.Collapsed; //보류
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "FileAttachmentTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.INSERT_TOOL;
                item.Style = (this.Resources["itbAttachmentTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "LineTool";
                item.Group = SubMenuItem.SUBMENU_GROUP.SHAPE_ANNOT_TOOL;
                item.Style = (this.Resources["itbLineTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                // Unlike the full-permission branch, this Sticker entry leaves VisibilityMore at
                // its default.
                item = new ToolkitItem(); //보류
                item.Name = "Sticker";
                item.Group = SubMenuItem.SUBMENU_GROUP.TYPE_NULL;
                item.Style = (this.Resources["itbSticker"] as Style);

                ToolkitViewModel._toolkitItems.Add(item);
            }
            else if(okToAnnot == 0 && okToChange > 0)//문서 변경 권한만 있을때
            {
                // When only the change permission is set, the toolbar holds 5 items: Hand,
                // TextEdit, TextLink, Snapshot and Seal. TextEditTool fills the TEXT_EDIT_TOOL
                // slot, so UpdateCurrentTool can still find a text-edit group here.
                item = new ToolkitItem();
                item.Name = "TextEditTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.TEXT_EDIT_TOOL;
                item.Style = (this.Resources["itbTextEditTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "TextLinkTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.INSERT_TOOL;
                item.Style = (this.Resources["itbTextLinkTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem();
                item.Name = "SnapshotTool";//번들
                item.Group = SubMenuItem.SUBMENU_GROUP.SCRAP_TOOL;
                item.Style = (this.Resources["itbSnapshotTool"] as Style);
                ToolkitViewModel._toolkitItems.Add(item);

                item = new ToolkitItem(); //보류
                item.Name = "Seal";
                item.Group = SubMenuItem.SUBMENU_GROUP.SEAL_TOOL;
                item.Style = (this.Resources["itbSeal"] as Style);
                item.VisibilityMore = System.Windows.Visibility.Collapsed;
                ToolkitViewModel._toolkitItems.Add(item);
            }
        }

        /// <summary>
        /// Stores the four values in Permissions and rebuilds the toolbar from the stored values
        /// through the getters, not from the raw arguments.
        /// </summary>
        public void UpdatePermissions(int okToAnnot, int okToChange, int okToPrint, int isEncrypted)
        {
            Permissions.SetOkToAnnot(okToAnnot);
            Permissions.SetOkToChange(okToChange);
            Permissions.SetOkToPrint(okToPrint);
            // Any nonzero isEncrypted, negative included, counts as encrypted.
            Permissions.SetIsEncrypted(isEncrypted == 0 ? false : true);

            RemakeToolkit(Permissions.GetOkToAnnot(), Permissions.GetOkToChange());
        }

        /// <summary>
        /// The integer is cast straight to LOGIN_TYPE without a range check, so an undefined value
        /// is stored as it is.
        /// </summary>
        public void SetLoginState(int nLoginState)
        {
            LoginInfo.LoginType = (LoginInfo.LOGIN_TYPE)nLoginState;
        }

        public void UpdateCurrentTool(int tool)
        {
            // The raw integer is cast to TOOL_TYPE and recorded in CurrentTool before the toolbar
            // is updated, so CurrentTool changes even when no matching slot exists.
            CurrentTool.TOOL_TYPE type = (CurrentTool.TOOL_TYPE)tool;
            CurrentTool.SetTool(type);

            ToolkitItem curItem = null;

            //현재 도구 외에는  IsChecked = false
            foreach (ToolkitItem itbItem in ToolkitViewModel._toolkitItems)
                itbItem.IsChecked = false; //false를 해야 Checked가 true가 설정됨. true로 Checked설정되어 있음에도 true를 넣으면 변경되지 않음.

            // Earlier property buttons are removed before any IndexOf below, so the new ones land
            // directly after the current tool. InsertPropertiesItem adds at most one of each name,
            // so removing the first match of each clears them all.
            curItem = ToolkitViewModel._toolkitItems.Where(x => x.Name == "Properties").FirstOrDefault();
            if (curItem != null)
                ToolkitViewModel._toolkitItems.Remove(curItem);

            curItem = ToolkitViewModel._toolkitItems.Where(x => x.Name == "FillProperties").FirstOrDefault();
            if (curItem != null)
                ToolkitViewModel._toolkitItems.Remove(curItem);

            curItem = ToolkitViewModel._toolkitItems.Where(x => x.Name == "TextProperties").FirstOrDefault();
            if (curItem != null)
                ToolkitViewModel._toolkitItems.Remove(curItem);

            // Each case finds the one slot for its group and renames and restyles it for the exact
            // sub-tool. For example, STRIKEOUT turns the MARKUP_ANNOT_TOOL slot, first built as
            // HighlightTool, into StrikeoutTool, and a later HIGHLIGHT turns it back. If the group
            // is absent under the current permissions, nothing is checked.
            switch (type)
            {
                case CurrentTool.TOOL_TYPE.HAND:      //Hand
                case CurrentTool.TOOL_TYPE.TEXTSELECT:  //Select Text
                    // HAND and TEXTSELECT share the MAIN_TOOL slot created first by
                    // MakeToolkitItem. Neither gets property buttons.
                    curItem = ToolkitViewModel._toolkitItems.Where(x => x.Group == SubMenuItem.SUBMENU_GROUP.MAIN_TOOL).FirstOrDefault();
                    if (curItem != null)
                    {
                        if (type == CurrentTool.TOOL_TYPE.HAND)
                        {
                            curItem.Name = "HandTool";
                            curItem.Style = (this.Resources["itbHandTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.TEXTSELECT)
                        {
                            curItem.Name = "TextSelTool";
                            curItem.Style = (this.Resources["itbTextSelTool"] as Style);
                        }
                        curItem.IsChecked = true;
                    }
                    break;

                case CurrentTool.TOOL_TYPE.PEN: //Pen
                    // A pen selection gets only the generic Properties button after the pen slot.
                    curItem = ToolkitViewModel._toolkitItems.Where(x => x.Group == SubMenuItem.SUBMENU_GROUP.PEN_TOOL).FirstOrDefault();
                    if (curItem != null)
                    {
                        if (type == CurrentTool.TOOL_TYPE.PEN)
                        {
                            curItem.IsChecked = true;
                            InsertPropertiesItem(ToolkitViewModel._toolkitItems.IndexOf(curItem), type);
                        }
                    }
                    break;

                case CurrentTool.TOOL_TYPE.ERASER: //Eraser
                    // Looked up by Name because the eraser has no Group. No property buttons
                    // follow it.
                    curItem = ToolkitViewModel._toolkitItems.Where(x => x.Name == "EraserTool").FirstOrDefault();
                    if (curItem != null)
                    {
                        if (type == CurrentTool.TOOL_TYPE.ERASER)
                            curItem.IsChecked = true;
                    }
                    break;

                case CurrentTool.TOOL_TYPE.HIGHLIGHT:       //Highlight
                case CurrentTool.TOOL_TYPE.HIGHLIGHT_RECT:   //Highlight_rect
                case CurrentTool.TOOL_TYPE.STRIKEOUT:       //Strikeout
                case CurrentTool.TOOL_TYPE.UNDERLINE:       //underline
                    // Every markup type gets a Properties button. Its index is taken after the
                    // rename, but the rename does not move the item.
                    curItem = ToolkitViewModel._toolkitItems.Where(x => x.Group == SubMenuItem.SUBMENU_GROUP.MARKUP_ANNOT_TOOL).FirstOrDefault();
                    if (curItem != null)
                    {
                        if (type == CurrentTool.TOOL_TYPE.HIGHLIGHT)
                        {
                            curItem.Name = "HighlightTool";
                            curItem.Style = (this.Resources["itbHighlightTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.HIGHLIGHT_RECT)
                        {
                            curItem.Name = "HighlightRectTool";
                            curItem.Style = (this.Resources["itbHighlightRectTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.STRIKEOUT)
                        {
                            curItem.Name = "StrikeoutTool";
                            curItem.Style = (this.Resources["itbStrikeoutTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.UNDERLINE)
                        {
                            curItem.Name = "UnderlineTool";
                            curItem.Style = (this.Resources["itbUnderlineTool"] as Style);
                        }
                        curItem.IsChecked = true;
                        InsertPropertiesItem(ToolkitViewModel._toolkitItems.IndexOf(curItem), type);
                    }
                    break;

                case CurrentTool.TOOL_TYPE.FREETEXT_TYPEWRITER://freetext typewriter
                case CurrentTool.TOOL_TYPE.FREETEXT:            //freetext
                case CurrentTool.TOOL_TYPE.TEXTEDIT_BOX:        //textbox
                    // FREETEXT_TYPEWRITER and FREETEXT get property buttons, while TEXTEDIT_BOX
                    // only restyles and checks the slot. With change-only permissions this slot is
                    // the TextEditTool item.
                    curItem = ToolkitViewModel._toolkitItems.Where(x => x.Group == SubMenuItem.SUBMENU_GROUP.TEXT_EDIT_TOOL).FirstOrDefault();
                    if (curItem != null)
                    {
                        if (type == CurrentTool.TOOL_TYPE.FREETEXT_TYPEWRITER)
                        {
                            curItem.Name = "FreetextTypewriteTool";
                            curItem.Style = (this.Resources["itbFreetextTypewriteTool"] as Style);
                            InsertPropertiesItem(ToolkitViewModel._toolkitItems.IndexOf(curItem), type);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.FREETEXT)
                        {
                            curItem.Name = "FreetextTool";
                            curItem.Style = (this.Resources["itbTypewriteTool"] as Style);
                            InsertPropertiesItem(ToolkitViewModel._toolkitItems.IndexOf(curItem), type);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.TEXTEDIT_BOX)
                        {
                            curItem.Name = "TextEditTool";
                            curItem.Style = (this.Resources["itbTextEditTool"] as Style);
                        }
                        curItem.IsChecked = true;
                    }
                    break;

                case CurrentTool.TOOL_TYPE.STICKYNOTE: //sticky note
                    curItem = ToolkitViewModel._toolkitItems.Where(x => x.Group == SubMenuItem.SUBMENU_GROUP.STICKYNOTE_TOOL).FirstOrDefault();
                    if (curItem != null)
                    {
                        if (type == CurrentTool.TOOL_TYPE.STICKYNOTE)
                        {
                            curItem.IsChecked = true;
                            InsertPropertiesItem(ToolkitViewModel._toolkitItems.IndexOf(curItem), type);
                        }
                    }
                    break;

                case CurrentTool.TOOL_TYPE.IMAGESTAMP:             //image stamp
                case CurrentTool.TOOL_TYPE.FILEATTACHMENT:         //file attachment
                case CurrentTool.TOOL_TYPE.VIDEO:                  //video
                case CurrentTool.TOOL_TYPE.SOUND:                  //sound
                case CurrentTool.TOOL_TYPE.ADD_TEXT_LINK:          //text link
                case CurrentTool.TOOL_TYPE.ADD_RECT_LINK:          //rect link
                case CurrentTool.TOOL_TYPE.ADD_SEL_LINK:           //text-select link
                    // In the INSERT_TOOL slot, only FILEATTACHMENT and IMAGESTAMP get a Properties
                    // button. Link, video and sound types only change the slot's name and style.
                    curItem = ToolkitViewModel._toolkitItems.Where(x => x.Group == SubMenuItem.SUBMENU_GROUP.INSERT_TOOL).FirstOrDefault();
                    if (curItem != null)
                    {
                        if (type == CurrentTool.TOOL_TYPE.FILEATTACHMENT)
                        {
                            curItem.Name = "FileAttachmentTool";
                            curItem.Style = (this.Resources["itbAttachmentTool"] as Style);
                            InsertPropertiesItem(ToolkitViewModel._toolkitItems.IndexOf(curItem), type);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.ADD_TEXT_LINK)
                        {
                            curItem.Name = "TextLinkTool";
                            curItem.Style = (this.Resources["itbTextLinkTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.ADD_RECT_LINK)
                        {
                            curItem.Name = "RectLinkTool";
                            curItem.Style = (this.Resources["itbRectLinkTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.ADD_SEL_LINK)
                        {
                            curItem.Name = "SelLinkTool";
                            curItem.Style = (this.Resources["itbSelectLinkTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.IMAGESTAMP)
                        {
                            curItem.Name = "ImageStampTool";
                            curItem.Style = (this.Resources["itbImageStampTool"] as Style);
                            InsertPropertiesItem(ToolkitViewModel._toolkitItems.IndexOf(curItem), type);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.VIDEO)
                        {
                            curItem.Name = "VideoTool";
                            curItem.Style = (this.Resources["itbVideoTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.SOUND)
                        {
                            curItem.Name = "SoundTool";
                            curItem.Style = (this.Resources["itbSoundTool"] as Style);
                        }
                        curItem.IsChecked = true;
                    }
                    break;

                case CurrentTool.TOOL_TYPE.LINE: //line
                case CurrentTool.TOOL_TYPE.ARROW: //arrow
                case CurrentTool.TOOL_TYPE.ELLIPSE: //ellipse
                case CurrentTool.TOOL_TYPE.RECTANGLE: //rectangle
                case CurrentTool.TOOL_TYPE.POLYGON:
                    // Every shape type gets Properties, and ELLIPSE, RECTANGLE and POLYGON also
                    // get FillProperties (see InsertPropertiesItem).
                    curItem = ToolkitViewModel._toolkitItems.Where(x => x.Group == SubMenuItem.SUBMENU_GROUP.SHAPE_ANNOT_TOOL).FirstOrDefault();
                    if (curItem != null)
                    {
                        if (type == CurrentTool.TOOL_TYPE.LINE)
                        {
                            curItem.Name = "LineTool";
                            curItem.Style = (this.Resources["itbLineTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.ARROW)
                        {
                            curItem.Name = "ArrowTool";
                            curItem.Style = (this.Resources["itbArrowTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.ELLIPSE)
                        {
                            curItem.Name = "EllipseTool";
                            curItem.Style = (this.Resources["itbEllipseTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.RECTANGLE)
                        {
                            curItem.Name = "RectangleTool";
                            curItem.Style = (this.Resources["itbRectangleTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.POLYGON)
                        {
                            curItem.Name = "PolygonTool";
                            curItem.Style = (this.Resources["itbPolygonTool"] as Style);
                        }
                        curItem.IsChecked = true;
                        InsertPropertiesItem(ToolkitViewModel._toolkitItems.IndexOf(curItem), type);
                    }
                    break;

                case CurrentTool.TOOL_TYPE.ADD_CROPDATA:              //cropData
                case CurrentTool.TOOL_TYPE.IMAGECAPTURE:              //imagecapture
                case CurrentTool.TOOL_TYPE.CROP:              //crop
                    // Only ADD_CROPDATA, IMAGECAPTURE and CROP reach this block. None of them gets
                    // property buttons.
                    curItem = ToolkitViewModel._toolkitItems.Where(x => x.Group == SubMenuItem.SUBMENU_GROUP.SCRAP_TOOL).FirstOrDefault();
                    if (curItem != null)
                    {
                        if (type == CurrentTool.TOOL_TYPE.ADD_TEXTSEL_CROPDATA)
                        {
                            curItem.Name = "TextScrapTool";
                            curItem.Style = (this.Resources["itbTextScrapTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.ADD_CROPDATA)
                        {
                            curItem.Name = "RectScrapTool";
                            curItem.Style = (this.Resources["itbRectScrapTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.ADD_INK_CROPDATA)
                        {
                            curItem.Name = "InkScrapTool";
                            curItem.Style = (this.Resources["itbInkScrapTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.IMAGECAPTURE)
                        {
                            curItem.Name = "SnapshotTool";
                            curItem.Style = (this.Resources["itbSnapshotTool"] as Style);
                        }
                        else if (type == CurrentTool.TOOL_TYPE.CROP)
                        {
                            curItem.Name = "CropTool";
                            curItem.Style = (this.Resources["itbCropTool"] as Style);
                        }
                        curItem.IsChecked = true;
                    }

                    break;

                // Other tool types leave every item unchecked and all property buttons removed.
                default:
                    break;
            }
        }

        /// <summary>
        /// Inserts property buttons immediately after the item at index. Each Insert first advances
        /// index through the assignment in its argument, so the buttons sit consecutively in the
        /// order Properties, FillProperties, TextProperties. For example, a RECTANGLE slot at index
        /// 7 gives Properties at 8 and FillProperties at 9. A FREETEXT slot at 7 gives Properties
        /// at 8, FillProperties at 9 and TextProperties at 10. A FREETEXT_TYPEWRITER slot at 7
        /// gives only TextProperties at 8.
        /// </summary>
        private void InsertPropertiesItem(int index, CurrentTool.TOOL_TYPE type)
        {
            ToolkitItem ITBProp = null;

            // FREETEXT_TYPEWRITER is the only type that skips the generic Properties button. It
            // gets TextProperties alone.
            if (type != CurrentTool.TOOL_TYPE.FREETEXT_TYPEWRITER)
            {
                ITBProp = new ToolkitItem();
                ITBProp.Name = "Properties";
                ITBProp.Group = SubMenuItem.SUBMENU_GROUP.PROPERTIES;
                ITBProp.Style = (this.Resources["itbProperties"] as Style);
                ITBProp.VisibilityMore = System.Windows.Visibility.Collapsed; //보류
                ITBProp.Margin = 2;
                // Margin 2 and collapsed VisibilityMore are set the same way on all three property
                // buttons.
                ToolkitViewModel._toolkitItems.Insert(index= index+1, ITBProp);
            }

            // Fill options are added for the closed shapes and for FREETEXT, not for LINE, ARROW
            // or FREETEXT_TYPEWRITER.
            if (type == CurrentTool.TOOL_TYPE.ELLIPSE
                || type == CurrentTool.TOOL_TYPE.RECTANGLE
                || type == CurrentTool.TOOL_TYPE.POLYGON
                || type == CurrentTool.TOOL_TYPE.FREETEXT
                )
            {
                ITBProp = new ToolkitItem();
                ITBProp.Name = "FillProperties";
                ITBProp.Group = SubMenuItem.SUBMENU_GROUP.PROPERTIES;
                ITBProp.Style = (this.Resources["itbFillProperties"] as Style);
                ITBProp.VisibilityMore = System.Windows.Visibility.Collapsed; //보류
                ITBProp.Margin = 2;
                ToolkitViewModel._toolkitItems.Insert(index= index+1, ITBProp);
            }

            // Text options follow FillProperties for FREETEXT and Properties-free for
            // FREETEXT_TYPEWRITER.
            if (type == CurrentTool.TOOL_TYPE.FREETEXT_TYPEWRITER
                || type == CurrentTool.TOOL_TYPE.FREETEXT
                )
            {
                ITBProp = new ToolkitItem();
                ITBProp.Name = "TextProperties";
                ITBProp.Group = SubMenuItem.SUBMENU_GROUP.PROPERTIES;
                ITBProp.Style = (this.Resources["itbTextProperties"] as Style);
                ITBProp.VisibilityMore = System.Windows.Visibility.Collapsed; //보류
                ITBProp.Margin = 2;
                ToolkitViewModel._toolkitItems.Insert(index= index + 1, ITBProp);
            }
        }


        //itemsControl에 버튼에 클릭 이벤트핸들러가 붙음. 버튼을 클릭하면 항상 호출됨.
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // The direct cast throws if the sender is not a ToggleButton, so the null check only
            // guards a null sender.
            ToggleButton tool = (ToggleButton)sender;
            if (tool != null)
            {
                // A ToggleButton has already flipped its state when Click is raised, so forcing
                // true keeps an already active tool from being unchecked by a second click.
                tool.IsChecked = true;

                ToolkitItem item = tool.DataContext as ToolkitItem;
                if (item != null)
                {
                    // The tool is set by the item's Name string. This is the name
                    // UpdateCurrentTool gave the slot, such as "StrikeoutTool", not the group's
                    // first name.
                    CurrentTool.SetTool(item.Name);

                    // The three property buttons, Sticker and Seal are unchecked again right away.
                    // Their reported value is therefore "False", while mode tools report "True".
                    if (item!=null && item.Name == "Properties")//다른 Properties 도구에 대해서도
                        tool.IsChecked = false;//보류
                    if (item!=null && item.Name == "FillProperties")
                        tool.IsChecked = false;//보류

                    if (item!=null && item.Name == "TextProperties")
                        tool.IsChecked = false;//보류

                    if (item!=null && item.Name == "Sticker")
                        tool.IsChecked = false;
                    if (item!=null && item.Name == "Seal")
                        tool.IsChecked = false;

                    // The event is raised after CurrentTool is updated and after the checked state
                    // is settled. Listeners receive the item name as the key and the final state
                    // as the value.
                    WPFControlEventArgs eventArgs = new WPFControlEventArgs(item.Name);
                    // IsChecked is a nullable bool. Here it is always true or false, so the value
                    // is "True" or "False".
                    eventArgs.Value = tool.IsChecked.ToString();
                    FireWPFControlEvent(eventArgs); //객체 전달
                }
            }
        }

        /// <summary>
        /// Reports the items control's actual size as "width/height" using current-culture number
        /// formatting, for example "120/48", or "120.5/48" with fractional sizes.
        /// </summary>
        private void icToolkit_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            string str = "Child_SizeChanged";
            string val = icToolkit.ActualWidth.ToString()+"/"+ icToolkit.ActualHeight.ToString();
            WPFControlEventArgs eventArgs = new WPFControlEventArgs(str);
            eventArgs.Value = val;
            FireWPFControlEvent(eventArgs); //객체 전달
        }

        /// <summary>
        /// LayoutUpdated fires on every layout pass, even when the size is unchanged. Listeners
        /// therefore receive the same "Child_SizeChanged" message repeatedly and should treat equal
        /// values as no change.
        /// </summary>
        private void icToolkit_LayoutUpdated(object sender, EventArgs e)
        {
            string str = "Child_SizeChanged";
            string val = icToolkit.ActualWidth.ToString() + "/" + icToolkit.ActualHeight.ToString();
            WPFControlEventArgs eventArgs = new WPFControlEventArgs(str);
            eventArgs.Value = val;
            FireWPFControlEvent(eventArgs); //객체 전달
        }
    }
}
