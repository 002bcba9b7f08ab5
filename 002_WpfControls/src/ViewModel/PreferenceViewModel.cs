/*
 * Carries the values shown on a preferences screen as one bindable object: display flags, a
 * resolution kind and value, a default zoom, and text groups for document metadata, PDF file
 * details and security permissions. Every property follows the same pattern: the setter stores the
 * value and raises PropertyChanged with the property name. There is no validation or equality
 * check, so assigning an unchanged value still notifies. PreferenceViewModel itself holds no
 * state.
 */
namespace WpfControls.ViewModel;

using System.Windows;

using WpfControls.Helpers;

/// <summary>
/// All fields start at type defaults: booleans false, integers 0 and strings null. A bound view
/// therefore shows unchecked boxes and empty text until each value is assigned.
/// </summary>
public class PreferenceGeneralItem : ObservableObject
{
    private bool _defaultviewMode;
    public bool DefaultViewMode
    {
        get => this._defaultviewMode;
        set { this._defaultviewMode = value; this.OnPropertyChanged(nameof(this.DefaultViewMode)); }
    }

    private bool _drawvolumeeffect;
    public bool DrawVolumeEffect
    {
        get => this._drawvolumeeffect;
        set { this._drawvolumeeffect = value; this.OnPropertyChanged(nameof(this.DrawVolumeEffect)); }
    }

    private bool _drawcentershadow;
    public bool DrawCenterShadow
    {
        get => this._drawcentershadow;
        set { this._drawcentershadow = value; this.OnPropertyChanged(nameof(this.DrawCenterShadow)); }
    }

    private bool _drawbookmarktags;
    public bool DrawBookmarkTags
    {
        get => this._drawbookmarktags;
        set { this._drawbookmarktags = value; this.OnPropertyChanged(nameof(this.DrawBookmarkTags)); }
    }

    /// <summary>
    /// This is stored as a flag, separate from the integer DeviceResolution below. Nothing here
    /// ties the two together, so callers set both.
    /// </summary>
    private bool _deviceresolutiontype;
    public bool DeviceResolutionType
    {
        get => this._deviceresolutiontype;
        set { this._deviceresolutiontype = value; this.OnPropertyChanged(nameof(this.DeviceResolutionType)); }
    }

    private int _deviceresolution;
    public int DeviceResolution
    {
        get => this._deviceresolution;
        set { this._deviceresolution = value; this.OnPropertyChanged(nameof(this.DeviceResolution)); }
    }

    /// <summary>
    /// There is no range check, so any int, including 0 or a negative number, is stored and
    /// notified as given.
    /// </summary>
    private int _defaultzoom;
    public int DefaultZoom
    {
        get => this._defaultzoom;
        set { this._defaultzoom = value; this.OnPropertyChanged(nameof(this.DefaultZoom)); }
    }

    #region DocInfo
    /// <summary>
    /// Document metadata, dates included, is kept as preformatted strings, so the view displays
    /// whatever text the caller supplies without parsing it.
    /// </summary>
    private string _doctitle;
    public string DocInfo_Title
    {
        get => this._doctitle;
        set { this._doctitle = value; this.OnPropertyChanged(nameof(this.DocInfo_Title)); }
    }

    private string _docsubject;
    public string DocInfo_Subject
    {
        get => this._docsubject;
        set { this._docsubject = value; this.OnPropertyChanged(nameof(this.DocInfo_Subject)); }
    }

    private string _docAuthor;
    public string DocInfo_Author
    {
        get => this._docAuthor;
        set { this._docAuthor = value; this.OnPropertyChanged(nameof(this.DocInfo_Author)); }
    }

    private string _doccreationdate;
    public string DocInfo_CreationDate
    {
        get => this._doccreationdate;
        set { this._doccreationdate = value; this.OnPropertyChanged(nameof(this.DocInfo_CreationDate)); }
    }

    private string _docmoddate;
    public string DocInfo_ModDate
    {
        get => this._docmoddate;
        set { this._docmoddate = value; this.OnPropertyChanged(nameof(this.DocInfo_ModDate)); }
    }

