/*
 * Hosts a WPF panel that sends a document to an OCR service and reports back to its host through
 * WPFControlEvent. The host calls SetAccessToken to supply the token, the source path and the job
 * type. That call fills the target path box, which the user can edit or re-point with the folder
 * buttons. btnExecute_Click then shows a progress window that shares _progressContext and a
 * cancellation source. It runs a login test and the OCR request through the static
 * OCRClientHelper, and on success either fires "successOCR" or opens the output file.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using WpfControls.ViewModel;
using WpfControls.Helpers;
using Application = System.Windows.Application;
using TextBox = System.Windows.Controls.TextBox;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace WpfControls
{
    public partial class OcrDialog : Grid
    {
        /// <summary>
        /// Each notification carries a control name such as "btnCancel", "successOCR" or
        /// "Child_SizeChanged", plus a string value.
        /// </summary>
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;

        /// <summary>
        /// These three stay empty until SetAccessToken runs, so anything reading _originPath before
        /// then sees "".
        /// </summary>
        private string _accessToken = "";
        private string _originPath = "";
        private string _targetDir = "";
        /// <summary>
        /// Type chooses the output form: 0 writes a file with an "_OCR" suffix and reports it, and
        /// 1 writes a .zip and opens it.
        /// </summary>
        public OcrOptions _ocrOptions = new OcrOptions();
        /// <summary>
        /// The same instance is bound to the progress window and assigned to OCRClientHelper, so
        /// status text written by either side shows in one place.
        /// </summary>
        public ProgressContext _progressContext = new ProgressContext();
        
        public OcrDialog()
        {
            InitializeComponent();

        }

        public virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            EventHandler<WPFControlEventArgs> eventHandler = WPFControlEvent;
            eventHandler?.Invoke(this, args);
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Bindings in the XAML resolve against _ocrOptions only after the grid has loaded.
            DataContext = _ocrOptions;
        }

        /// <summary>
        /// Reports the new size as "width/height", for example "400/300". The value is empty when
        /// the sender is not a Grid.
        /// </summary>
        private void Grid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            var controlName = "Child_SizeChanged";
            var resizeVal = "";
            if (sender is Grid)
            {
                Grid item = (Grid)sender;
                resizeVal = item.ActualWidth + "/" + item.ActualHeight;
            }
            
            WPFControlEventArgs args = new WPFControlEventArgs(controlName);
            args.Value = resizeVal;
            FireWPFControlEvent(args);
        }

        /// <summary>
        /// Inserts the typed character into tbTargetPath by hand, replacing any selection. With
        /// "C:\ab", caret 3 and one character selected, typing x gives Remove(3,1) = "C:\b", then
        /// Insert gives "C:\xb", and the caret moves to 4.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = null;
            if (tbTargetPath.IsFocused) tb = tbTargetPath;
            if (tb == null) return;
            var val = tb.Text;
            var ch = CommonHelpers.GetCharFromKey(e.Key);
            // A space result from GetCharFromKey is treated as no character, so nothing is
            // inserted.
            if (ch == ' ') return;
            var cursorIdx = tb.SelectionStart;
            var selLen = tb.SelectionLength;
            if (selLen > 0) val = val.Remove(cursorIdx, selLen);
            val = val.Insert(cursorIdx, ch.ToString());
            tb.Text = val;
            tb.Select(++cursorIdx, 0);
        }

        /// <summary>
        /// Key codes arrive from the host as Windows Forms Keys values. Only Left and Right move
        /// the caret, and Enter and Up are accepted but do nothing.
        /// </summary>
        public void TransferKeyMessage(int key)
        {
            TextBox tb = null;
            if (tbTargetPath.IsFocused) tb = tbTargetPath;
            if (tb == null) return;
            switch (key)
            {
                case (int)Keys.Enter:
                    break;
                case (int)Keys.Left:              //left
                case (int)Keys.Right:              //right
                    var cursorIdx = tb.SelectionStart;
                    if (key == (int)Keys.Left) cursorIdx--;
                    if (key == (int)Keys.Right) cursorIdx++;
                    // Left at position 0 would give -1, so it is held at 0.
                    if (cursorIdx < 0) cursorIdx = 0;
                    tb.Select(cursorIdx, 0);
                    break;
                case (int)Keys.Up:              //up
                    break;
            }
        }

        /// <summary>
        /// Type must be stored before SetTargetPath runs, because the target file name depends on
        /// it. The target folder defaults to the source file's own folder.
        /// </summary>
        public void SetAccessToken(string accessToken, string originPath, int type)
        {
            _accessToken = accessToken;
            _originPath = originPath;
            _ocrOptions.Type = type;
            _targetDir = Path.GetDirectoryName(_originPath);
            SetTargetPath(_targetDir, originPath);
        }

        /// <summary>
        /// For dir "C:\out" and origin "C:\in\a.pdf", Type 0 asks GetUniqueFileName for
        /// "C:\out\a.pdf" with suffix "_OCR". Type 1 asks for "C:\out\a.zip" with no suffix, and
        /// any other type leaves just the folder in the box.
        /// </summary>
        private void SetTargetPath(string dir, string origin)
        {
            var targetFile = dir;
            if(_ocrOptions.Type == 0)
                targetFile = CommonHelpers.GetUniqueFileName(dir + "\\" + Path.GetFileName(origin), "_OCR");
            else if(_ocrOptions.Type == 1)
                targetFile = CommonHelpers.GetUniqueFileName(dir + "\\" + Path.GetFileNameWithoutExtension(origin) + ".zip", "");

            tbTargetPath.Text = targetFile;
        }

        /// <summary>
        /// Every failure path sets the messages, calls CloseInterval and returns, so the success
        /// branch runs only when no exception occurred.
        /// </summary>
        private async void btnExecute_Click(object sender, RoutedEventArgs e)
        {
            // The progress window holds this source and the same source goes to OCRRequestAsync,
            // which is how cancelling from the window reaches the request.
            CancellationTokenSource cts = new CancellationTokenSource();
            var controlName = "btnCancel";
            var value = "";
            WPFControlEventArgs args = new WPFControlEventArgs(controlName);
            args.Value = value;
            // Fires the same "btnCancel" notification as the Cancel button before any work starts.
            FireWPFControlEvent(args);

            WindowProgress progressWindow = new WindowProgress();
            progressWindow._cts = cts;
            progressWindow.Show();
            progressWindow.SetDataContext(_progressContext);
            
            if(_ocrOptions.Type == 0) _progressContext.Title = "AI OCR(광학문자인식)";
            else if(_ocrOptions.Type == 1) _progressContext.Title = "AI 표/그림 인식";

            _progressContext.MainMessage = "AI OCR 서버에 접속하고 있습니다.";
            _progressContext.SubMessage  = "잠시만 기다려주세요.";

            // Read at click time, so manual edits to the box are used.
            var targetPath = tbTargetPath.Text;
            var ocrRes = false;

            try
            {
                // The helper's context is static, so it must be set before the calls below in
                // order for their progress updates to land in this dialog's context.
                OCRClientHelper._progressContext = _progressContext;
                OCRClientHelper.SetLoginTestRequestHeaders(_accessToken);
                ocrRes = await OCRClientHelper.OCRLoginTestAsync();
                if (!ocrRes)
                {
                    _progressContext.MainMessage = "서버 로그인에 실패했습니다.";
                    _progressContext.SubMessage  = "작업 실패.";
                    progressWindow.CloseInterval();
                    return;
                }

                // The source file is checked only after a successful login.
                if (!File.Exists(_originPath))
                {
                    _progressContext.MainMessage = "원본 파일이 존재하지 않습니다.";
                    _progressContext.SubMessage = "작업 실패.";
                    progressWindow.CloseInterval();
                    return;
                }

                OCRClientHelper.SetOcrRequestHeaders(_accessToken, _originPath);
                ocrRes = await OCRClientHelper.OCRRequestAsync(_originPath, targetPath, _ocrOptions.Type, cts);
            }
            catch (WebException ex)
            {
                _progressContext.MainMessage = ex.Message;
                _progressContext.SubMessage = "작업 실패.";
                progressWindow.CloseInterval();
                return;
            }
            catch (TaskCanceledException)
            {
                if (_progressContext.IsCanceledByUser)
                {
                    _progressContext.MainMessage = "사용자에의해 작업이 취소되었습니다.";
                    _progressContext.SubMessage = "작업 취소.";
                    progressWindow.CloseInterval();
                    return;
                }

                _progressContext.MainMessage = "요청 대기 시간이 초과되었습니다. 문서가 크다면 여러개로 나누어서 시도해보기 바랍니다.";
                _progressContext.SubMessage = "작업 실패.";
                progressWindow.CloseInterval();
                return;
            }
            catch (Exception ex)
            {
                _progressContext.MainMessage = ex.Message;
                _progressContext.SubMessage = "작업 실패.";
                progressWindow.CloseInterval();
                return;
            }

            if (ocrRes)
            {
                _progressContext.MainMessage = "작업을 완료했습니다.";
                _progressContext.SubMessage  = "작업 성공.";
                    
                if (_ocrOptions.Type == 0)
                {
                    controlName = "successOCR";
                    value = targetPath;
                    args = new WPFControlEventArgs(controlName);
                    args.Value = value;
                    FireWPFControlEvent(args);
                }
                else if(_ocrOptions.Type == 1)
                {
                    // The .zip output is not reported to the host. It is started directly with
                    // Process.Start.
                    Process.Start(targetPath);
                }
                    
                progressWindow.CloseInterval();
            }
            else
            {
                // MainMessage is left as last set, so any text the helper wrote stays visible, and
                // CloseInterval gets 3000 here unlike the other paths.
                _progressContext.SubMessage  = "작업 실패.";
                progressWindow.CloseInterval(3000);
            }
        }

        private void btnTargetSelect_Click(object sender, RoutedEventArgs e)
        {
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            // Cancelling the folder dialog leaves _targetDir and the box unchanged.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                _targetDir = folderBrowserDialog.SelectedPath;
                SetTargetPath(_targetDir, _originPath);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            var controlName = "btnCancel";
            var value = "";
            WPFControlEventArgs args = new WPFControlEventArgs(controlName);
            args.Value = value;
            FireWPFControlEvent(args);
        }

        /// <summary>
        /// Rebuilds the target from the source file's folder without updating _targetDir. The
        /// length check skips this before SetAccessToken has set a path.
        /// </summary>
        private void cbSameFolder_Checked(object sender, RoutedEventArgs e)
        {
            if (_originPath.Length > 0)
            {
                SetTargetPath(Path.GetDirectoryName(_originPath), _originPath);
            }
        }

        private void tbTargetPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }
    }
}
