/*
 * Keeps the selected tool as one static TOOL_TYPE value shared by all callers, starting at NULL.
 * Callers set it with an enum value or a tool name string and read it back with GetTool. Nothing
 * is raised on change, so readers must query it. The string overload matches exact, case-sensitive
 * names; an unknown or null name leaves the current tool unchanged.
 */
using System.Windows.Controls;

namespace WpfControls.Helpers
{
    /// <summary>
    /// Summary description for CurrentTool.
    /// </summary>
    public class CurrentTool
    {
        /// <summary>
        /// Members carry explicit, non-sequential numbers, so they cannot be walked by
        /// incrementing; NULL (0) means no tool is chosen.
        /// </summary>
        public enum TOOL_TYPE // Specifies type of each menu item
        {
            HAND = 146,
            TEXTSELECT = 147,
            FREETEXT_TYPEWRITER = 215,
            FREETEXT = 216,
            HIGHLIGHT = 218,
            STRIKEOUT = 219,
            UNDERLINE = 220,
            STICKYNOTE = 222,
            RECTANGLE = 224,
            ELLIPSE = 225,
            LINE = 226,
            PEN = 227,
            IMAGESTAMP = 228,
            FILEATTACHMENT = 229,
            ADD_TEXTSEL_CROPDATA = 235,
            ADD_CROPDATA = 236,
            ADD_INK_CROPDATA = 237,
            ADD_TEXT_LINK = 244,
            ADD_RECT_LINK = 245,
            ADD_SEL_LINK = 246,
            IMAGECAPTURE = 248,
            TEXTSEL_CROP = 254,
            CROP = 255,
            REDACT = 263,
            ERASER = 710,
            HIGHLIGHT_RECT = 766,
            POLYGON = 894,
            ARROW = 895,
            TEXTEDIT_BOX = 31001,
            VIDEO = 60021,
            SOUND = 60063,
            TEXTSELECTALL = 60064,
            NULL = 0
        }
        /// <summary>
        /// Static and unsynchronized, so every caller in the process sees and overwrites the same
        /// value.
        /// </summary>
        static TOOL_TYPE _currentTool = TOOL_TYPE.NULL;

        public static void SetTool(TOOL_TYPE tool)
        {
            _currentTool = tool;
        }

        /// <summary>
        /// No name leads to REDACT, TEXTSELECTALL or NULL. "TextSelectAll" sets TEXTSELECT, the
        /// same value as "TextSelTool".
        /// </summary>
        public static void SetTool(string tool)
        {
            // Comparisons are ordinal and case-sensitive: "handtool" matches nothing.
            if (tool == "HandTool") _currentTool = TOOL_TYPE.HAND;
            else if (tool == "TextSelTool") _currentTool = TOOL_TYPE.TEXTSELECT;
            else if (tool == "FreetextTypewriteTool") _currentTool = TOOL_TYPE.FREETEXT_TYPEWRITER;
            else if (tool == "FreetextTool") _currentTool = TOOL_TYPE.FREETEXT;
            else if (tool == "HighlightTool") _currentTool = TOOL_TYPE.HIGHLIGHT;
            else if (tool == "StrikeoutTool") _currentTool = TOOL_TYPE.STRIKEOUT;
            else if (tool == "UnderlineTool") _currentTool = TOOL_TYPE.UNDERLINE;
            else if (tool == "StickyNoteTool") _currentTool = TOOL_TYPE.STICKYNOTE;
            else if (tool == "RectangleTool") _currentTool = TOOL_TYPE.RECTANGLE;
            else if (tool == "EllipseTool") _currentTool = TOOL_TYPE.ELLIPSE;
            else if (tool == "LineTool") _currentTool = TOOL_TYPE.LINE;
            else if (tool == "ArrowTool") _currentTool = TOOL_TYPE.ARROW;
            else if (tool == "PenTool") _currentTool = TOOL_TYPE.PEN;
            else if (tool == "EraserTool") _currentTool = TOOL_TYPE.ERASER;
            else if (tool == "ImageStampTool") _currentTool = TOOL_TYPE.IMAGESTAMP;
            else if (tool == "FileAttachmentTool") _currentTool = TOOL_TYPE.FILEATTACHMENT;
            else if (tool == "TextScrapTool") _currentTool = TOOL_TYPE.ADD_TEXTSEL_CROPDATA;
            else if (tool == "RectScrapTool") _currentTool = TOOL_TYPE.ADD_CROPDATA;
            else if (tool == "InkScrapTool") _currentTool = TOOL_TYPE.ADD_INK_CROPDATA;
            else if (tool == "TextLinkTool") _currentTool = TOOL_TYPE.ADD_TEXT_LINK;
            else if (tool == "SnapshotTool") _currentTool = TOOL_TYPE.IMAGECAPTURE;
            else if (tool == "RectLinkTool") _currentTool = TOOL_TYPE.ADD_RECT_LINK;
            else if (tool == "SelLinkTool") _currentTool = TOOL_TYPE.ADD_SEL_LINK;
            else if (tool == "TextEditTool") _currentTool = TOOL_TYPE.TEXTEDIT_BOX;
            else if (tool == "TextSelCropTool") _currentTool = TOOL_TYPE.TEXTSEL_CROP;
            else if (tool == "CropTool") _currentTool = TOOL_TYPE.CROP;
            else if (tool == "HighlightRectTool") _currentTool = TOOL_TYPE.HIGHLIGHT_RECT;
            else if (tool == "PolygonTool") _currentTool = TOOL_TYPE.POLYGON;
            else if (tool == "VideoTool") _currentTool = TOOL_TYPE.VIDEO;
            else if (tool == "SoundTool") _currentTool = TOOL_TYPE.SOUND;
            else if (tool == "TextSelectAll") _currentTool = TOOL_TYPE.TEXTSELECT;


        }

        /// <summary>
        /// Returns NULL until a SetTool overload has run.
        /// </summary>
        public static CurrentTool.TOOL_TYPE GetTool()
        {
            return _currentTool;
        }
    }
}
