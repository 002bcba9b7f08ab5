/*
 * Drives a shared property panel for selected annotations: a static AnnotProperties instance that
 * every view model and the static MakeProperties use, plus a palette of ten fixed colours per
 * instance. MakeProperties takes an annotation type and a '|'-separated "key:value" string; it
 * first decides which controls are visible for that type, then parses the string into the matching
 * properties. Every assignment goes through the AnnotProperties setters, so their side effects
 * (events, toolkit tints, thickness and border-style linking, alignment exclusivity) also run
 * during parsing. A call with index 0 starts from a reset, and later indexes add their type's
 * controls to what is already visible.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    public class AnnotPropertiesViewModel
    {
        #region Properties
        /// <summary>
        /// Static and created once, so every AnnotPropertiesViewModel and MakeProperties work on
        /// the same object.
        /// </summary>
        public static AnnotProperties _annotProperties = new AnnotProperties();
        /// <summary>
        /// A public field filled by each constructor, so each view model has its own ten entries.
        /// </summary>
        public ObservableCollection<ColorItem> FixedColorItems = new ObservableCollection<ColorItem>();
        #endregion

        /// <summary>
        /// Colours are added in this fixed order, which is the order a bound list presents them.
        /// </summary>
        public AnnotPropertiesViewModel()
        {
            var item = new ColorItem();
            item.ColorValue = "#FFFF0000";
            FixedColorItems.Add(item);
            item = new ColorItem();
            item.ColorValue = "#FFFF4500";
            FixedColorItems.Add(item);
            item = new ColorItem();
            item.ColorValue = "#FFFFA500";
            FixedColorItems.Add(item);
            item = new ColorItem();
            item.ColorValue = "#FFFFFF00";
            FixedColorItems.Add(item);
            item = new ColorItem();
            item.ColorValue = "#FFADFF2F";
            FixedColorItems.Add(item);
            item = new ColorItem();
            item.ColorValue = "#FF008000";
            FixedColorItems.Add(item);
            item = new ColorItem();
            item.ColorValue = "#FF87CEEB";
            FixedColorItems.Add(item);
            item = new ColorItem();
            item.ColorValue = "#FF0000FF";
            FixedColorItems.Add(item);
            item = new ColorItem();
            item.ColorValue = "#FF00008B";
            FixedColorItems.Add(item);
            item = new ColorItem();
            item.ColorValue = "#FF800080";
            FixedColorItems.Add(item);
        }

        /// <summary>
        /// Explicit numeric codes: 0 to 18 run without gaps, 19 to 29 are unused and the text-edit
        /// type is 30. MakeProperties has no case for UNKNOWN, RECTSCRAP, BLIND or STICKER, so
        /// those show only what the reset or earlier calls left visible.
        /// </summary>
        public enum ANNOT_TYPE
        {
            GARROTIX_ANNOT_TYPE_UNKNOWN = 0,		/** Unknown */
            GARROTIX_ANNOT_TYPE_HIGHLIGHT = 1,		/** Highlight annotation */
            GARROTIX_ANNOT_TYPE_STICKY_NOTE = 2,	/** Text annotation */
            GARROTIX_ANNOT_TYPE_LINE = 3,			/** Line annotation */
            GARROTIX_ANNOT_TYPE_POLYLINE = 4,		/** Polyline or multi-segmented line annotation */
            GARROTIX_ANNOT_TYPE_UNDERLINE = 5,		/** Underline annotation */
            GARROTIX_ANNOT_TYPE_RECTANGLE = 6,		/** Rectangle annotation */
            GARROTIX_ANNOT_TYPE_ELLIPSE = 7,		/** Circular annotation */
            GARROTIX_ANNOT_TYPE_INK = 8,			/** Hand drawing annotation */
            GARROTIX_ANNOT_TYPE_STRIKEOUT = 9,		/** Strikeout annotation */
            GARROTIX_ANNOT_TYPE_FREETEXT = 10,		/** Free text annotation */
            GARROTIX_ANNOT_TYPE_STAMP = 11,		/** Rubber stamp annotation. */
            GARROTIX_ANNOT_TYPE_FILEATTACH = 12,	/** File attachment annotation. */
            GARROTIX_ANNOT_TYPE_REDACT = 13,		/** Mark Redact annotation */
            GARROTIX_ANNOT_TYPE_POLYGON = 14,		/** Polygon annotation */
            GARROTIX_ANNOT_TYPE_RECTSCRAP = 15,	/** Extract image by rectanle called Scrap*/
            GARROTIX_ANNOT_TYPE_BLIND = 16,		/** Blind watermark to insert QR-code */
            GARROTIX_ANNOT_TYPE_SOUND = 17,		/** Sound annotation */
            GARROTIX_ANNOT_TYPE_STICKER = 18,		/** Sticker Stamps */
            GARROTIX_TYPE_TEXTEDIT = 30,			/** PDF text edit annotation (library defined; not standard PDF annot type) */
        }
            

        
        /// <summary>
        /// The switch only turns controls on, apart from the typewriter text-align and text-edit
        /// cases, so calls after index 0 build a union. Example: ink at index 0, then rectangle at
        /// index 1, shows opacity, line colour, thickness, border style and fill colour.
        /// </summary>
        public static void MakeProperties(ANNOT_TYPE type, string properties, int index = 0)
        {
            // The reset covers only the per-control flags; the group visibilities set by Mode and
            // SampleVisibility keep their values.
            if (index == 0)
            {
                _annotProperties.OpacityVisibility = Visibility.Collapsed;
                _annotProperties.LineColorVisibility = Visibility.Collapsed;
                _annotProperties.LineThicknessVisibility = Visibility.Collapsed;
                _annotProperties.BorderStyleVisibility = Visibility.Collapsed;
                _annotProperties.LineEndingVisibility = Visibility.Collapsed;
                _annotProperties.FillColorVisibility = Visibility.Collapsed;
                _annotProperties.TextColorVisibility = Visibility.Collapsed;
                _annotProperties.TypeWriterOpacityVisibility = Visibility.Collapsed;
                _annotProperties.TextAlignVisibility = Visibility.Collapsed;
                _annotProperties.AnnotAlignVisibility = Visibility.Collapsed;
                _annotProperties.ReverseTextEditVisibility = Visibility.Visible;
            }

            switch (type)
            {
                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_INK:
                    _annotProperties.OpacityVisibility = Visibility.Visible;
                    _annotProperties.LineColorVisibility = Visibility.Visible;
                    _annotProperties.LineThicknessVisibility = Visibility.Visible;
                    break;

                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_POLYLINE:
                    _annotProperties.OpacityVisibility = Visibility.Visible;
                    _annotProperties.LineColorVisibility = Visibility.Visible;
                    _annotProperties.LineThicknessVisibility = Visibility.Visible;
                    _annotProperties.BorderStyleVisibility = Visibility.Visible;
                    _annotProperties.LineEndingVisibility = Visibility.Visible;
                    break;

                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_HIGHLIGHT:
                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_STICKY_NOTE:
                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_UNDERLINE:   
                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_STRIKEOUT:
                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_FILEATTACH:
                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_SOUND:
                    _annotProperties.OpacityVisibility = Visibility.Visible;
                    _annotProperties.LineColorVisibility = Visibility.Visible;
                    break;

                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_FREETEXT:
                    _annotProperties.TextColorVisibility = Visibility.Visible;
                    // A typewriter shows its own opacity control and leaves the standard one as
                    // the earlier annotations set it.
                    if (properties.IndexOf("typewriter") >= 0)
                    {
                        _annotProperties.TypeWriterOpacityVisibility = Visibility.Visible; //typewriter opacity is different from standard one, Visible in this case
                        // Collapsed explicitly, overriding a Visible left by an earlier annotation
                        // in the same selection.
                        _annotProperties.TextAlignVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        _annotProperties.OpacityVisibility = Visibility.Visible;
                        _annotProperties.LineColorVisibility = Visibility.Visible;
                        _annotProperties.LineThicknessVisibility = Visibility.Visible;
                        _annotProperties.BorderStyleVisibility = Visibility.Visible;
                        _annotProperties.FillColorVisibility = Visibility.Visible;
                        _annotProperties.TextAlignVisibility = Visibility.Visible;
                    }
                    break;

                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_STAMP:
                    _annotProperties.OpacityVisibility = Visibility.Visible;
                    break;

                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_LINE:
                    _annotProperties.OpacityVisibility = Visibility.Visible;
                    _annotProperties.LineColorVisibility = Visibility.Visible;
                    _annotProperties.LineThicknessVisibility = Visibility.Visible;
                    // Line-ending controls appear only when the current tool is not ARROW.
                    if (CurrentTool.GetTool() != CurrentTool.TOOL_TYPE.ARROW) _annotProperties.LineEndingVisibility = Visibility.Visible;
                    _annotProperties.BorderStyleVisibility = Visibility.Visible;
                    break;

                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_RECTANGLE:
                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_ELLIPSE:
                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_REDACT:
                case ANNOT_TYPE.GARROTIX_ANNOT_TYPE_POLYGON:
                    _annotProperties.OpacityVisibility = Visibility.Visible;
                    _annotProperties.LineColorVisibility = Visibility.Visible;
                    _annotProperties.LineThicknessVisibility = Visibility.Visible;
                    _annotProperties.BorderStyleVisibility = Visibility.Visible;
                    _annotProperties.FillColorVisibility = Visibility.Visible;
                    break;

                case ANNOT_TYPE.GARROTIX_TYPE_TEXTEDIT:
                    _annotProperties.TextColorVisibility = Visibility.Visible;
                    // The only case that collapses the reverse text edit control.
                    _annotProperties.ReverseTextEditVisibility = Visibility.Collapsed;
                    break;
            }

            // An empty string skips parsing, so only visibilities change; properties must not be
            // null, as Length here and IndexOf in the free-text case read it.
            if (properties.Length > 0)
            {
                _annotProperties.NoFireEvent = true;

                // Flag tokens ("typewriter", "italic", "underline", "strikeout") appear only when
                // true, so they are cleared first or a flag from the previous annotation would
                // survive. IsBold is not cleared here; it changes only when a fontName token
                // arrives.
                _annotProperties.IsTypeWriter = false;
                _annotProperties.IsItalic = false;
                _annotProperties.IsUnderline = false;
                _annotProperties.IsStrikeout = false;
                // Example: "color:#FFFF0000|thickness:2|typewriter" sets LineColor, Thickness and
                // IsTypeWriter, and unknown tokens match no branch and are ignored. Token order
                // matters because of the setter links: "thickness:0" also forces border style 0,
                // and a later "borderStyle:" token can change thickness again.
                string[] arrProps = properties.Split('|');
                foreach (string prop in arrProps)
                {
                    // A key matches only at the start of a token (IndexOf == 0) and
                    // case-sensitively, so "fillColor:" never falls into the "color:" branch.
                    // ColorConverter and Parse throw on malformed values.
                    if (prop.IndexOf("color:") == 0)
                        _annotProperties.LineColor = (Color)ColorConverter.ConvertFromString(prop.Substring("color:".Length));
                    else if (prop.IndexOf("fillColor:") == 0)
                    {
                        string fillColor = prop.Substring("fillColor:".Length);
                        if (fillColor == "no")
                            _annotProperties.IsNoFillColor = true;
                        else
                        {
                            // If no-fill was on, this first shows the picker and resends the old
                            // fill colour; the FillColor assignment below then sends the new one.
                            _annotProperties.IsNoFillColor = false;
                            _annotProperties.FillColor = (Color)ColorConverter.ConvertFromString(fillColor);
                        }
                    }
                    else if (prop.IndexOf("thickness:") == 0)
                        _annotProperties.Thickness = double.Parse(prop.Substring("thickness:".Length));
                    else if (prop.IndexOf("opacity:") == 0)
                        _annotProperties.Opacity = int.Parse(prop.Substring("opacity:".Length));
                    else if (prop.IndexOf("typewriter") == 0)
                        _annotProperties.IsTypeWriter = true;
                    else if (prop.IndexOf("textColor:") == 0)
                        _annotProperties.TextColor = (Color)ColorConverter.ConvertFromString(prop.Substring("textColor:".Length));
                    else if (prop.IndexOf("fontName:") == 0)
                        _annotProperties.FontName = prop.Substring("fontName:".Length);
                    else if (prop.IndexOf("italic") == 0)
                        _annotProperties.IsItalic = true;
                    else if (prop.IndexOf("fontSize:") == 0)
                        _annotProperties.FontSize = double.Parse(prop.Substring("fontSize:".Length));
                    else if (prop.IndexOf("textAlign:") == 0)
                    {
                        // 1, 2 and 3 select center, right and justify; 0 or any other number
                        // selects left, so "textAlign:7" ends up firing "textAlign:0".
                        int nAlignment = int.Parse(prop.Substring("textAlign:".Length));
                        if (nAlignment == 1) _annotProperties.IsTextAlignCenter = true;
                        else if (nAlignment == 2) _annotProperties.IsTextAlignRight = true;
                        else if (nAlignment == 3) _annotProperties.IsTextAlignJustify = true;
                        else _annotProperties.IsTextAlignLeft = true;
                    }
                    else if (prop.IndexOf("underline") == 0)
                        _annotProperties.IsUnderline = true;
                    else if (prop.IndexOf("strikeout") == 0)
                        _annotProperties.IsStrikeout = true;
                    else if (prop.IndexOf("lineHeight:") == 0)
                        _annotProperties.LineHeight = int.Parse(prop.Substring("lineHeight:".Length));
                    else if (prop.IndexOf("headLineEnding:") == 0)
                        _annotProperties.HeadLineEnding = int.Parse(prop.Substring("headLineEnding:".Length));
                    else if (prop.IndexOf("tailLineEnding:") == 0)
                        _annotProperties.TailLineEnding = int.Parse(prop.Substring("tailLineEnding:".Length));
                    else if (prop.IndexOf("borderStyle:") == 0)
                        _annotProperties.BorderStyle = int.Parse(prop.Substring("borderStyle:".Length));
                }

                // Cleared once every token has been applied.
                _annotProperties.NoFireEvent = false;
            }
        }
    }
}
