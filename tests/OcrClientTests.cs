/*
 * Drives OCRClientHelper against a local OcrServer, or against a one-shot HttpListener. The tests
 * cover login, recognition into a PDF or a zip, a reply whose hashdata doesn't match, and a server
 * refusal. The class fixture picks a free address and sets WPFCONTROLS_OCR_HOST before any test
 * constructor runs. Each test then opens and disposes its own listener on that address, and the
 * shared collection keeps them from running at once.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Stubs;
using WpfControls.Helpers;
using WpfControls.ViewModel;
using Xunit;

namespace WpfControls.Tests
{
    /// <summary>Picks the OCR server's address on 127.0.0.1 before anything reads it.</summary>
    public sealed class OcrAddressFixture
    {
        public readonly string Address;

        public OcrAddressFixture()
        {
            // HttpListener prefixes must end with a slash, so one is added to the free address.
            Address = HttpStub.FreeAddress() + "/";
            Environment.SetEnvironmentVariable("WPFCONTROLS_OCR_HOST", Address);
        }
    }

    /// <summary>OCRClientHelper as OcrDialog calls it, against the OCR server stand-in.</summary>
    [Collection("servers on 127.0.0.1")]
    public class OcrClientTests : IClassFixture<OcrAddressFixture>, IDisposable
    {
        private readonly string _address;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string _originPath;
        private readonly string _targetPath;

        public OcrClientTests(OcrAddressFixture fixture)
        {
            _address = fixture.Address;
            Directory.CreateDirectory(_folder);
            _originPath = Path.Combine(_folder, "origin.pdf");
            _targetPath = Path.Combine(_folder, "target.pdf");
            File.WriteAllText(_originPath, "%PDF-1.4 scanned");
            OCRClientHelper._progressContext = new ProgressContext();
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void LoginThenRecognitionWritesTheResult()
        {
            using (new OcrServer(_address))
            {
                OCRClientHelper.SetLoginTestRequestHeaders("token");
                Assert.True(OCRClientHelper.OCRLoginTestAsync().Result);

                OCRClientHelper.SetOcrRequestHeaders("token", _originPath);
                // The server returns a PDF only for resultTy pdf on ocr/editor, and it returns the
                // upload itself. Mode 0 must therefore ask for that, and the result must equal the
                // origin byte for byte.
                Assert.True(OCRClientHelper.OCRRequestAsync(_originPath, _targetPath, 0, new CancellationTokenSource()).Result);
                Assert.Equal(File.ReadAllBytes(_originPath), File.ReadAllBytes(_targetPath));

                Assert.True(OCRClientHelper.OCRRequestAsync(_originPath, _targetPath, 1, new CancellationTokenSource()).Result);
                // Zip files begin with PK. The server answers with a zip only on detectron/editor,
                // so mode 1 must ask for it there.
                Assert.Equal("PK", Encoding.ASCII.GetString(File.ReadAllBytes(_targetPath), 0, 2));
            }
        }

        [Fact]
        public void ReplyWithAnotherHashIsRefusedAndNothingIsWritten()
        {
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(_address);
                listener.Start();
                // Serves exactly one request with a PDF whose hashdata header doesn't match its
                // body. Turning KeepAlive off and calling Close end the exchange, so the client
                // receives a complete reply.
                listener.BeginGetContext(ar =>
                {
                    HttpListenerContext context = listener.EndGetContext(ar);
                    context.Response.KeepAlive = false;
                    context.Response.ContentType = "application/pdf";
                    context.Response.Headers["hashdata"] = "0";
                    byte[] data = Encoding.ASCII.GetBytes("%PDF-tampered");
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.Close();
                }, null);

                OCRClientHelper.SetOcrRequestHeaders("token", _originPath);
                Assert.False(OCRClientHelper.OCRRequestAsync(_originPath, _targetPath, 0, new CancellationTokenSource()).Result);
            }
            // A reply that fails the hash check must leave no target file behind and must report
            // the hash failure as the main message.
            Assert.False(File.Exists(_targetPath));
            Assert.Equal("응답파일 해시검증이 실패했습니다.", OCRClientHelper._progressContext.MainMessage);
        }

        [Fact]
        public void ServerErrorReachesTheProgressMessage()
        {
            using (new OcrServer(_address))
            {
                // An empty token makes the server refuse with text/html. The client is expected to
                // put that reason after a fixed prefix and a newline in MainMessage.
                OCRClientHelper.SetOcrRequestHeaders("", _originPath);
                Assert.False(OCRClientHelper.OCRRequestAsync(_originPath, _targetPath, 0, new CancellationTokenSource()).Result);
            }
            Assert.False(File.Exists(_targetPath));
            Assert.Equal("서버에서 다음과 같은 오류를 발생했습니다.\ntoken is missing", OCRClientHelper._progressContext.MainMessage);
        }
    }
}
