/*
 * Wraps calls to a cloud document service over one shared static HttpClient: uploading a file,
 * replacing a stored file, downloading a file to disk, and deleting a stored file. Each call first
 * runs SetBaseAddress, then puts the caller's bearer token on the client's default headers and
 * writes a status line to _progressContext, which must be assigned before any call. Uploads and
 * replaces send the file as multipart form data; responses are read as UTF-8, unescaped and
 * deserialized into CloudResponse.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WpfControls.ViewModel;

namespace WpfControls.Helpers
{
    class CloudClientHelper
    {
        /// <summary>
        /// Shared progress display; every call writes MainMessage to it, so a null value makes each
        /// call throw before any request is sent.
        /// </summary>
        public static ProgressContext _progressContext;

        /// <summary>
        /// One client for all calls, so the Authorization header set by a call stays on every later
        /// request until another call replaces it.
        /// </summary>
        private static readonly HttpClient _client = new HttpClient();
        private static readonly string _baseAddress = PelnoVan.uriHost;
        
        public static void SetBaseAddress()
        {
            // Sets the allowed TLS versions for the whole process, not only this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // HttpClient rejects a BaseAddress change once it has sent a request, so it is
            // assigned only on the first call.
            if (_client.BaseAddress == null)
                _client.BaseAddress = new Uri(_baseAddress);
            _client.DefaultRequestHeaders.Clear();
        }

        public static async Task<CloudResponse> UploadAsync(string token, string fileId, string filePath, CancellationTokenSource cts)
        {
            var result = new CloudResponse();
            var fileInfo = new FileInfo(filePath);
            if (!fileInfo.Exists)
                return result;
            // Lower-cased and without the dot, e.g. "Report.PDF" gives "pdf"; a file with no
            // extension makes Substring(1) throw.
            var extension = fileInfo.Extension.ToLower().Substring(1);
            var fileName = fileInfo.Name;
            SetBaseAddress();

            _progressContext.MainMessage = "lannono 클라우드에 문서를 업로드하고 있습니다.";
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using var request = new MultipartFormDataContent();
            var fileStream = File.OpenRead(filePath);
            var streamContent = new StreamContent(fileStream);
            streamContent.Headers.Add("Content-Type", "application/pdf");
            // Casting each UTF-8 byte to a char puts non-ASCII file names into the header as raw
            // bytes.
            streamContent.Headers.Add("Content-Disposition",
                new string(Encoding.UTF8.GetBytes($@"form-data; name=""{extension}""; filename=""{fileName}""").Select(x => (char)x).ToArray()));
            request.Add(streamContent);
            var url = "api/cloud/upload";
            // The extension picks the endpoint: "xfdf" and "bookmark" go to their own routes with
            // the fileId, anything else to api/cloud/upload, e.g. "a.pdf" posts field "pdf" there.
            if (extension == "xfdf")
                url = $"api/xfdf/upload?fileId={fileId}";
            else if (extension == "bookmark")
                url = $"api/bookmark/upload?fileId={fileId}";
            // A non-success status makes the next line throw HttpRequestException to the caller.
            var response = await _client.PostAsync(url, request, cts.Token);
            response.EnsureSuccessStatusCode();
            if (response.IsSuccessStatusCode)
            {
                var responseData = await response.Content.ReadAsByteArrayAsync();
                var responseString = Encoding.UTF8.GetString(responseData);
                responseString = Regex.Unescape(responseString);
                result = JsonConvert.DeserializeObject<CloudResponse>(responseString);
            }
            return result;
        }

        public static async Task<CloudResponse> ReplaceAsync(string token, string fileId, string filePath)
        {
            var result = new CloudResponse();
            SetBaseAddress();

            _progressContext.MainMessage = "lannono 클라우드에 문서를 자동 저장하고 있습니다.";
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using var request = new MultipartFormDataContent();
            // Holds the file name with its extension; the form field name is always "pdf" whatever
            // the file type.
            var extension = Path.GetFileName(filePath);
            var fileStream = File.OpenRead(filePath);
            var streamContent = new StreamContent(fileStream);
            streamContent.Headers.Add("Content-Type", "application/pdf");
            streamContent.Headers.Add("Content-Disposition",
                new string(Encoding.UTF8.GetBytes($@"form-data; name=""pdf""; filename=""{extension}""").Select(x => (char)x).ToArray()));
            request.Add(streamContent);
            var url = $"api/cloud/replace?fileId={fileId}";
            // Sent without a cancellation token, so a replace can't be cancelled.
            var response = await _client.PostAsync(url, request);
            response.EnsureSuccessStatusCode();
            if (response.IsSuccessStatusCode)
            {
                var responseData = await response.Content.ReadAsByteArrayAsync();
                var responseString = Encoding.UTF8.GetString(responseData);
                responseString = Regex.Unescape(responseString);
                result = JsonConvert.DeserializeObject<CloudResponse>(responseString);
            }
            return result;
        }
        
        public static async Task<bool> DownloadFile(string token, string fileId, string fileType, string filePath)
        {
            var result = false;
            SetBaseAddress();

            _progressContext.MainMessage = "lannono 클라우드에서 문서를 다운로드하고 있습니다.";
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var url = $"api/{fileType}/download";
            // Without a fileId the URL is just api/{fileType}/download.
            if (!string.IsNullOrEmpty(fileId))
                url = $"{url}?fileId={fileId}";
            try
            {
                var response = await _client.GetAsync(url);
                using (response)
                {
                    response.EnsureSuccessStatusCode();
                    if (response.IsSuccessStatusCode)
                    {
                        var responseData = await response.Content.ReadAsByteArrayAsync();
                        // FileMode.Create overwrites any existing file at filePath.
                        using var fs = new FileStream(filePath, FileMode.Create);
                        await fs.WriteAsync(responseData, 0, responseData.Length);
                        result = true;
                    }
                }
            }
            catch(HttpRequestException e)
            {
                _progressContext.MainMessage = e.Message;
                _progressContext.SubMessage = "작업 실패.";
                result = false;
            }
            
            return result;
        }

        public static async Task<CloudResponse> DeleteAsync(string token, string fileId, string fileType)
        {
            var result = new CloudResponse();
            SetBaseAddress();

            _progressContext.MainMessage = "lannono 클라우드에 문서를 삭제하고 있습니다.";
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            var url = $"api/{fileType}/delete";
            var values = new[] { new KeyValuePair<string, string>("fileId", fileId) };

            // The fileId is sent as a form-urlencoded body, not in the query string; error
            // statuses throw to the caller.
            var response = await _client.PostAsync(url, new FormUrlEncodedContent(values));
            using (response)
            {
                response.EnsureSuccessStatusCode();
                if (response.IsSuccessStatusCode)
                {
                    var responseData = await response.Content.ReadAsByteArrayAsync();
                    var responseString = Encoding.UTF8.GetString(responseData);
                    responseString = Regex.Unescape(responseString);
                    result = JsonConvert.DeserializeObject<CloudResponse>(responseString);
                }
            }
            return result;
        }
    }
}
