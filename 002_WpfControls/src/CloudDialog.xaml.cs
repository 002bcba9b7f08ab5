/*
 * A Grid-based control that runs cloud transfers: uploading a PDF with its annotation and bookmark
 * files, replacing an existing cloud PDF and syncing those side files, and downloading annotations
 * and bookmarks. Each operation opens a WindowProgress bound to the shared _progressContext,
 * points CloudClientHelper._progressContext at that same object, and updates its messages as the
 * work proceeds. When the work ends it raises FireWPFControlEvent with a context string and closes
 * the window. The operations are async void, so callers cannot await them and learn the outcome
 * only from that event. Size changes are also reported through the event.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using WpfControls.Helpers;

namespace WpfControls
{
    /// <summary>
    /// CloudDialog.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CloudDialog : Grid
    {
        public CloudDialog()
        {
            this.InitializeComponent();
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {

        }
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            string context = "Child_SizeChanged";
            string value = "";

            // If the sender is not a Grid, the event still fires, with an empty value; an 800 by
            // 600 grid gives "800/600".
            if (sender is Grid)
            {
                Grid _grid = (Grid)sender;

                value = _grid.ActualWidth.ToString() + "/" + _grid.ActualHeight.ToString();
            }

            WPFControlEventArgs _event_args = new WPFControlEventArgs(context);
            _event_args.Value = value;
            this.FireWPFControlEvent(_event_args);
        }

        /// <summary>
        /// The outcome arrives only as a "CloudFileUploaded" event, whose value is the file
        /// descriptor on success and empty on any failure.
        /// </summary>
        public async void UploadFiles(string accessToken, string pdfPath, string annotPath, string bmkPath)
        {
            CancellationTokenSource _cts = new CancellationTokenSource();
            WindowProgress progress = new WindowProgress();
            // The same token source is handed to the progress window and passed to every
            // UploadAsync call below.
            progress._cts = _cts;
            progress.Show();
            progress.SetDataContext(this._progressContext);
            this._progressContext.Title = "에디터온 클라우드";
            this._progressContext.MainMessage = "문서를 클라우드에 올리고 있습니다.";
            this._progressContext.SubMessage = "잠시만 기다려주세요.";

            CloudResponse _response = new CloudResponse();
            string result = "";
            try
            {
                // This is set before the helper calls, so the helper's static field refers to this
                // dialog's context.
                CloudClientHelper._progressContext = this._progressContext;
                // An empty fileId is passed for the PDF; the id the service returns then ties the
                // side files to that upload.
                _response = await CloudClientHelper.UploadAsync(accessToken, "", pdfPath, _cts);

                if (_response.result == "ACK")
                {
                    // On ACK, the first entry of files is used; if files were empty this would
                    // throw and end in the catch block.
                    string _fileId = _response.files[0].fileId;

                    // For fileId "a1" and name "doc.pdf" this yields
                    // "|fileId:a1|fileName:doc.pdf".
                    result = string.Format("|fileId:{0}|fileName:{1}", _response.files[0].fileId, _response.files[0].name);

                    // The results of the two side uploads are ignored, so a non-ACK reply here
                    // still reports success; only an exception clears result.
                    await CloudClientHelper.UploadAsync(accessToken, _fileId, annotPath, _cts);

                    await CloudClientHelper.UploadAsync(accessToken, _fileId, bmkPath, _cts);
                }
            }
            catch (Exception ex)
            {
                this._progressContext.MainMessage = ex.Message;
                this._progressContext.SubMessage = "작업 실패.";
                // If UploadAsync threw, _response is still the empty default, so the message is
                // stored here for the finally block to show.
                _response.errorDescription = ex.Message;
                result = "";
            }
            finally
            {
                _cts.Dispose();

                WPFControlEventArgs _event_args = new WPFControlEventArgs("CloudFileUploaded");

                // An empty result means either a non-ACK response or an exception, whose message
                // the catch block put in the error description shown.
                if (string.IsNullOrEmpty(result))
                {
                    // Without an exception, this shows the error description the service returned
                    // with its non-ACK reply.
                    this._progressContext.MainMessage = _response.errorDescription;
                    this._progressContext.SubMessage = "작업 실패.";
                    _event_args.Value = "";
                }
                else
                {
                    this._progressContext.MainMessage = "작업을 완료했습니다.";
                    this._progressContext.SubMessage = "작업 성공.";
                    _event_args.Value = result;
                }

                this.FireWPFControlEvent(_event_args);

                progress.CloseInterval();
            }
        }

        /// <summary>
        /// Replaces the PDF under an existing fileId, then uploads each side file that exists
        /// locally or deletes its cloud copy, reporting "succeeded" or "failed" in a
        /// "CloudFileReplaced" event.
        /// </summary>
        public async void ReplaceFiles(string accessToken, string fileId, string pdfPath, string annotPath, string bmkPath)
        {
            CancellationTokenSource _cts = new CancellationTokenSource();
            WindowProgress progress = new WindowProgress();
            progress._cts = _cts;
            progress.Show();
            progress.SetDataContext(this._progressContext);
            this._progressContext.Title = "에디터온 클라우드";
            this._progressContext.MainMessage = "문서를 자동 저장하고 있습니다.";
            this._progressContext.SubMessage = "잠시만 기다려주세요.";
            CloudResponse _response = new CloudResponse();

            try
            {
                CloudClientHelper._progressContext = this._progressContext;
                // The token source is not passed to ReplaceAsync, only to the side-file uploads.
                _response = await CloudClientHelper.ReplaceAsync(accessToken, fileId, pdfPath);

                if (_response.result == "ACK")
                {
                    FileInfo _file_info = new FileInfo(annotPath);
                    // A missing local annotation file leads to deleting the cloud "xfdf" copy
                    // instead of uploading.
                    if (_file_info.Exists == true)
                    {
                        await CloudClientHelper.UploadAsync(accessToken, fileId, annotPath, _cts);
                    }
                    else
                    {
                        await CloudClientHelper.DeleteAsync(accessToken, fileId, "xfdf");
                    }

                    _file_info = new FileInfo(bmkPath);
                    if (_file_info.Exists == true)
                    {
                        await CloudClientHelper.UploadAsync(accessToken, fileId, bmkPath, _cts);
                    }
                    else
                    {
                        await CloudClientHelper.DeleteAsync(accessToken, fileId, "bookmark");
                    }
                }
            }
            catch (Exception ex)
            {
                this._progressContext.MainMessage = ex.Message;
                this._progressContext.SubMessage = "작업 실패.";
                // The response is reset so that an exception after a successful PDF replace still
                // reports "failed".
                _response = new CloudResponse();
            }

            // Success needs the PDF replace and both side files; an exception in any of them
            // reports "failed" and keeps its message.
            WPFControlEventArgs _event_args = new WPFControlEventArgs("CloudFileReplaced");
            if (_response.result == "ACK")
            {
                this._progressContext.MainMessage = "작업을 완료했습니다.";
                this._progressContext.SubMessage = "작업 성공.";
                _event_args.Value = "succeeded";
            }
            else
            {
                // After a non-ACK reply without an exception, the messages keep their in-progress
                // text.
                _event_args.Value = "failed";
            }
            // Here the window is closed before the event is raised, the reverse of the other two
            // operations.
            progress.CloseInterval();

            this.FireWPFControlEvent(_event_args);
        }

        /// <summary>
        /// Fetches the "xfdf" and then the "bookmark" file into the given paths; if the first
        /// throws, the second is not attempted.
        /// </summary>
        public async void DownloadAnnots(string accessToken, string fileId, string annotPath, string bmkPath)
        {
            CancellationTokenSource _cts = new CancellationTokenSource();
            WindowProgress progress = new WindowProgress();
            progress._cts = _cts;
            progress.Show();
            progress.SetDataContext(this._progressContext);
            this._progressContext.Title = "에디터온 클라우드";
            this._progressContext.MainMessage = "주석을 다운로드하고 있습니다.";
            this._progressContext.SubMessage = "잠시만 기다려주세요.";

            try
            {
                CloudClientHelper._progressContext = this._progressContext;
                await CloudClientHelper.DownloadFile(accessToken, fileId, "xfdf", annotPath);
                await CloudClientHelper.DownloadFile(accessToken, fileId, "bookmark", bmkPath);
            }
            catch (Exception ex)
            {
                this._progressContext.MainMessage = ex.Message;
                this._progressContext.SubMessage = "작업 실패.";
            }
            finally
            {
                _cts.Dispose();

                WPFControlEventArgs _event_args = new WPFControlEventArgs("CloudFileDownloaded");
                // The value lists both paths whether or not the downloads succeeded, for example
                // "|xfdf:a.xfdf|bmk:a.bmk", so it does not signal failure.
                _event_args.Value = string.Format("|xfdf:{0}|bmk:{1}", annotPath, bmkPath);

                this.FireWPFControlEvent(_event_args);
                progress.CloseInterval();
            }
        }
    }
}
