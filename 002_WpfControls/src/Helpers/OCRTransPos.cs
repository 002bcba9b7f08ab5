namespace WpfControls.Helpers
{
    /// <summary>
    /// uriHost is read once when the type initializes, so later changes to the variable are not
    /// seen.
    /// </summary>
    public class PelnoVan
    {
        /// <summary>
        /// The cloud server; the environment variable WPFCONTROLS_CLOUD_HOST points it elsewhere,
        /// such as a stand-in on this machine.
        /// </summary>
        public static readonly string uriHost = System.Environment.GetEnvironmentVariable("WPFCONTROLS_CLOUD_HOST") ?? "https://portal.example";
    }

    /// <summary>
    /// Process-wide static user details. Setting them raises no change notification.
    /// </summary>
    public class UserInfo
    {
        private static string _name;
        private static string _figurePath;


        public static string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static string FigurePath
        {
            get { return _figurePath; }
            set { _figurePath = value; }
        }
    }
}
