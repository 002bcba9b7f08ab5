namespace WpfControls.Helpers
{
    /// <summary>
    /// The cloud server's JSON answer: result is "ACK" on success, errorDescription says why not.
    /// </summary>
    public class CloudResponse
    {
        public string result { get; set; }
        public string errorDescription { get; set; }
        public CloudFile[] files { get; set; }
    }

    public class CloudFile
    {
        public string fileId { get; set; }
        public string name { get; set; }
    }
}
