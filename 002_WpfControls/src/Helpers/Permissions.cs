/*
 * Holds document permission values in static fields shared across the process, with getters and
 * setters, all starting at 0 or false. Only SetOkToPrint and SetIsEncrypted notify listeners,
 * raising PermissionEvent with a null sender, a key string and the new value as text. The
 * annotation, change and watermark setters store silently.
 */
using System;
using System.Windows.Controls;

namespace WpfControls.Helpers
{
    /// <summary>
    /// Summary description for Permissions.
    /// </summary>
    public class Permissions
    {
        static int _okToPrint = 0;
        static int _okToAnnot = 0;
        static int _okToChange = 0;
        static bool _isEncrypted = false;
        static int _nWatermark = 0;

        /// <summary>
        /// Handlers on this static event stay referenced until they unsubscribe.
        /// </summary>
        public static event System.EventHandler<WPFControlEventArgs> PermissionEvent;

        public static int GetOkToAnnot()
        {
            return _okToAnnot;
        }
        public static void SetOkToAnnot(int okToAnnot)
        {
            _okToAnnot = okToAnnot;
        }
        public static int GetOkToChange()
        {
            return _okToChange;
        }
        public static void SetOkToChange(int okToChange)
        {
            _okToChange = okToChange;
        }
        public static int GetOkToPrint()
        {
            return _okToPrint;
        }
        public static void SetOkToPrint(int okToPrint)
        {
            _okToPrint = okToPrint;
            // Arguments are built only when someone is subscribed; SetOkToPrint(1) sends key
            // "OkToPrint" with value "1".
            if (PermissionEvent != null)
            {
                string strOkToPrint = _okToPrint.ToString();
                WPFControlEventArgs eLUEvent = new WPFControlEventArgs("OkToPrint");
                eLUEvent.Value = strOkToPrint;
                PermissionEvent(null, eLUEvent);
            }
        }
        public static void SetIsEncrypted(bool isEncrypted)
        {
            _isEncrypted = isEncrypted;
            if (PermissionEvent != null)
            {
                // bool.ToString gives "True" or "False", capitalized.
                string strVal = _isEncrypted.ToString();
                WPFControlEventArgs eLUEvent = new WPFControlEventArgs("IsEncrypted");
                eLUEvent.Value = strVal;
                PermissionEvent(null, eLUEvent);
            }
        }
        public static bool isEncrypted()
        {
            return _isEncrypted;
        }
        public static void SetNumWatermark(int nNum)
        {
            _nWatermark = nNum;
        }
        public static int GetNumWatermark()
        {
            return _nWatermark;
        }
    }
}
