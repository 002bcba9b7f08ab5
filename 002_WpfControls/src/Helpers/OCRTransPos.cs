namespace WpfControls.Helpers
{
    public class PelnoVan
    {
        public static readonly string uriHost = "https://portal.example";
    }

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