    private string _dockeywords;
    public string DocInfo_Keywords
    {
        get => this._dockeywords;
        set { this._dockeywords = value; this.OnPropertyChanged(nameof(this.DocInfo_Keywords)); }
    }
    #endregion

    #region PDFInfo
    /// <summary>
    /// The page count is plain text here. Unlike PageItem.TotalPage, setting it does not parse the
    /// value or touch DocumentInfo.
    /// </summary>
    private string _pdfnumpage;
    public string PDFInfo_NumPage
    {
        get => this._pdfnumpage;
        set { this._pdfnumpage = value; this.OnPropertyChanged(nameof(this.PDFInfo_NumPage)); }
    }

    private string _pdfpagesize;
    public string PDFInfo_PageSize
    {
        get => this._pdfpagesize;
        set { this._pdfpagesize = value; this.OnPropertyChanged(nameof(this.PDFInfo_PageSize)); }
    }

    private string _pdfversion;
    public string PDFInfo_PDFVersion
    {
        get => this._pdfversion;
        set { this._pdfversion = value; this.OnPropertyChanged(nameof(this.PDFInfo_PDFVersion)); }
    }

    private string _pdffilepath;
    public string PDFInfo_FilePath
    {
        get => this._pdffilepath;
        set { this._pdffilepath = value; this.OnPropertyChanged(nameof(this.PDFInfo_FilePath)); }
    }

    /// <summary>
    /// The size is text, so units and formatting come entirely from the caller.
    /// </summary>
    private string _pdffilesize;
    public string PDFInfo_FileSize
    {
        get => this._pdffilesize;
        set { this._pdffilesize = value; this.OnPropertyChanged(nameof(this.PDFInfo_FileSize)); }
    }
    #endregion

    #region SecurityInfo
    /// <summary>
    /// Each permission is held as display text rather than a bool, so the wording for allowed or
    /// denied states comes from whoever fills the item.
    /// </summary>
    private string _securitymethods;
    public string SecInfo_SecurityMethods
    {
        get => this._securitymethods;
        set { this._securitymethods = value; this.OnPropertyChanged(nameof(this.SecInfo_SecurityMethods)); }
    }

    private string _securityPrint;
    public string SecInfo_Print
    {
        get => this._securityPrint;
        set { this._securityPrint = value; this.OnPropertyChanged(nameof(this.SecInfo_Print)); }
    }

    private string _securitycopycontents;
    public string SecInfo_CopyContents
    {
        get => this._securitycopycontents;
        set { this._securitycopycontents = value; this.OnPropertyChanged(nameof(this.SecInfo_CopyContents)); }
    }

    private string _securityannotations;
    public string SecInfo_Annotations
    {
        get => this._securityannotations;
        set { this._securityannotations = value; this.OnPropertyChanged(nameof(this.SecInfo_Annotations)); }
    }

    private string _securitydocassembly;
    public string SecInfo_DocAssembly
    {
        get => this._securitydocassembly;
        set { this._securitydocassembly = value; this.OnPropertyChanged(nameof(this.SecInfo_DocAssembly)); }
    }

    private string _securityformfield;
    public string SecInfo_FormField
    {
        get => this._securityformfield;
        set { this._securityformfield = value; this.OnPropertyChanged(nameof(this.SecInfo_FormField)); }
    }
    #endregion

    /// <summary>
    /// This is a plain flag with the same notify-on-set pattern; nothing in this class reads it.
    /// </summary>
    private bool _isEditor4;
    public bool IsEditor4
    {
        get => this._isEditor4;
        set { this._isEditor4 = value; this.OnPropertyChanged(nameof(this.IsEditor4)); }
    }
}

/// <summary>
/// Has only an empty constructor and no members; the preference data lives in
/// PreferenceGeneralItem.
/// </summary>
public class PreferenceViewModel
{
    public PreferenceViewModel()
    {
    }
}
