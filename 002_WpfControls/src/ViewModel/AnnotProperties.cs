/*
 * Holds the state of an annotation property panel as bindable values and turns edits of colours,
 * thickness, opacity, text alignment, line endings and border style into a "Property_Changed"
 * control event carrying a "key:value" string. Setters raise change notifications through the base
 * class, and several also tint a toolkit item or change other properties of this object. Thickness
 * and border style keep each other consistent, and the four text-alignment flags stay mutually
 * exclusive. Mode chooses which control group is visible, while the finer per-control visibility
 * flags are set from outside by MakeProperties. The same "key:value" strings are what
 * MakeProperties parses back into these properties.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    /// <summary>
    /// Every setter passes its own name as a string to OnPropertyChanged, so renaming a property
    /// means renaming that string too.
    /// </summary>
    public class AnnotProperties: ObservableObject
    {
        #region Properties
        /// <summary>
        /// A public field rather than a property, so changing it raises no notification;
        /// MakeProperties sets it true while it applies a properties string and false afterwards.
        /// </summary>
        public bool NoFireEvent = false;

        private Color _lineColor;
        /// <summary>
        /// The IsNoFillColor setter writes both this and _isCheckedNoFillColor, keeping the two
        /// equal.
        /// </summary>
        private bool _isNoFillColor = false;
        private Visibility _selectFillColorVisibility;
        private bool _isCheckedNoFillColor;
        private Color _fillColor;
        private Color _textColor;

        /// <summary>
        /// Thickness is in points and opacity in percent, as ThicknessDisplay and OpacityDisplay
        /// show with their suffixes.
        /// </summary>
        private double _thickness = 1;
        private int _opacity = 100;
        private bool _isTypeWriter = false;
        private string _fontName;
        private bool _isBold = false;
        private bool _isItalic = false;
        /// <summary>
        /// The same value the FontSize setter falls back to when a non-positive size arrives.
        /// </summary>
        private double _fontSize = 10;
        private bool _isTextAlignLeft = false;
        private bool _isTextAlignCenter = false;
        private bool _isTextAlignRight = false;
        private bool _isTextAlignJustify = false;
        /// <summary>
        /// An alignment setter turns its own enable flag false while that alignment is selected and
        /// back to true when it is cleared.
        /// </summary>
        private bool _isEnableTextAlignLeft = true;
        private bool _isEnableTextAlignCenter = true;
        private bool _isEnableTextAlignRight = true;
        private bool _isEnableTextAlignJustify = true;
        private bool _isUnderline = false;
        private bool _isStrikeout = false;
        private int _lineHeight;
        /// <summary>
        /// Line-ending and border-style codes go into the event strings as plain integers; border
        /// style 0 goes with zero thickness.
        /// </summary>
        private int _headLineEnding = 0;
        private int _tailLineEnding = 0;
        private int _borderStyle = 0;

        /// <summary>
        /// Read by the Mode setter, which maps 0 to 4 onto the visible control group.
        /// </summary>
        private int _mode = 0;
        
        private Visibility _sampleVisibility = Visibility.Collapsed;
        private Visibility _lineGroupVisibility = Visibility.Collapsed;
        private Visibility _lineColorVisibility = Visibility.Collapsed;
        private Visibility _fillGroupVisibility = Visibility.Collapsed;
        private Visibility _fillColorVisibility = Visibility.Collapsed;
        private Visibility _lineThicknessVisibility = Visibility.Collapsed;
        private Visibility _opacityVisibility = Visibility.Collapsed;
        private Visibility _textGroupVisibility = Visibility.Collapsed;
        private Visibility _textColorVisibility = Visibility.Collapsed;
        private Visibility _lineEndingVisibility = Visibility.Collapsed;
        private Visibility _borderStyleVisibility = Visibility.Collapsed;
        private Visibility _typeWriterOpacityVisibility = Visibility.Collapsed;
        private Visibility _textAlignVisibility = Visibility.Collapsed;
        private Visibility _annotAlignVisibility = Visibility.Collapsed;
        /// <summary>
        /// MakeProperties resets the per-control flags to this same state, all collapsed except
        /// this one, when called with index 0.
        /// </summary>
        private Visibility _reverseTextEditVisibility = Visibility.Visible;
        #endregion



        /// <summary>
        /// No equality check: every assignment, even of the same colour, notifies, retints the
        /// toolkit item and fires an event.
        /// </summary>
        public Color LineColor
        {
            get
            {
                return _lineColor;
            }
            set
            {
                _lineColor = value;
                OnPropertyChanged("LineColor");
                // Takes the first item named "Properties" from the shared static toolkit list;
                // when none exists only the notification and the event happen.
                var toolProperties = ToolkitViewModel._toolkitItems.Where(x => x.Name == "Properties").FirstOrDefault();
                if (toolProperties != null)
                {
                    toolProperties.BackgroundColor = new SolidColorBrush(_lineColor);
                }

                //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                string name = "Property_Changed";
                // Color.ToString gives the #AARRGGBB form, so opaque red yields "color:#FFFF0000",
                // the same key and format MakeProperties parses back with ColorConverter.
                string arg = "color:" + _lineColor.ToString();

                // Fire the event in behavior by sending name and argument values.
                WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });
            }
        }

        public bool IsNoFillColor
        {
            get
            {
                return _isNoFillColor;
            }
            set
            {
                // Assigning the current value does nothing: no notification, no event, and the
                // picker visibility is left alone.
                if (_isNoFillColor != value)
                {
                    _isNoFillColor = value;
                    OnPropertyChanged("IsNoFillColor");

                    string arg = "";
                    // True hides the fill colour picker, ticks the check box and sends
                    // "fillColor:no"; false shows the picker and sends the stored FillColor, e.g.
                    // "fillColor:#FF0000FF".
                    if (_isNoFillColor)
                    {
                        SelectFillColorVisibility = Visibility.Collapsed;
                        IsCheckedNoFillColor = true;
                        arg = "fillColor:no";
                    }
                    else
                    {
                        SelectFillColorVisibility = Visibility.Visible;
                        IsCheckedNoFillColor = false;
                        arg = "fillColor:" + FillColor.ToString();
                    }
                    //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                    string name = "Property_Changed";

                    // Fire the event in behavior by sending name and argument values.
                    WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });
                }
            }
        }


        public Visibility SelectFillColorVisibility
        {
            get
            {
                return _selectFillColorVisibility;
            }
            set
            {
                _selectFillColorVisibility = value;
                OnPropertyChanged("SelectFillColorVisibility");
            }
        }


        /// <summary>
        /// Mirrors IsNoFillColor for a check box; setting it directly does not change IsNoFillColor
        /// or fire an event.
        /// </summary>
        public bool IsCheckedNoFillColor
        {
            get
            {
                return _isCheckedNoFillColor;
            }
            set
            {
                _isCheckedNoFillColor = value;
                OnPropertyChanged("IsCheckedNoFillColor");
            }
        }


        public Color FillColor
        {
            get
            {
                return _fillColor;
            }
            set
            {
                // This setter does not clear the no-fill flag; MakeProperties sets IsNoFillColor
                // false before it assigns a colour.
                _fillColor = value;
                OnPropertyChanged("FillColor");
                // Tints the toolkit item named "FillProperties", if there is one.
                var toolProperties = ToolkitViewModel._toolkitItems.Where(x => x.Name == "FillProperties").FirstOrDefault();
                if (toolProperties != null)
                {
                    toolProperties.BackgroundColor = new SolidColorBrush(_fillColor);
                }

                //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                string name = "Property_Changed";
                string arg = "fillColor:" + _fillColor.ToString();

                // Fire the event in behavior by sending name and argument values.
                WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });
            }
        }


        public Color TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
                OnPropertyChanged("TextColor");
                // Tints the "TextProperties" toolkit item; the event key is "textColor".
                var toolProperties = ToolkitViewModel._toolkitItems.Where(x => x.Name == "TextProperties").FirstOrDefault();
                if (toolProperties != null)
                {
                    toolProperties.BackgroundColor = new SolidColorBrush(_textColor);
                }

                //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                string name = "Property_Changed";
                string arg = "textColor:" + _textColor.ToString();

                // Fire the event in behavior by sending name and argument values.
                WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });
            }
        }


        public double Thickness
        {
            get { return _thickness; }
            set
            {
                // This guard also ends the round trip with BorderStyle: that setter may assign
                // Thickness back, and the nested call finds the same value and returns at once.
                if (_thickness != value)
                {
                    _thickness = value;
                    OnPropertyChanged("Thickness");
                    // ThicknessDisplay is computed from the field, so it needs its own
                    // notification here.
                    OnPropertyChanged("ThicknessDisplay");
                    
                    //Make border style 0 when thickness is 0 otherwise 1, the meaning is tool Properties principle.
                    if (_thickness == 0)
                    {
                        // Example: thickness 0 while border style is 1 sets BorderStyle to 0; its
                        // setter assigns Thickness = 0, which the guard ignores, and fires
                        // "borderStyle:0" before this setter fires "thickness:0".
                        if (BorderStyle != 0) BorderStyle = 0;
                    }
                    else
                    {
                        // Example: thickness 2 while border style is 0 sets BorderStyle to 1; that
                        // setter leaves Thickness alone because it is not 0, so "borderStyle:1"
                        // arrives before "thickness:2".
                        if (BorderStyle == 0) BorderStyle = 1;
                    }

                    //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                    string name = "Property_Changed";
                    string arg = "thickness:" + _thickness.ToString();

                    // Fire the event in behavior by sending name and argument values.
                    WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });
                }
            }
        }


        public int Opacity
        {
            get { return _opacity; }
            set
            {
                // Guarded like Thickness; the value is not clamped, so whatever arrives is passed
                // on, e.g. 50 sends "opacity:50".
                if (_opacity != value)
                {
                    _opacity = value;
                    OnPropertyChanged("Opacity");
                    OnPropertyChanged("OpacityDisplay");

                    //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                    string name = "Property_Changed";
                    string arg = "opacity:" + _opacity.ToString();

                    // Fire the event in behavior by sending name and argument values.
                    WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });
                }
            }
        }


        /// <summary>
        /// Computed on each read, e.g. 1.5 gives "1.5pt"; ToString formats with the current
        /// culture.
        /// </summary>
        public string ThicknessDisplay { get { return _thickness.ToString() + "pt"; } }

        /// <summary>
        /// For example 100 gives "100%".
        /// </summary>
        public string OpacityDisplay { get { return _opacity.ToString() + "%"; } }

        
        /// <summary>
        /// Only notifies; it fires no control event and changes no visibility.
        /// </summary>
        public bool IsTypeWriter
        {
            get
            {
                return _isTypeWriter;
            }
            set
            {
                _isTypeWriter = value;
                OnPropertyChanged("IsTypeWriter");
            }
        }


        public string FontName
        {
            get
            {
                return _fontName;
            }
            set
            {
                // Style is read from the name: "Bold" after the first character sets IsBold,
                // otherwise IsBold is cleared; a match at position 0 does not count because the
                // test is > 0. value must not be null.
                if (value.IndexOf("Bold") > 0) IsBold = true;
                else IsBold = false;
                // "Italic" or "Oblique" after the first character sets IsItalic, otherwise it is
                // cleared.
                if (value.IndexOf("Italic") > 0 || value.IndexOf("Oblique") > 0) IsItalic = true;
                else IsItalic = false;

                // The stored family is everything before the first dash: "Arial-BoldItalic" stores
                // "Arial" with IsBold and IsItalic true, while a name with no dash, or one
                // starting with a dash, is stored whole.
                int nDash = value.IndexOf("-");
                if (nDash > 0)
                {
                    _fontName = value.Substring(0, nDash);
                }
                else _fontName = value;
                OnPropertyChanged("FontName");
            }
        }

        public bool IsBold
        {
            get
            {
                return _isBold;
            }
            set
            {
                _isBold = value;
                OnPropertyChanged("IsBold");
            }
        }


        public bool IsItalic
        {
            get
            {
                return _isItalic;
            }
            set
            {
                _isItalic = value;
                OnPropertyChanged("IsItalic");
            }
        }


        public double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                // Zero or negative sizes become 10, the initial value; there is no upper limit.
                if (value <= 0) _fontSize = 10;
                else _fontSize = value;
                OnPropertyChanged("FontSize");
                OnPropertyChanged("FontSizeDisplay");
            }
        }
        /// <summary>
        /// A bare number without a unit, e.g. 12.
        /// </summary>
        public string FontSizeDisplay { get { return _fontSize.ToString(); } }


        public bool IsTextAlignLeft
        {
            get
            {
                return _isTextAlignLeft;
            }
            set
            {
                // Radio-button behaviour: true clears the other three flags, fires "textAlign:0"
                // and disables this option; false only re-enables it and fires nothing.
                _isTextAlignLeft = value;
                OnPropertyChanged("IsTextAlignLeft");
                if (value)
                {
                    IsTextAlignCenter = false;
                    IsTextAlignRight = false;
                    IsTextAlignJustify = false;

                    //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                    string name = "Property_Changed";
                    // Codes 0 to 3 for left, center, right and justify are the ones MakeProperties
                    // maps back from "textAlign:".
                    string arg = "textAlign:0";

                    // Fire the event in behavior by sending name and argument values.
                    WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });

                    // The other three enable flags were just set back to true by their own setters
                    // when they were cleared above.
                    IsEnableTextAlignLeft = false;
                }
                else IsEnableTextAlignLeft = true;
            }
        }


        public bool IsTextAlignCenter
        {
            get
            {
                return _isTextAlignCenter;
            }
            set
            {
                _isTextAlignCenter = value;
                OnPropertyChanged("IsTextAlignCenter");
                if (value)
                {
                    // Example: Center set true while Left is true makes the Left setter store
                    // false and re-enable Left, then "textAlign:1" fires and Center is disabled.
                    IsTextAlignLeft = false;
                    IsTextAlignRight = false;
                    IsTextAlignJustify = false;

                    //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                    string name = "Property_Changed";
                    string arg = "textAlign:1";

                    // Fire the event in behavior by sending name and argument values.
                    WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });

                    IsEnableTextAlignCenter = false;
                }
                else IsEnableTextAlignCenter = true;
            }
        }


        public bool IsTextAlignRight
        {
            get
            {
                return _isTextAlignRight;
            }
            set
            {
                _isTextAlignRight = value;
                OnPropertyChanged("IsTextAlignRight");
                if (value)
                {
                    IsTextAlignLeft = false;
                    IsTextAlignCenter = false;
                    IsTextAlignJustify = false;

                    //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                    string name = "Property_Changed";
                    // Right alignment is code 2.
                    string arg = "textAlign:2";

                    // Fire the event in behavior by sending name and argument values.
                    WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });

                    IsEnableTextAlignRight = false;
                }
                else IsEnableTextAlignRight = true;
            }
        }


        public bool IsTextAlignJustify
        {
            get
            {
                return _isTextAlignJustify;
            }
            set
            {
                _isTextAlignJustify = value;
                OnPropertyChanged("IsTextAlignJustify");
                if (value)
                {
                    IsTextAlignLeft = false;
                    IsTextAlignCenter = false;
                    IsTextAlignRight = false;

                    //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                    string name = "Property_Changed";
                    // Justify is code 3.
                    string arg = "textAlign:3";

                    // Fire the event in behavior by sending name and argument values.
                    WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });

                    IsEnableTextAlignJustify = false;
                }
                else IsEnableTextAlignJustify = true;
            }
        }

        /// <summary>
        /// Written by the alignment setters; changing it fires no control event.
        /// </summary>
        public bool IsEnableTextAlignLeft
        {
            get
            {
                return _isEnableTextAlignLeft;
            }
            set
            {
                _isEnableTextAlignLeft = value;
                OnPropertyChanged("IsEnableTextAlignLeft");
            }
        }

        public bool IsEnableTextAlignCenter
        {
            get
            {
                return _isEnableTextAlignCenter;
            }
            set
            {
                _isEnableTextAlignCenter = value;
                OnPropertyChanged("IsEnableTextAlignCenter");
            }
        }

        public bool IsEnableTextAlignRight
        {
            get
            {
                return _isEnableTextAlignRight;
            }
            set
            {
                _isEnableTextAlignRight = value;
                OnPropertyChanged("IsEnableTextAlignRight");
            }
        }

        public bool IsEnableTextAlignJustify
        {
            get
            {
                return _isEnableTextAlignJustify;
            }
            set
            {
                _isEnableTextAlignJustify = value;
                OnPropertyChanged("IsEnableTextAlignJustify");
            }
        }


        /// <summary>
        /// Only notifies; MakeProperties clears it before parsing, since the string carries a bare
        /// "underline" token only when it is set.
        /// </summary>
        public bool IsUnderline
        {
            get
            {
                return _isUnderline;
            }
            set
            {
                _isUnderline = value;
                OnPropertyChanged("IsUnderline");
            }
        }


        /// <summary>
        /// Handled like IsUnderline, with the "strikeout" token.
        /// </summary>
        public bool IsStrikeout
        {
            get
            {
                return _isStrikeout;
            }
            set
            {
                _isStrikeout = value;
                OnPropertyChanged("IsStrikeout");
            }
        }


        /// <summary>
        /// Stored as given and notified; no control event is fired.
        /// </summary>
        public int LineHeight
        {
            get
            {
                return _lineHeight;
            }
            set
            {
                _lineHeight = value;
                OnPropertyChanged("LineHeight");
            }
        }


        /// <summary>
        /// No equality check, so every assignment, including those from MakeProperties, fires
        /// "headLineEnding:N" with the integer code.
        /// </summary>
        public int HeadLineEnding
        {
            get
            {
                return _headLineEnding;
            }
            set
            {
                _headLineEnding = value;
                OnPropertyChanged("HeadLineEnding");

                //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                string name = "Property_Changed";
                string arg = "headLineEnding:" + _headLineEnding;

                // Fire the event in behavior by sending name and argument values.
                WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });
            }
        }


        /// <summary>
        /// Same as HeadLineEnding, with the "tailLineEnding:N" event.
        /// </summary>
        public int TailLineEnding
        {
            get
            {
                return _tailLineEnding;
            }
            set
            {
                _tailLineEnding = value;
                OnPropertyChanged("TailLineEnding");

                //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                string name = "Property_Changed";
                string arg = "tailLineEnding:" + _tailLineEnding;

                // Fire the event in behavior by sending name and argument values.
                WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });
            }
        }


        public int BorderStyle
        {
            get
            {
                return _borderStyle;
            }
            set
            {
                // Stored before the thickness link runs, so the Thickness setter sees the new
                // style and never assigns BorderStyle again; "thickness:N", when thickness
                // changes, therefore fires before "borderStyle:N". Style 0 forces thickness 0; any
                // other style lifts a zero thickness to 1 and keeps a nonzero one, e.g. style 2
                // with thickness 3 leaves 3.
                _borderStyle = value;
                OnPropertyChanged("BorderStyle");

                //link border thickness with border style.
                if (_borderStyle == 0) Thickness = 0;
                else
                {
                    if (Thickness == 0) Thickness = 1;
                }

                //The event name and argument define what behavior will be fired in WPF, it links to the event in *.xaml when using behaviors.
                string name = "Property_Changed";
                string arg = "borderStyle:" + _borderStyle;

                // Fire the event in behavior by sending name and argument values.
                WpfControls.AnnotProperties.FireWPFControlEvent(new WPFControlEventArgs(name) { Value = arg });
            }
        }


        public int Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;

                // One of the three groups or the annot alignment becomes visible and the other
                // three collapse; 2 and 4 show the same text group, and any other value leaves all
                // four unchanged. SampleVisibility and the per-control flags are not touched.
                switch(_mode)
                {
                    case 0: //line & outline
                        LineGroupVisibility = Visibility.Visible;
                        FillGroupVisibility = Visibility.Collapsed;
                        TextGroupVisibility = Visibility.Collapsed;
                        AnnotAlignVisibility = Visibility.Collapsed;
                        break;

                    case 1: //fill
                        LineGroupVisibility = Visibility.Collapsed;
                        FillGroupVisibility = Visibility.Visible;
                        TextGroupVisibility = Visibility.Collapsed;
                        AnnotAlignVisibility = Visibility.Collapsed;
                        break;

                    case 2: //text
                    case 4: //reverse text
                        LineGroupVisibility = Visibility.Collapsed;
                        FillGroupVisibility = Visibility.Collapsed;
                        TextGroupVisibility = Visibility.Visible;
                        AnnotAlignVisibility = Visibility.Collapsed;
                        break;

                    case 3: //annot
                        LineGroupVisibility = Visibility.Collapsed;
                        FillGroupVisibility = Visibility.Collapsed;
                        TextGroupVisibility = Visibility.Collapsed;
                        AnnotAlignVisibility = Visibility.Visible;
                        break;
                }
            }
        }


        public Visibility SampleVisibility
        {
            get
            {
                return _sampleVisibility;
            }
            set
            {
                _sampleVisibility = value;
                OnPropertyChanged("SampleVisibility");
            }
        }


        /// <summary>
        /// Group visibilities are driven by Mode; the finer per-control flags below are set by
        /// MakeProperties.
        /// </summary>
        public Visibility LineGroupVisibility
        {
            get
            {
                return _lineGroupVisibility;
            }
            set
            {
                _lineGroupVisibility = value;
                OnPropertyChanged("LineGroupVisibility");
            }
        }


        public Visibility LineColorVisibility
        {
            get
            {
                return _lineColorVisibility;
            }
            set
            {
                _lineColorVisibility = value;
                OnPropertyChanged("LineColorVisibility");
            }
        }


        public Visibility FillGroupVisibility
        {
            get
            {
                return _fillGroupVisibility;
            }
            set
            {
                _fillGroupVisibility = value;
                OnPropertyChanged("FillGroupVisibility");
            }
        }


        public Visibility FillColorVisibility
        {
            get
            {
                return _fillColorVisibility;
            }
            set
            {
                _fillColorVisibility = value;
                OnPropertyChanged("FillColorVisibility");
            }
        }


        public Visibility LineThicknessVisibility
        {
            get
            {
                return _lineThicknessVisibility;
            }
            set
            {
                _lineThicknessVisibility = value;
                OnPropertyChanged("LineThicknessVisibility");
            }
        }


        public Visibility OpacityVisibility
        {
            get
            {
                return _opacityVisibility;
            }
            set
            {
                _opacityVisibility = value;
                OnPropertyChanged("OpacityVisibility");
            }
        }


        public Visibility TextGroupVisibility
        {
            get
            {
                return _textGroupVisibility;
            }
            set
            {
                _textGroupVisibility = value;
                OnPropertyChanged("TextGroupVisibility");
            }
        }


        public Visibility TextColorVisibility
        {
            get
            {
                return _textColorVisibility;
            }
            set
            {
                _textColorVisibility = value;
                OnPropertyChanged("TextColorVisibility");
            }
        }


        public Visibility LineEndingVisibility
        {
            get
            {
                return _lineEndingVisibility;
            }
            set
            {
                _lineEndingVisibility = value;
                OnPropertyChanged("LineEndingVisibility");
            }
        }


        public Visibility BorderStyleVisibility
        {
            get
            {
                return _borderStyleVisibility;
            }
            set
            {
                _borderStyleVisibility = value;
                OnPropertyChanged("BorderStyleVisibility");
            }
        }


        /// <summary>
        /// MakeProperties makes this visible for a free-text annotation whose properties string
        /// contains "typewriter".
        /// </summary>
        public Visibility TypeWriterOpacityVisibility
        {
            get
            {
                return _typeWriterOpacityVisibility;
            }
            set
            {
                _typeWriterOpacityVisibility = value;
                OnPropertyChanged("TypeWriterOpacityVisibility");
            }
        }


        public Visibility TextAlignVisibility
        {
            get
            {
                return _textAlignVisibility;
            }
            set
            {
                _textAlignVisibility = value;
                OnPropertyChanged("TextAlignVisibility");
            }
        }

        /// <summary>
        /// Written both by Mode (visible only for 3) and by the index 0 reset in MakeProperties, so
        /// whichever runs later wins.
        /// </summary>
        public Visibility AnnotAlignVisibility
        {
            get
            {
                return _annotAlignVisibility;
            }
            set
            {
                _annotAlignVisibility = value;
                OnPropertyChanged("AnnotAlignVisibility");
            }
        }

        /// <summary>
        /// Starts Visible and is reset to Visible by MakeProperties for index 0; there only the
        /// text-edit type collapses it.
        /// </summary>
        public Visibility ReverseTextEditVisibility
        {
            get
            {
                return _reverseTextEditVisibility;
            }
            set
            {
                _reverseTextEditVisibility = value;
                OnPropertyChanged("ReverseTextEditVisibility");
            }
        }
    }
}
