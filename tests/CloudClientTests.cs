/*
 * Runs CloudClientHelper against a local CloudServer in the order the cloud dialog uses it: upload
 * a document, attach side files to its fileId, replace it, download the side files, then delete
 * one. The class fixture starts the server once per class and sets WPFCONTROLS_CLOUD_HOST in its
 * constructor, which xUnit runs before any test constructor. The shared collection keeps these
 * tests from running at the same time as the OCR tests.
 */
using System;
using System.IO;
using System.Threading;
using Stubs;
using WpfControls.Helpers;
using WpfControls.ViewModel;
using Xunit;

namespace WpfControls.Tests
{
    /// <summary>
    /// Starts the stand-in and points the cloud host at it, before anything reads the host.
    /// </summary>
    public sealed class CloudServerFixture : IDisposable
    {
        public readonly CloudServer Server = new CloudServer();

        public CloudServerFixture()
        {
            Environment.SetEnvironmentVariable("WPFCONTROLS_CLOUD_HOST", Server.Address);
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>CloudClientHelper against the cloud server stand-in, in the order CloudDialog calls it.</summary>
    [Collection("servers on 127.0.0.1")]
    public class CloudClientTests : IClassFixture<CloudServerFixture>, IDisposable
    {
        private readonly CloudServer _server;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes into its own folder,
        /// which Dispose deletes with everything in it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public CloudClientTests(CloudServerFixture fixture)
        {
            _server = fixture.Server;
            Directory.CreateDirectory(_folder);
            // The progress context is static. A fresh one keeps a message left by an earlier test
            // from satisfying the SubMessage check.
            CloudClientHelper._progressContext = new ProgressContext();
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string WriteFile(string name, string text)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void UploadReplaceDownloadAndDeleteADocumentWithItsSideFiles()
        {
            Assert.StartsWith("http://127.0.0.1:", PelnoVan.uriHost);
            var cts = new CancellationTokenSource();
            // An empty fileId uploads a new document. The reply carries the id the later calls
            // use, and the non-ASCII name must come back unchanged.
            CloudResponse uploaded = CloudClientHelper.UploadAsync("token", "", WriteFile("문서.pdf", "%PDF-1"), cts).Result;
            Assert.Equal("ACK", uploaded.result);
            string fileId = uploaded.files[0].fileId;
            Assert.Equal("문서.pdf", uploaded.files[0].name);

            // Side files go up under the document's fileId. The downloads below fetch them back by
            // the type names xfdf and bookmark.
            Assert.Equal("ACK", CloudClientHelper.UploadAsync("token", fileId, WriteFile("a.xfdf", "<xfdf/>"), cts).Result.result);
            Assert.Equal("ACK", CloudClientHelper.UploadAsync("token", fileId, WriteFile("a.bookmark", "bookmarks"), cts).Result.result);
            Assert.Equal("ACK", CloudClientHelper.ReplaceAsync("token", fileId, WriteFile("문서.pdf", "%PDF-2")).Result.result);
            // Reads the server's stored copy directly, so this checks that the replacement reached
            // the server and not only that an ACK came back.
            Assert.Equal("%PDF-2", System.Text.Encoding.UTF8.GetString(_server.DocumentData(fileId)));

            string annotPath = Path.Combine(_folder, "down.xfdf"), bmkPath = Path.Combine(_folder, "down.bookmark");
            Assert.True(CloudClientHelper.DownloadFile("token", fileId, "xfdf", annotPath).Result);
            Assert.True(CloudClientHelper.DownloadFile("token", fileId, "bookmark", bmkPath).Result);
            Assert.Equal("<xfdf/>", File.ReadAllText(annotPath));
            Assert.Equal("bookmarks", File.ReadAllText(bmkPath));

            Assert.Equal("ACK", CloudClientHelper.DeleteAsync("token", fileId, "xfdf").Result.result);
            // After the delete, the same download is expected to return false and set the progress
            // sub-message rather than throw.
            Assert.False(CloudClientHelper.DownloadFile("token", fileId, "xfdf", annotPath).Result);
            Assert.Equal("작업 실패.", CloudClientHelper._progressContext.SubMessage);
        }

        [Fact]
        public void ReplacingAnUnknownDocumentIsRefusedWithItsReason()
        {
            // The server's reason for refusing comes back in errorDescription, not as an
            // exception.
            CloudResponse response = CloudClientHelper.ReplaceAsync("token", "no-such-id", WriteFile("b.pdf", "%PDF")).Result;
            Assert.NotEqual("ACK", response.result);
            Assert.Equal("unknown fileId", response.errorDescription);
        }
    }
}
