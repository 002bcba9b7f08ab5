/*
 * Hosts a WebView2 browser in a window and hands an outcome back to the caller through the public
 * _result string. A caller sets the target, and optionally a size, with SetSourceUri. Navigation
 * then happens either in the Loaded handler or straight away if the window is already loaded, and
 * _originUri records that page so GetOriginPage can classify it. When the origin is the login page
 * and the browser reaches the host's /main page, the token meta tags are read into _result and the
 * window closes. Downloads are intercepted: PDFs go to a per-file folder under the cloud path with
 * a progress window, other files to a path the user picks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;

using HtmlAgilityPack;

using WpfControls.ViewModel;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Threading;


namespace WpfControls.Windows
{
    public partial class WebViewWindow : Window
    {
        /// <summary>
        /// GetWindowLong index of the window style value, followed by caption-button style bits.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;

        /// <summary>
        /// Raw user32 style accessors; SourceInitialized uses them to strip the minimize box from
        /// the native window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        /// <summary>
        /// The stored size is applied by SourceInitialized, so it takes effect only if set before
        /// the native window exists and only when both values are present; SetSourceUri overwrites
        /// these same fields.
        /// </summary>
        public void SetWindowSize(double width, double height)
        {
            _customWidth = width;
            _customHeight = height;
        }

        /// <summary>
        /// _targetUri is navigated on Loaded; _result is read by the caller after closing: a token
        /// triple, "OpenCloud", a downloaded PDF path, or empty.
        /// </summary>
        string _targetUri = string.Empty;
        public string _result = "";
        private Uri _originUri;
        /// <summary>
        /// Both paths sit under roaming AppData; the first becomes the WebView2 user data folder
        /// and the second the download root.
        /// </summary>
        public string _appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ezPDF PelnoVan";
        public string _cloudPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ezPDF PelnoVan\cloud";
        /// <summary>
        /// Category of the page last navigated through SetSourceUri or Loaded, derived from its
        /// path by GetOriginPage.
        /// </summary>
        private enum ORIGIN_PAGE { UNKNOWN, MAIN, LOGIN, CLOUD, MYPAGE }
        /// <summary>
        /// One context shared by every download's progress window; BytesReceivedChanged writes its
        /// SubMessage.
        /// </summary>
        ProgressContext _progressContext = new ProgressContext();

        private double? _customWidth = null;
        private double? _customHeight = null;
        /// <summary>
        /// Holds only the latest download, which the byte-count handler reads, so a second download
        /// replaces the one being reported.
        /// </summary>
        private CoreWebView2DownloadOperation _downloadOperation;

        public WebViewWindow()
        {
            InitializeComponent();

            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // This is a process-wide variable and must be set before EnsureCoreWebView2Async
            // creates the core, so the browser data lands in _appDataPath.
            Environment.SetEnvironmentVariable("WEBVIEW2_USER_DATA_FOLDER", _appDataPath);

            webView.NavigationCompleted += webView_NavigationCompleted;
            webView.CoreWebView2InitializationCompleted += webView_CoreWebView2InitializationCompleted;

            this.SourceInitialized += WebViewWindow_SourceInitialized;
            webView.WebMessageReceived += WebView_WebMessageReceived;

            this.Loaded += WebViewWindow_Loaded;

        }

        /// <summary>
        /// Runs once the native handle exists but before first display, so size and position set
        /// here are what the user first sees. Example: on a 1920x1080 primary screen with no custom
        /// size, the window is 1344x810 at Left 288, Top 135.
        /// </summary>
        private void WebViewWindow_SourceInitialized(object sender, EventArgs e)
        {
            var helper = new WindowInteropHelper(this);
            IntPtr hwnd = helper.Handle;

            int style = GetWindowLong(hwnd, GWL_STYLE);

            // Clears only the minimize bit and leaves every other style bit as it was.
            SetWindowLong(hwnd, GWL_STYLE, style & ~WS_MINIMIZEBOX); 

            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double screenHeight = SystemParameters.PrimaryScreenHeight;

            if (_customWidth.HasValue && _customHeight.HasValue)
            {
                this.Width = _customWidth.Value;
                this.Height = _customHeight.Value;
            }
            else
            {
                this.Width = screenWidth * 0.7;
                this.Height = screenHeight * 0.75;
            }

            // Centres against the primary screen's full size, not its work area or the owner
            // window.
            Left = screenWidth / 2 - (this.Width / 2);
            Top = screenHeight / 2 - (this.Height / 2);
        }

        /// <summary>
        /// Fires after EnsureCoreWebView2Async in Loaded or SetSourceUri. _originUri is assigned
        /// before that await, so a login origin is recognised here and starts with no stored
        /// cookies.
        /// </summary>
        private void webView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            webView.CoreWebView2.DownloadStarting += CoreWebView2_DownloadStarting;
            webView.CoreWebView2.Profile.DefaultDownloadFolderPath = _cloudPath;

            if (GetOriginPage() == ORIGIN_PAGE.LOGIN)
                webView.CoreWebView2.CookieManager.DeleteAllCookies();
        }

        /// <summary>
        /// Acts only for a LOGIN origin that lands successfully on exactly the host's /main URI;
        /// the token read is not awaited and closes the window itself.
        /// </summary>
        private void webView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            Uri uri = webView.Source;

            if (GetOriginPage() == ORIGIN_PAGE.LOGIN && uri.AbsoluteUri == Helpers.PelnoVan.uriHost + "/main")
            {
                if (e.IsSuccess)
                {
                    _ = ReadLoginTokens();
                }
            }
        }


        /// <summary>
        /// The file id is everything in the query after "fileId=", so ?fileId=123 gives a PDF
        /// folder of _cloudPath\123\. The extension is the last four characters of
        /// Content-Disposition after trailing quotes and semicolons are trimmed, so only a header
        /// ending in .pdf (any case) counts as a PDF.
        /// </summary>
        private void CoreWebView2_DownloadStarting(object sender, CoreWebView2DownloadStartingEventArgs e)
        {
            Uri uri = new Uri(e.DownloadOperation.Uri);
            string query = uri.Query;
            string strFileId = query.Substring(query.IndexOf("fileId=") + 7);
            string strPath = _cloudPath + "\\" + strFileId + "\\";
            string contentDisposition = e.DownloadOperation.ContentDisposition.Trim().TrimEnd('"', ';');
            string strExt = contentDisposition.Substring(Math.Max(0, contentDisposition.Length - 4));
            strExt = strExt.ToLower();

            bool isPDF = true;

            // Non-PDFs get a save dialog seeded with WebView2's suggested file name; cancelling
            // the dialog cancels the download and skips the progress setup.
            if (strExt.CompareTo(".pdf") != 0)
            {
                isPDF = false;
                System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
                dlg.Title = "다운로드";

                dlg.FileName = e.ResultFilePath.Substring(e.ResultFilePath.LastIndexOf("\\") + 1);

                // Offers the detected extension first, then all files.
                string FilterText = "이미지 (*" + strExt + " )|*" + strExt + "| 모든 파일 (*.*) | *.*";

                dlg.Filter = FilterText;

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string sFilePath = dlg.FileName;
                    e.ResultFilePath = sFilePath;
                }
                else
                {
                    e.DownloadOperation.Cancel();
                    return;
                }

            }
            else
            {
                // PDFs are forced into the per-id folder with a .pdf name; a blank suggested name
                // falls back to untitled.pdf.
                if (!System.IO.Directory.Exists(strPath))
                    System.IO.Directory.CreateDirectory(strPath);

                string fileName = e.ResultFilePath.Substring(e.ResultFilePath.LastIndexOf("\\") + 1);

                if (string.IsNullOrWhiteSpace(fileName))
                    fileName = "untitled.pdf";

                if (!fileName.ToLower().EndsWith(".pdf"))
                    fileName += ".pdf";

                string newFilePath = strPath + fileName;

                // An existing copy is deleted so the download can reuse its name. If deletion
                // throws an IOException, for example because the file is open elsewhere, the user
                // is told and the handler returns before Handled or any progress setup is done.
                try
                {
                    if (System.IO.File.Exists(newFilePath))
                        System.IO.File.Delete(newFilePath);
                }
                catch (System.IO.IOException a)
                {
                    Console.WriteLine(a.Message);
                    System.Windows.MessageBox.Show("해당 문서는 이미 열려있습니다. 문서를 닫고 다시 시도하십시오.");
                    return;
                }

                e.ResultFilePath = newFilePath;

            }

            // Clears any earlier result; setting Handled suppresses WebView2's own download UI.
            _result = "";
            e.Handled = true;

            // Each download gets a new progress window, bound to the shared _progressContext and
            // given its own cancellation token source.
            WindowProgress progress = new WindowProgress();

            CancellationTokenSource _cts = new CancellationTokenSource();
            progress._cts = _cts;

            progress.Show();
            progress.SetDataContext(_progressContext);

            _progressContext.Title = "클라우드 문서 다운로드";
            _progressContext.MainMessage = "문서를 다운로드 하고 있습니다.";
            _progressContext.SubMessage = "0 KB / 0 KB";

            _downloadOperation = e.DownloadOperation;
            _downloadOperation.BytesReceivedChanged += DownloadOperation_BytesReceivedChanged;
            _downloadOperation.EstimatedEndTimeChanged += new EventHandler<object>(DownloadOperation_EstimatedEndTimeChanged);

            // The lambda captures this download's progress window, isPDF and e. On Completed, a
            // PDF prompts to open it: Yes puts the saved path in _result and closes this window,
            // while No leaves it open. Other files just get a completion message. Interrupted only
            // closes the progress window.
            e.DownloadOperation.StateChanged += new EventHandler<object>((sender2, args2) =>
            {
                switch (e.DownloadOperation.State)
                {
                    case CoreWebView2DownloadState.Completed:
                        {
                            progress.Close();
                            

                            if (isPDF)
                            {
                                string msg = "문서 내려받기가 완료되었습니다. 문서를 열람하시겠습니까?";
                                msg += "\n\n[안내] 내려받은 문서를 저장하면 클라우드로 저장됩니다.";
                                msg += " 별도 저장이 필요한 경우에는 \"다른 이름으로 저장\" 하세요.";

                                if (System.Windows.MessageBox.Show(msg, "", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    _result = e.ResultFilePath;
                                    this.Close();
                                }

                                break;
                            }
                            else
                                System.Windows.MessageBox.Show("다운로드가 완료되었습니다.", "ezPDF PelnoVan Cloud", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                        }
                        break;

                    case CoreWebView2DownloadState.InProgress:
                        {
                        }
                        break;

                    case CoreWebView2DownloadState.Interrupted:
                        {
                            progress.Close();
                        }
                        break;
                }
            });


        }

        private void DownloadOperation_EstimatedEndTimeChanged(object sender, object e)
        {
        }
        /// <summary>
        /// Shows whole kilobytes; e.g. 1536000 of 3072000 bytes reads "1500 KB  /  3000 KB". When
        /// the total is unknown, the nullable division yields null and the total prints as empty.
        /// </summary>
        private void DownloadOperation_BytesReceivedChanged(object sender, object e)
        {
            string strDL = (_downloadOperation.BytesReceived / 1024).ToString();
            string strSep = " KB  /  ";
            ulong? ulKBTotal = _downloadOperation.TotalBytesToReceive / 1024;
            string strKBTotal = ulKBTotal.ToString();
            string strProgressInfo = strDL + strSep + strKBTotal + " KB";
            _progressContext.SubMessage = strProgressInfo;
        }

        /// <summary>
        /// ExecuteScriptAsync returns the page HTML as a JSON-encoded string, so Unescape plus
        /// removing the first and last characters (the quotes) recovers raw markup for
        /// HtmlAgilityPack. The refreshToken, accessToken and expireTime meta tags fill _result as
        /// refresh|access|expire, e.g. "a|b|c", and missing tags leave empty parts. The window
        /// closes whether or not anything was read.
        /// </summary>
        private async Task ReadLoginTokens()
        {
            string sToken = "";
            string sAccessToken = "";
            string sExpireTime = "";
            string script = "";
            string retVal = "";

            script = "document.documentElement.outerHTML";

            retVal = await webView.CoreWebView2.ExecuteScriptAsync(script);

            if (retVal.Length > 0)
            {
                retVal = System.Text.RegularExpressions.Regex.Unescape(retVal);
                retVal = retVal.Remove(0, 1);
                retVal = retVal.Remove(retVal.Length - 1, 1);

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(retVal);

                HtmlNode nodeHead = doc.DocumentNode.SelectSingleNode("//head");

                try
                {
                    // Only direct children of head are examined; a later meta tag with the same
                    // name overwrites an earlier one.
                    foreach (HtmlNode node in nodeHead.ChildNodes)
                    {
                        switch (node.Name)
                        {
                            case "meta":
                                {
                                    string metaName = node.GetAttributeValue("name", string.Empty);
                                    string metaContent = node.GetAttributeValue("content", string.Empty);

                                    if (metaName == "refreshToken")
                                        sToken = metaContent;
                                    else if (metaName == "accessToken")
                                        sAccessToken = metaContent;
                                    else if (metaName == "expireTime")
                                        sExpireTime = metaContent;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

                finally
                {
                }

                _result = sToken + "|" + sAccessToken + "|" + sExpireTime;
            }

            Close();
        }

        /// <summary>
        /// The explicit nulls select the three-parameter overload rather than this one.
        /// </summary>
        public void SetSourceUri(string uri)
        {
            SetSourceUri(uri, null, null);
        }
        /// <summary>
        /// Before the window has loaded this only stores the target and size, leaving navigation to
        /// the Loaded handler and sizing to SourceInitialized. After loading it resizes, re-centres
        /// and navigates at once. A size given with only one of the two values is never applied.
        /// Being async void, any failure surfaces only through the message box below.
        /// </summary>
        public async void SetSourceUri(string uri, double? width = null, double? height = null)
        {


            try
            {
                _targetUri = uri;

                // width/height가 없고 URI가 end.html로 끝나는 경우 기본 크기 설정
                if (!width.HasValue && !height.HasValue && !string.IsNullOrEmpty(uri) && uri.EndsWith("end.html", StringComparison.OrdinalIgnoreCase))
                {
                    _customWidth = 600;
                    _customHeight = 620;
                    bottomButtonBar.Visibility = Visibility.Visible; // end.html 특수 처리
                }
                else
                {
                    _customWidth = width;
                    _customHeight = height;
                    bottomButtonBar.Visibility = Visibility.Collapsed; // 일반 웹페이지는 숨김
                }

                if (IsLoaded)
                {
                    if (_customWidth.HasValue && _customHeight.HasValue)
                    {
                        this.Width = _customWidth.Value;
                        this.Height = _customHeight.Value;
                        double screenWidth = SystemParameters.PrimaryScreenWidth;
                        double screenHeight = SystemParameters.PrimaryScreenHeight;
                        this.Left = screenWidth / 2 - (this.Width / 2);
                        this.Top = screenHeight / 2 - (this.Height / 2);
                    }
                    // _originUri is set before the await so CoreWebView2InitializationCompleted
                    // can classify the page, then reassigned from webView.Source.
                    _originUri = new Uri(uri);
                    await webView.EnsureCoreWebView2Async();
                    webView.Source = new Uri(uri);
                    _originUri = webView.Source;
                }
            }
            catch (Exception a)
            {
                System.Windows.MessageBox.Show(a.Message);
            }
        }

        /// <summary>
        /// Navigates to a URI stored by SetSourceUri before loading; an empty target leaves the
        /// browser blank.
        /// </summary>
        private async void WebViewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(_targetUri))
                {
                    _originUri = new Uri(_targetUri);
                    await webView.EnsureCoreWebView2Async();
                    webView.Source = new Uri(_targetUri);
                    _originUri = webView.Source;
                }
            }
            catch (Exception a)
            {
                System.Windows.MessageBox.Show(a.Message);
            }
        }

        /// <summary>
        /// Compares the path exactly and case-sensitively, ignoring query and host. For example,
        /// /login/login?x=1 is LOGIN, while /main/ with a trailing slash is UNKNOWN.
        /// </summary>
        private ORIGIN_PAGE GetOriginPage()
        {
            if (_originUri == null)
            {
                return ORIGIN_PAGE.UNKNOWN;
            }

            string strPath = _originUri.AbsolutePath;

            if (strPath == "/main")
                return ORIGIN_PAGE.MAIN;
            else if (strPath == "/login/login")
                return ORIGIN_PAGE.LOGIN;
            else if (strPath == "/main/mycloud")
                return ORIGIN_PAGE.CLOUD;
            else if (strPath == "/main/mypage")
                return ORIGIN_PAGE.MYPAGE;

            return ORIGIN_PAGE.UNKNOWN;
        }
        /// <summary>
        /// Handles string messages from page script. OpenCloud closes the window with "OpenCloud"
        /// as the result. OpenDetails re-navigates at 1200x800, which also resets _originUri and so
        /// the origin category. Any other message is ignored.
        /// </summary>
        private void WebView_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            string message = e.TryGetWebMessageAsString();

            switch (message)
            {
                case "OpenCloud":
                    _result = message;
                    this.Close();
                    break;
                case "OpenDetails":                    
                    string url = "https://details.example/post";
                    this.SetSourceUri(url, 1200, 800);
                    break;
            }
        }

        /// <summary>
        /// Writes today's date as yyyy-MM-dd under HideEndPopupDate in the current user's registry
        /// hive; any registry error is swallowed so the window still closes.
        /// </summary>
        private void btnNextTime_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // 오늘 날짜를 저장하여 오늘 하루 그만 보기를 표시
                string regPath = @"Software\NORDALIO\ezPDF Editor Uno\Settings";
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath))
                {
                    if (key != null)
                    {
                        key.SetValue("HideEndPopupDate", DateTime.Now.ToString("yyyy-MM-dd"));
                    }
                }
            }
            catch (Exception)
            {
                // 레지스트리 저장 실패해도 창은 닫기
            }

            this.Close();
        }

        /// <summary>
        /// Opens the download page through the shell's default handler; this window stays open.
        /// </summary>
        private void btnDownload_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "https://www.download.example/",
                    UseShellExecute = true
                });
            }
            catch (Exception a)
            {
                System.Windows.MessageBox.Show(a.Message);
            }
        }

        /// <summary>
        /// Releases the WebView2 control and its browser resources when the window unloads.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            this.webView.Dispose();
        }
    }
}
