/*
 * Holds one watermark entry for binding: a thumbnail image given as a string, and start and end
 * pages kept as text, each raising PropertyChanged when set. WatermarkViewModel has only an empty
 * constructor.
 */
namespace WpfControls.ViewModel;

using System.Windows;

using WpfControls.Helpers;

public class WatermarkItem : ObservableObject
{
    private string _thumbnailimage;
    public string ThumbnailImage
    {
        get => _thumbnailimage;
        set { _thumbnailimage = value; OnPropertyChanged(nameof(ThumbnailImage)); }
    }

    private string _startpage;
    public string StartPage
    {
        get => this._startpage;
        set { this._startpage = value; this.OnPropertyChanged(nameof(StartPage)); }
    }

    private string _endpage;
    public string EndPage
    {
        get => this._endpage;
        set { _endpage = value; OnPropertyChanged(nameof(EndPage)); }
    }
}

public class WatermarkViewModel
{
    public WatermarkViewModel()
    {
    }
}
