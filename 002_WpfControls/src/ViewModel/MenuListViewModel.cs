/*
 * Builds the item list for a submenu. The list starts with two entries that have captions only,
 * and each SetGroup call empties it and refills it with the entries for one group. For tool
 * groups, the curTool argument decides for each entry whether it gets a toggled icon or a plain
 * one. For view and document groups, the integer param decides icon choice or enabling instead,
 * and for the seal group the string param2 supplies the entries themselves. Some entries are added
 * or enabled only when Permissions.GetOkToChange returns a positive value.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    public class MenuListViewModel
    {
        /// <summary>
        /// SetGroup never replaces this instance; it only clears and refills it. Any holder of this
        /// reference therefore keeps seeing the current items and receives the collection's change
        /// notifications.
        /// </summary>
        public ObservableCollection<SubMenuItem> MenuItems = new ObservableCollection<SubMenuItem>();
        /// <summary>
        /// Seeds two entries with captions but no CmdId or IconUri. They stay in the list only
        /// until the first SetGroup call clears it.
        /// </summary>
        public MenuListViewModel()
        {
            SubMenuItem temp = new SubMenuItem();
            temp.Caption = "손 도구";
            MenuItems.Add(temp);

            SubMenuItem temp2 = new SubMenuItem();
            temp2.Caption = "텍스트선택 도구";
            MenuItems.Add(temp2);
        }

        /// <summary>
        /// Rebuilds MenuItems for one group. Each entry gets a caption, a CmdId string naming its
        /// command, and an icon URI. param is read only by VIEW_MODE, ETC, MENU_REDACT and
        /// MENU_WATERMARK, param2 only by SEAL_TOOL, and curTool only by the tool groups. Entries
        /// appear in the list in the order their Add calls run.
        /// </summary>
        public void SetGroup(SubMenuItem.SUBMENU_GROUP group, int param, string param2, CurrentTool.TOOL_TYPE curTool)
        {
            // Clearing first means each call starts from an empty list, so entries from the
            // previous group never carry over. A group value not named in the switch still lands
            // in the default branch, so the list is never left empty by an unknown group.
            MenuItems.Clear();

            switch (group)
            {
                // These six named groups share the default body with any group value not listed
                // elsewhere in this switch. All of them therefore produce the same three entries,
                // ID_HAND_TOOL, ID_TEXTSELECT_TOOL and ID_EDIT_SELECT_ALL, in that order.
                case SubMenuItem.SUBMENU_GROUP.MAIN_TOOL:
                case SubMenuItem.SUBMENU_GROUP.PEN_TOOL:
                case SubMenuItem.SUBMENU_GROUP.STICKYNOTE_TOOL:
                case SubMenuItem.SUBMENU_GROUP.ZOOM:
                case SubMenuItem.SUBMENU_GROUP.PROPERTIES:
                case SubMenuItem.SUBMENU_GROUP.ANNOT_POPUP:
                default:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "손 도구";
                        temp.CmdId = "ID_HAND_TOOL";
                        // Pattern used by every tool entry: when curTool equals this entry's tool
                        // value, the image whose name contains tog is used; otherwise the plain
                        // image is used. For example, curTool HAND gives the tog icon here while
                        // the next two entries keep plain icons.
                        if (curTool == CurrentTool.TOOL_TYPE.HAND)
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp01_tog_hand_nor.png", UriKind.Relative);
                        else
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp01_hand_nor.png", UriKind.Relative);
                        MenuItems.Add(temp);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.Caption = "텍스트선택 도구";
                        temp2.CmdId = "ID_TEXTSELECT_TOOL";
                        // Same comparison against TEXTSELECT. Each entry is tested against its own
                        // tool value independently, so the result for one entry never affects
                        // another.
                        if (curTool == CurrentTool.TOOL_TYPE.TEXTSELECT)
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp02_tog_selec_nor.png", UriKind.Relative);
                        else
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp02_selec_nor.png", UriKind.Relative);
                        MenuItems.Add(temp2);

                        SubMenuItem temp3 = new SubMenuItem();
                        temp3.Caption = "텍스트 전체 선택";
                        temp3.CmdId = "ID_EDIT_SELECT_ALL";
                        // With curTool TEXTSELECTALL, only this third entry gets the tog icon. A
                        // curTool from another group, such as LINE, leaves all three entries
                        // plain.
                        if (curTool == CurrentTool.TOOL_TYPE.TEXTSELECTALL)
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_textsel_tog_nor.png", UriKind.Relative);
                        else
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_textsel_nor.png", UriKind.Relative);
                        MenuItems.Add(temp3);
                    }
                    break;

                // Four entries compared against HIGHLIGHT, HIGHLIGHT_RECT, STRIKEOUT and
                // UNDERLINE, in that order. curTool is the only argument this group reads.
                case SubMenuItem.SUBMENU_GROUP.MARKUP_ANNOT_TOOL:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "텍스트 형광펜";
                        temp.CmdId = "ID_ANNOT_HIGHLIGHT_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.HIGHLIGHT)
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_highlight_tog_nor.png", UriKind.Relative);
                        else
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_highlight_nor.png", UriKind.Relative);
                        MenuItems.Add(temp);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.Caption = "영역 형광펜";
                        // The area highlight entry has its own tool value, HIGHLIGHT_RECT, so
                        // selecting the text highlight tool does not toggle this icon.
                        temp2.CmdId = "ID_ANNOT_HIGHLIGHT_RECT";
                        if (curTool == CurrentTool.TOOL_TYPE.HIGHLIGHT_RECT)
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_area_high_tog_nor.png", UriKind.Relative);
                        else
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_area_high_nor.png", UriKind.Relative);
                        MenuItems.Add(temp2);

                        SubMenuItem temp3 = new SubMenuItem();
                        temp3.Caption = "취소선";
                        temp3.CmdId = "ID_ANNOT_STRIKEOUT_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.STRIKEOUT)
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp04_tog_strike_nor.png", UriKind.Relative);
                        else
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp04_strike_nor.png", UriKind.Relative);
                        MenuItems.Add(temp3);

                        SubMenuItem temp4 = new SubMenuItem();
                        temp4.Caption = "밑줄";
                        temp4.CmdId = "ID_ANNOT_UNDERLINE_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.UNDERLINE)
                            temp4.IconUri = new Uri("/WpfControls;component/Resources/Images/lp04_tog_under_nor.png", UriKind.Relative);
                        else
                            temp4.IconUri = new Uri("/WpfControls;component/Resources/Images/lp04_under_nor.png", UriKind.Relative);
                        MenuItems.Add(temp4);
                    }
                    break;

                // This group always has the typewriter and text-box entries. It has a third,
                // text-edit entry only when the permission check below passes, so the list holds
                // two or three items.
                case SubMenuItem.SUBMENU_GROUP.TEXT_EDIT_TOOL:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "텍스트 입력";
                        temp.CmdId = "ID_ANNOT_FREETEXT_TYPEWRITER_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.FREETEXT_TYPEWRITER)
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp05_text_tog_nor.png", UriKind.Relative);
                        else
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp05_text_nor.png", UriKind.Relative);
                        MenuItems.Add(temp);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.Caption = "텍스트 박스";
                        temp2.CmdId = "ID_ANNOT_FREETEXT_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.FREETEXT)
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp05_tog_textb_nor.png", UriKind.Relative);
                        else
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp05_textb_nor.png", UriKind.Relative);
                        MenuItems.Add(temp2);
                        // A result of zero or less omits the ID_TEXTEDIT_TOOL entry altogether
                        // instead of greying it out. The header/footer group differs: it keeps its
                        // entries and only disables them.
                        if (Permissions.GetOkToChange() > 0)
                        {
                            SubMenuItem temp3 = new SubMenuItem();
                            temp3.Caption = "텍스트 편집";
                            temp3.CmdId = "ID_TEXTEDIT_TOOL";
                            // The text-edit entry compares against TEXTEDIT_BOX, so it shows the
                            // tog icon only if it was added and that tool is current.
                            if (curTool == CurrentTool.TOOL_TYPE.TEXTEDIT_BOX)
                                temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp05_edit_tog_nor.png", UriKind.Relative);
                            else
                                temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp05_edit_nor.png", UriKind.Relative);
                            MenuItems.Add(temp3);
                        }
                    }
                    break;

                // Seven insert entries. The local names do not follow list position; the Add calls
                // set the order: file attachment, text link, rect link, link select, image stamp,
                // sound, video.
                case SubMenuItem.SUBMENU_GROUP.INSERT_TOOL:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "파일 첨부";
                        temp.CmdId = "ID_ANNOT_FILEATTACHMENT_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.FILEATTACHMENT)
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_tog_file_nor.png", UriKind.Relative);
                        else
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_file_nor.png", UriKind.Relative);
                        MenuItems.Add(temp);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.Caption = "텍스트 링크";
                        temp2.CmdId = "ID_ADD_TEXT_LINK";
                        if (curTool == CurrentTool.TOOL_TYPE.ADD_TEXT_LINK)
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_tlink_tog_nor.png", UriKind.Relative);
                        else
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_tlink_nor.png", UriKind.Relative);
                        MenuItems.Add(temp2);

                        // temp4 is added third even though temp3 is declared later. Moving
                        // declarations has no effect on order; only moving the MenuItems.Add calls
                        // does.
                        SubMenuItem temp4 = new SubMenuItem();
                        temp4.Caption = "영역 링크";
                        temp4.CmdId = "ID_ADD_RECT_LINK";
                        if (curTool == CurrentTool.TOOL_TYPE.ADD_RECT_LINK)
                            temp4.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_alink_tog_nor.png", UriKind.Relative);
                        else
                            temp4.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_alink_nor.png", UriKind.Relative);
                        MenuItems.Add(temp4);

                        SubMenuItem temp5 = new SubMenuItem();
                        temp5.Caption = "링크 선택";
                        temp5.CmdId = "ID_ADD_SEL_LINK";
                        if (curTool == CurrentTool.TOOL_TYPE.ADD_SEL_LINK)
                            temp5.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_tog_link_sel_nor.png", UriKind.Relative);
                        else
                            temp5.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_link_sel_nor.png", UriKind.Relative);
                        MenuItems.Add(temp5);

                        // temp3 becomes the fifth entry, the image stamp, because its Add call
                        // follows the four link and attachment entries.
                        SubMenuItem temp3 = new SubMenuItem();
                        temp3.Caption = "이미지 삽입";
                        temp3.CmdId = "ID_ANNOT_IMAGESTAMP_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.IMAGESTAMP)
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_img_tog_nor.png", UriKind.Relative);
                        else
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_img_nor.png", UriKind.Relative);
                        MenuItems.Add(temp3);

                        SubMenuItem temp6 = new SubMenuItem();
                        temp6.Caption = "오디오 삽입";
                        temp6.CmdId = "ID_SOUND_ADD";
                        if (curTool == CurrentTool.TOOL_TYPE.SOUND)
                            temp6.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_tog_audio_nor.png", UriKind.Relative);
                        else
                            temp6.IconUri = new Uri("/WpfControls;component/Resources/Images/lp_audio_nor.png", UriKind.Relative);
                        MenuItems.Add(temp6);

                        SubMenuItem temp7 = new SubMenuItem();
                        temp7.Caption = "동영상 삽입";
                        temp7.CmdId = "ID_VIDEO_ADD";
                        if (curTool == CurrentTool.TOOL_TYPE.VIDEO)
                            temp7.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_media_tog_nor.png", UriKind.Relative);
                        else
                            temp7.IconUri = new Uri("/WpfControls;component/Resources/Images/lp07_media_nor.png", UriKind.Relative);
                        MenuItems.Add(temp7);
                    }
                    break;

                // Five shape entries compared against LINE, ARROW, ELLIPSE, RECTANGLE and POLYGON,
                // added in that order.
                case SubMenuItem.SUBMENU_GROUP.SHAPE_ANNOT_TOOL:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "직선";
                        temp.CmdId = "ID_ANNOT_LINE_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.LINE)
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_line_tog_nor.png", UriKind.Relative);
                        else
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_line_nor.png", UriKind.Relative);
                        MenuItems.Add(temp);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.Caption = "화살표";
                        temp2.CmdId = "ID_ANNOT_ARROW_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.ARROW)
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_arrow_tog_nor.png", UriKind.Relative);
                        else
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_arrow_nor.png", UriKind.Relative);
                        MenuItems.Add(temp2);

                        SubMenuItem temp3 = new SubMenuItem();
                        temp3.Caption = "타원";
                        temp3.CmdId = "ID_ANNOT_ELLIPSE_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.ELLIPSE)
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_circle_tog_nor.png", UriKind.Relative);
                        else
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_circle_nor.png", UriKind.Relative);
                        MenuItems.Add(temp3);

                        SubMenuItem temp4 = new SubMenuItem();
                        temp4.Caption = "사각형";
                        temp4.CmdId = "ID_ANNOT_RECTANGLE_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.RECTANGLE)
                            temp4.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_square_tog_nor.png", UriKind.Relative);
                        else
                            temp4.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_square_nor.png", UriKind.Relative);
                        MenuItems.Add(temp4);

                        SubMenuItem temp5 = new SubMenuItem();
                        temp5.Caption = "자유도형";
                        temp5.CmdId = "ID_ANNOT_POLYGON_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.POLYGON)
                            temp5.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_trian_tog_nor.png", UriKind.Relative);
                        else
                            temp5.IconUri = new Uri("/WpfControls;component/Resources/Images/lp08_trian_nor.png", UriKind.Relative);
                        MenuItems.Add(temp5);
                    }
                    break;
                // Three entries, added as temp, temp5, temp2: capture, crop-data scrap, then crop.
                // The variable numbers do not reflect this sequence.
                case SubMenuItem.SUBMENU_GROUP.SCRAP_TOOL:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "캡쳐";
                        temp.CmdId = "ID_IMAGECAPTURE_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.IMAGECAPTURE)
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp09_crop_tog_nor.png", UriKind.Relative);
                        else
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp09_crop_nor.png", UriKind.Relative);
                        MenuItems.Add(temp);

                        SubMenuItem temp5 = new SubMenuItem();
                        temp5.Caption = "사각형 스크랩";
                        temp5.CmdId = "ID_ADD_CROPDATA_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.ADD_CROPDATA)
                            temp5.IconUri = new Uri("/WpfControls;component/Resources/Images/lp09_qscrap_tog_nor.png", UriKind.Relative);
                        else
                            temp5.IconUri = new Uri("/WpfControls;component/Resources/Images/lp09_qscrap_nor.png", UriKind.Relative);
                        MenuItems.Add(temp5);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.Caption = "영역 삭제";
                        temp2.CmdId = "ID_CROP_TOOL";
                        if (curTool == CurrentTool.TOOL_TYPE.CROP)
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp09_adel_tog_nor.png", UriKind.Relative);
                        else
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/lp09_adel_nor.png", UriKind.Relative);
                        MenuItems.Add(temp2);
                    }
                    break;
                // The fit entries have fixed icons and ignore curTool and param, so no entry in
                // this group is ever shown in its tog state.
                case SubMenuItem.SUBMENU_GROUP.PAGE_FITTING:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.CmdId = "ID_MENUFIT";
                        temp.Caption = "페이지에 맞추기";
                        temp.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_down03_full_nor.png", UriKind.Relative);
                        MenuItems.Add(temp);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.CmdId = "ID_MENU_FIT_WIDTH";
                        temp2.Caption = "너비에 맞추기";
                        temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_wide_nor.png", UriKind.Relative);
                        MenuItems.Add(temp2);

                        SubMenuItem temp3 = new SubMenuItem();
                        temp3.CmdId = "ID_MENU_FIT_HEIGHT";
                        temp3.Caption = "높이에 맞추기";
                        temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_length_nor.png", UriKind.Relative);
                        MenuItems.Add(temp3);
                    }
                    break;
                // param picks which of the four entries shows its tog icon: 1 gives
                // ID_VIEW_SINGLEPAGE, 2 ID_VIEW_DOUBLEPAGE, 3 ID_VIEW_SINGLEPAGE_CONTINUOUS and 4
                // ID_VIEW_DOUBLEPAGE_CONTINUOUS. Any other value, such as 0 or 5, leaves all four
                // plain.
                case SubMenuItem.SUBMENU_GROUP.VIEW_MODE:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.CmdId = "ID_VIEW_SINGLEPAGE";
                        temp.Caption = "단면보기";
                        if (param == 1)
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_1p_tog_nor.png", UriKind.Relative);
                        else
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_1p_nor.png", UriKind.Relative);
                        MenuItems.Add(temp);
                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.CmdId = "ID_VIEW_DOUBLEPAGE";
                        temp2.Caption = "양면보기";
                        if (param == 2)
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_2p_tog_nor.png", UriKind.Relative);
                        else
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_2p_nor.png", UriKind.Relative);
                        MenuItems.Add(temp2);

                        SubMenuItem temp3 = new SubMenuItem();
                        temp3.CmdId = "ID_VIEW_SINGLEPAGE_CONTINUOUS";
                        temp3.Caption = "연속단면보기";
                        if (param == 3)
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_1plink_tog_nor.png", UriKind.Relative);
                        else
                            temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_1plink_nor.png", UriKind.Relative);
                        MenuItems.Add(temp3);
                        SubMenuItem temp4 = new SubMenuItem();
                        temp4.CmdId = "ID_VIEW_DOUBLEPAGE_CONTINUOUS";
                        temp4.Caption = "연속양면보기";
                        if (param == 4)
                            temp4.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_2plink_tog_nor.png", UriKind.Relative);
                        else
                            temp4.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_2plink_nor.png", UriKind.Relative);
                        MenuItems.Add(temp4);

                    }
                    break;
                // Only the second entry depends on param. Rotation and ruler always use their
                // plain icons.
                case SubMenuItem.SUBMENU_GROUP.ETC:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.CmdId = "ID_ROTATE_CW_PAGE";
                        temp.Caption = "페이지 회전";
                        temp.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_rotation_nor.png", UriKind.Relative);
                        MenuItems.Add(temp);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.CmdId = "ID_VIEW_WEBBOOK";
                        temp2.Caption = "페이지넘김 효과";
                        // Any positive param, such as 1 or 7, gives ID_VIEW_WEBBOOK its tog icon.
                        // Zero or a negative value gives the plain one.
                        if (param > 0)
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_effect_tog_nor.png", UriKind.Relative);
                        else
                            temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_effect_nor.png", UriKind.Relative);
                        MenuItems.Add(temp2);

                        SubMenuItem temp3 = new SubMenuItem();
                        temp3.CmdId = "ID_VIEW_RULER";
                        temp3.Caption = "눈금자";
                        temp3.IconUri = new Uri("/WpfControls;component/Resources/Images/rp_ruler_nor.png", UriKind.Relative);
                        MenuItems.Add(temp3);
                    }
                    break;
                // param controls availability of the two entries. A value of -1 disables both, 1
                // enables both, and any other value, such as 0 or 2, enables only the area entry
                // and disables the apply entry. Disabled entries also get a gray foreground;
                // enabled ones keep SubMenuItem's default color.
                case SubMenuItem.SUBMENU_GROUP.MENU_REDACT:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "블랙마킹 영역 지정";
                        temp.CmdId = "ID_ANNOT_REDACT_TOOL";
                        if (param == -1)
                        {
                            temp.IsEnable = false;
                            temp.ForegroundColor = System.Windows.Media.Brushes.Gray;
                        }
                        else
                        {
                            temp.IsEnable = true;
                        }
                        temp.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        // SubGroup is set only in the redact, DRM, watermark, header/footer and
                        // sticker branches. Tool, view and seal entries leave it at its default.
                        temp.SubGroup = group;
                        MenuItems.Add(temp);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.Caption = "블랙마킹 적용";
                        temp2.CmdId = "ID_REDACT_APPLY";
                        // This test differs from the first entry's test on purpose in effect:
                        // apply needs exactly 1. With param -1, both tests disable, so the whole
                        // group is grayed.
                        if (param != 1)
                        {
                            temp2.IsEnable = false;
                            temp2.ForegroundColor = System.Windows.Media.Brushes.Gray;
                        }
                        else
                        {
                            temp2.IsEnable = true;
                        }
                        temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp2.SubGroup = group;
                        MenuItems.Add(temp2);
                    }
                    break;
                // Two entries with fixed icons. Neither param nor permissions is consulted, so
                // both are always enabled.
                case SubMenuItem.SUBMENU_GROUP.MENU_DRM:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "DRM 생성";
                        temp.CmdId = "ID_DRM_CREATE";
                        temp.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp.SubGroup = group;
                        MenuItems.Add(temp);

                        SubMenuItem temp1 = new SubMenuItem();
                        temp1.Caption = "DRM 이력 관리";
                        temp1.CmdId = "ID_DRM_MANAGE";
                        temp1.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp1.SubGroup = group;
                        MenuItems.Add(temp1);
                    }
                    break;
                // param works as a threshold. A negative value disables all three entries. A value
                // of 0 enables only ID_WATERMARK_ADD. A value of 1 or more enables add, edit and
                // delete. For example, param 0 leaves edit and delete grayed and disabled.
                case SubMenuItem.SUBMENU_GROUP.MENU_WATERMARK:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "워터마크 삽입";
                        temp.CmdId = "ID_WATERMARK_ADD";
                        if (param < 0)
                        {
                            temp.IsEnable = false;
                            temp.ForegroundColor = System.Windows.Media.Brushes.Gray;
                        }
                        else
                        {
                            temp.IsEnable = true;
                        }
                        temp.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp.SubGroup = group;
                        MenuItems.Add(temp);

                        SubMenuItem temp2 = new SubMenuItem();
                        temp2.Caption = "워터마크 편집";
                        temp2.CmdId = "ID_WATERMARK_EDIT";
                        // Edit and delete share the param < 1 test, so they are always enabled or
                        // disabled together.
                        if (param < 1)
                        {
                            temp2.IsEnable = false;
                            temp2.ForegroundColor = System.Windows.Media.Brushes.Gray;
                        }
                        else
                        {
                            temp2.IsEnable = true;
                        }
                        temp2.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp2.SubGroup = group;
                        MenuItems.Add(temp2);

                        SubMenuItem temp1 = new SubMenuItem();
                        temp1.Caption = "워터마크 삭제 ";
                        temp1.CmdId = "ID_WATERMARK_DEL";
                        if (param < 1)
                        {
                            temp1.IsEnable = false;
                            temp1.ForegroundColor = System.Windows.Media.Brushes.Gray;
                        }
                        else
                        {
                            temp1.IsEnable = true;
                        }
                        temp1.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp1.SubGroup = group;
                        MenuItems.Add(temp1);
                    }
                    break;
                // Both entries are added first and then, if Permissions.GetOkToChange returns zero
                // or less, disabled and grayed. The changes are made on the same instances the
                // list already holds.
                case SubMenuItem.SUBMENU_GROUP.MENU_HEADER_FOOTER:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.Caption = "머리말 추가";
                        temp.CmdId = "ID_ADD_HEADER";
                        temp.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp.SubGroup = group;
                        MenuItems.Add(temp);
                        if (Permissions.GetOkToChange() <= 0)
                        {
                            temp.IsEnable = false;
                            temp.ForegroundColor = System.Windows.Media.Brushes.Gray;
                        }

                        SubMenuItem temp1 = new SubMenuItem();
                        temp1.Caption = "꼬리말 추가";
                        temp1.CmdId = "ID_ADD_FOOTER";
                        temp1.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp1.SubGroup = group;
                        MenuItems.Add(temp1);
                        // The permission is checked again for the second entry instead of reusing
                        // the first result, so each entry follows whatever value GetOkToChange
                        // returns at its own check.
                        if (Permissions.GetOkToChange() <= 0)
                        {
                            temp1.IsEnable = false;
                            temp1.ForegroundColor = System.Windows.Media.Brushes.Gray;
                        }
                    }
                    break;
                case SubMenuItem.SUBMENU_GROUP.STICKER:
                    {
                        SubMenuItem temp = new SubMenuItem();
                        temp.CmdId = "ID_DRM_CREATE";
                        temp.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp.SubGroup = group;
                        MenuItems.Add(temp);

                        SubMenuItem temp1 = new SubMenuItem();
                        temp1.CmdId = "ID_DRM_MANAGE";
                        temp1.IconUri = new Uri("/WpfControls;component/Resources/Images/top_suv_sel_nor.png", UriKind.Relative);
                        temp1.SubGroup = group;
                        MenuItems.Add(temp1);
                    }
                    break;
                // param2 lists seal entries separated by '|'. Each piece is a caption and an icon
                // URI separated by ','. With a null or blank param2, the group contains only the
                // management entry added after this block.
                case SubMenuItem.SUBMENU_GROUP.SEAL_TOOL:
                    {
                        if (!string.IsNullOrWhiteSpace(param2))
                        {
                            string[] arr = param2.Split('|');
                            if (arr.Count() > 0)
                            {
                                int icount = 0;
                                string[] arr2;
                                // Each piece becomes an item in param2's order. With two pieces,
                                // the items get CmdIds Seal_0 and Seal_1, followed by the
                                // management entry.
                                foreach (string v in arr)
                                {
                                    SubMenuItem temp = new SubMenuItem();
                                    // Each piece must contain a comma with a caption before it,
                                    // and the text after the first comma must parse as an absolute
                                    // URI. Anything after a second comma is ignored.
                                    arr2 = v.Split(',');
                                    temp.Caption = arr2[0];
                                    // icount starts at zero and rises once per piece, so the CmdId
                                    // suffix is the piece's position, not a value read from
                                    // param2.
                                    temp.CmdId = "Seal_" + icount.ToString();
                                    temp.IconUri = new Uri(arr2[1], UriKind.Absolute);
                                    MenuItems.Add(temp);
                                    icount++;
                                }

                            }
                        }
                        {
                            // This entry sits outside the param2 test, so ID_SEAL_MANAGE is always
                            // the last item of this group, whether or not any seals were parsed.
                            SubMenuItem temp = new SubMenuItem();
                            temp.Caption = "디지털도장 관리";
                            temp.CmdId = "ID_SEAL_MANAGE";
                            temp.IconUri = new Uri("/WpfControls;component/Resources/Images/lp01_tog_hand_nor.png", UriKind.Relative);
                            MenuItems.Add(temp);
                        }
                    }
                    break;
            }
        }
    }
}
