/*
 * Holds user display data for binding: name, account, and cloud and AI totals and used amounts as
 * preformatted strings, plus an icon URI and an image source. Each setter stores the value and
 * raises PropertyChanged. UserInfoViewModel is empty apart from its constructor.
 */
namespace WpfControls.ViewModel;

using System;
using System.Windows;
using System.Windows.Media;

using WpfControls.Helpers;

public class UserInfoItem : ObservableObject
{
    private string _username;
    public string UserName
    {
        get => this._username;
        set { _username = value; OnPropertyChanged(nameof(UserName)); }
    }

    private string _useraccount;
    public string UserAccount
    {
        get => this._useraccount;
        set { _useraccount = value; OnPropertyChanged(nameof(UserAccount)); }
    }

    /// <summary>
    /// Totals and used amounts are strings, so any ratio or percentage has to be computed by the
    /// caller after parsing them.
    /// </summary>
    private string _usercloudtotal;
    public string UserCloudTotal
    {
        get => this._usercloudtotal;
        set { _usercloudtotal = value; OnPropertyChanged(nameof(UserCloudTotal)); }
    }

    private string _usercloudused;
    public string UserCloudUsed
    {
        get => this._usercloudused;
        set { _usercloudused = value; OnPropertyChanged(nameof(UserCloudUsed)); }
    }

    private string _useraitotal;
    public string UserAITotal
    {
        get => this._useraitotal;
        set { _useraitotal = value; OnPropertyChanged(nameof(UserAITotal)); }
    }

    private string _useraiused;
    public string UserAIUsed
    {
        get => this._useraiused;
        set { _useraiused = value; OnPropertyChanged(nameof(UserAIUsed)); }
    }

    /// <summary>
    /// IconUri and ImgSource are set independently. Nothing here derives the image from the URI, so
    /// a view bound to either one needs that one filled.
    /// </summary>
    private Uri _iconUri;
    public Uri IconUri
    {
        get => this._iconUri;
        set { this._iconUri = value; this.OnPropertyChanged(nameof(this.IconUri)); }
    }

    private ImageSource _imgSource;
    public ImageSource ImgSource
    {
        get => this._imgSource;
        set { this._imgSource = value; this.OnPropertyChanged(nameof(this.ImgSource)); }
    }
}

public class UserInfoViewModel
{
    public UserInfoViewModel()
    {
    }
}
