/*
 * Client for a remote OCR service built on one shared static HttpClient. SetBaseAddress fixes the
 * server once, and the header setters replace the token, hashdata and author defaults on that
 * client, so every later request carries them. OCRLoginTestAsync posts the JSON credentials to
 * "login". OCRRequestAsync uploads a file as multipart form data, checks the returned body against
 * the SHA-256 hash in the response's hashdata header and saves it to disk. Progress and error text
 * go to _progressContext, which must be assigned before OCRRequestAsync runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WpfControls.ViewModel;

namespace WpfControls.Helpers
{
    public class OCRResponseContent
    {
        public string resultCode { get; set; }
        public string resultMessage { get; set; }

        public OCRResponseContent()
        {

        }
    }

    class OCRClientHelper
    {
        public static ProgressContext _progressContext;
        /// <summary>
        /// A single client serves all calls, so the base address and default headers set on it
        /// apply to every request from any caller.
        /// </summary>
        private static readonly HttpClient _client = new HttpClient();
        /// <summary>
        /// The OCR server; the environment variable WPFCONTROLS_OCR_HOST points it elsewhere, such
        /// as a stand-in on this machine.
        /// </summary>
        private static readonly string _baseAddress = Environment.GetEnvironmentVariable("WPFCONTROLS_OCR_HOST") ?? "http://192.168.0.18:80/";
        private static readonly string _jsonIdPw = "{\"id\":\"<OCR_USER_ID>\",\"pw\":\"<OCR_PASSWORD>\"}";
       

        /// <summary>
        /// HttpClient accepts a BaseAddress only before its first request, so this sets it once and
        /// later calls leave it alone; relative paths such as "login" resolve against it.
        /// </summary>
        public static void SetBaseAddress()
        {
            if (_client.BaseAddress == null)
                _client.BaseAddress = new Uri(_baseAddress);
        }

        /// <summary>
        /// Each hash helper returns SHA-256 as lowercase hex with two digits per byte, so the
        /// result is always 64 characters; a byte of 10 becomes "0a".
        /// </summary>
        public static string GetStringHashData(string plainString)
        {
            SHA256Managed sha256managedHash = new SHA256Managed();
            string hashData = string.Empty;
            byte[] hashBytes = sha256managedHash.ComputeHash(Encoding.UTF8.GetBytes(plainString));

            foreach (byte bytevalue in hashBytes)
            {
                hashData += bytevalue.ToString("x2");
            }
            return hashData;
        }

        public static string GetFileHashData(string filePath)
        {
            using (FileStream fileStream = File.OpenRead(filePath))
            {
                SHA256Managed sha256managedHash = new SHA256Managed();
                string hashData = string.Empty;
                byte[] hashBytes = sha256managedHash.ComputeHash(fileStream);

                foreach (byte bytevalue in hashBytes)
                {
                    hashData += bytevalue.ToString("x2");
                }
                return hashData;
            }
        }

        //PDF 데이터로 해시를 수행합니다.
        public static string GetByteArrayHashData(byte[] bytes)
        {
            SHA256Managed sha256managedHash = new SHA256Managed();
            string hashData = string.Empty;
            byte[] hashBytes = sha256managedHash.ComputeHash(bytes);
            foreach (byte bytevalue in hashBytes)
            {
                hashData += bytevalue.ToString("x2");
            }

            return hashData;
        }

        public static void SetLoginTestRequestHeaders(string token)
        {
            // The hash is taken of the credential JSON, not of the token.
            var hashData = GetStringHashData(_jsonIdPw);
            //기존 헤더를 클리어하고 다시 셋업 합니다.
            _client.DefaultRequestHeaders.Remove("token");
            _client.DefaultRequestHeaders.Remove("hashdata");
            _client.DefaultRequestHeaders.Remove("author");
            //헤더를 추가합니다.
            _client.DefaultRequestHeaders.Add("token", token);
            // Add appends rather than replaces, so the removals above are what keep each header to
            // a single value.
            _client.DefaultRequestHeaders.Add("hashdata", hashData);
            _client.DefaultRequestHeaders.Add("author", "calibration");
        }


        public static void SetOcrRequestHeaders(string token, string filePath)
        {
            // OCRRequestAsync sets no headers itself, so the hashdata sent with an upload is
            // whatever this last computed from filePath.
            var hashData = GetFileHashData(filePath);
            //기존 헤더를 클리어하고 다시 셋업 합니다.
            _client.DefaultRequestHeaders.Remove("token");
            _client.DefaultRequestHeaders.Remove("hashdata");
            _client.DefaultRequestHeaders.Remove("author");
            //헤더를 추가합니다.
            _client.DefaultRequestHeaders.Add("token", token);
            _client.DefaultRequestHeaders.Add("hashdata", hashData);
            _client.DefaultRequestHeaders.Add("author", "calibration");

        }

        public static async Task<bool> OCRLoginTestAsync()
        {
            bool result = false;
            string html;

            SetBaseAddress();


            var httpContent = new StringContent(_jsonIdPw, Encoding.UTF8, "application/json");
            var httpResponse = await _client.PostAsync("login", httpContent);

            // EnsureSuccessStatusCode throws on a non-success status, so this method either
            // returns true or throws.
            httpResponse.EnsureSuccessStatusCode();
            if(httpResponse.IsSuccessStatusCode)
            {
                html = await httpResponse.Content.ReadAsStringAsync();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// type 1 selects "detectron/editor" with a zip result, and any other value selects
        /// "ocr/editor" with a PDF result. Cancelling cts ends the call in an exception rather than
        /// a false return.
        /// </summary>
        public static async Task<bool> OCRRequestAsync(string originPath, string targetPath,int type , CancellationTokenSource cts)
        {
            var success = false;
            SetBaseAddress();

            _progressContext.MainMessage = "암호화된 서버에서 Ai OCR 중입니다. 문서 크기에 따라 작업이 오래 걸릴 수 있습니다.";
            if (type == 1)
                _progressContext.MainMessage = "암호화된 서버에서 표/그림 인식 중입니다. 문서 크기에 따라 작업이 오래 걸릴 수 있습니다.";

            var formDataContent = new MultipartFormDataContent();
            try
            {
                string jsonContentStr;
                jsonContentStr = "{\"fileTy\":\"pdf\", \"detctTy\":\"ct\", \"resultTy\":\"pdf\"}";
                if (type == 1)
                    jsonContentStr = "{\"fileTy\":\"pdf\", \"detctTy\":\"ct\", \"resultTy\":\"zip\"}";

                Byte[] jsonBytes = Encoding.UTF8.GetBytes(jsonContentStr);
                // The options JSON goes in a part named "data" and the file in a part named
                // "atchmnfl", each with a filename in its Content-Disposition.
                var jsonBytesContent = new StreamContent(new MemoryStream(jsonBytes));
                jsonBytesContent.Headers.Add("Content-Disposition", "form-data; name=\"data\"; filename=\"data\"");
                formDataContent.Add(jsonBytesContent);

                // The stream becomes part of the form, and disposing the form in the finally block
                // releases it.
                FileStream fileStream = File.OpenRead(originPath);
                var fileContent = new StreamContent(fileStream);
                fileContent.Headers.Add("Content-Type", "application/octet-stream");
                fileContent.Headers.Add("Content-Disposition", "form-data; name=\"atchmnfl\"; filename=\"atchmnfl\"");
                formDataContent.Add(fileContent);
                
                string httpURL = "ocr/editor";
                if (type == 1)
                    httpURL = "detectron/editor";

                var httpResponse = await _client.PostAsync(httpURL, formDataContent, cts.Token);

                httpResponse.EnsureSuccessStatusCode();
                if (httpResponse.IsSuccessStatusCode)
                {
                    byte[] responseContent = await httpResponse.Content.ReadAsByteArrayAsync();
                    // Any "application/" media type is treated as the result file and "text/html"
                    // as a server error message; any other type returns false with no message set.
                    if (httpResponse.Content.Headers.ContentType.MediaType.IndexOf("application/") > -1)
                    {
                        // GetValues throws when the header is absent, so a file reply without
                        // hashdata ends in an exception.
                        var responseHashString = httpResponse.Headers.GetValues("hashdata").FirstOrDefault();
                        var verifyHashString = OCRClientHelper.GetByteArrayHashData(responseContent);
                        // The comparison is ordinal against lowercase hex, so the server's hash
                        // must also be lowercase; on a mismatch nothing is written.
                        if (responseHashString!= verifyHashString)
                        {
                            _progressContext.MainMessage = "응답파일 해시검증이 실패했습니다.";
                            return false;
                        }
                        else
                        {
                            File.WriteAllBytes(targetPath, responseContent);
                            success = true;
                        }
                     }
                else if (httpResponse.Content.Headers.ContentType.MediaType.IndexOf("text/html") > -1)
                    {
                        var responseStr = Encoding.UTF8.GetString(responseContent);
                        // Escape sequences such as \n in the body become real characters before
                        // the text is shown.
                        responseStr = Regex.Unescape(responseStr);


                        _progressContext.MainMessage = "서버에서 다음과 같은 오류를 발생했습니다.\n" + responseStr;
                    }
                }
            }
            finally
            {
                formDataContent.Dispose();
            }

            return success;
        }
    }
}
