/*
 * Holds the current and total page numbers as strings for binding and writes each one, as an
 * integer, into DocumentInfo. The previous and next flags only raise change notifications.
 */
namespace WpfControls.ViewModel;

using WpfControls.Helpers;

/// <summary>
/// Page 정보 Model
/// </summary>
public class PageItem : ObservableObject
{
    private string _totalPage;
    public string TotalPage { 
        get => this._totalPage; 
        set 
        { 
            this._totalPage = value; 
            this.OnPropertyChanged(nameof(this.TotalPage));
            // Setting "12" stores 12 in DocumentInfo.NumPages. The parse runs after the field is
            // stored and listeners are notified, so text that int.Parse cannot read throws only
            // after that.
            DocumentInfo.NumPages = int.Parse(this._totalPage);
        } 
    }


    private string _curPage;
    public string CurPage { 
        get => this._curPage; 
        set 
        { 
            this._curPage = value; 
            this.OnPropertyChanged(nameof(this.CurPage));
            DocumentInfo.CurPage = int.Parse(this._curPage);
        } 
    }

    private bool _enable_prev = true;
    public bool enable_prev {
        get => this._enable_prev; 
        set {
            _enable_prev = value; 
            OnPropertyChanged(nameof(enable_prev));
        } 
    }

    private bool _enable_next = true;
    public bool enable_next {
        get => this._enable_next; 
        set {
            this._enable_next = value; 
            this.OnPropertyChanged(nameof(enable_next));
        }
    }
}
