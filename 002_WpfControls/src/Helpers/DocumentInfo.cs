/*
 * Process-wide document state kept in static fields. Setting IsOpened or CurPage raises
 * PelnoVanDocumentEvent with a null sender, while IsSyncCloud and NumPages only store their value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace WpfControls.Helpers
{
    public class DocumentInfo
    {
        public static event EventHandler<WPFControlEventArgs> PelnoVanDocumentEvent;

        private static bool isOpened;
        private static bool isSyncCloud;
        private static int numPages;
        private static int curPage;
        public static bool IsOpened
        {
            get { return isOpened; }
            set {
                // The event fires on every set, even when the value is unchanged, but only when
                // someone has subscribed.
                isOpened = value;

                WPFControlEventArgs e = new WPFControlEventArgs("DocumentEvent");
                if (PelnoVanDocumentEvent != null)
                {
                    // Value is "opened" or "closed", sent under the event name "DocumentEvent".
                    if (isOpened)
                        e.Value = "opened";
                    else
                        e.Value = "closed";

                    PelnoVanDocumentEvent(null, e);
                }
            }

        }
        public static bool IsSyncCloud
        {
            get { return isSyncCloud; }
            set { isSyncCloud = value; }
        }

        public static int NumPages
        {
            get { return numPages; }
            set { numPages = value;  }
        }

        public static int CurPage
        {
            get { return curPage; }
            set {
                curPage = value;

                WPFControlEventArgs e = new WPFControlEventArgs("CurPageChanged");
                if (PelnoVanDocumentEvent != null)
                {
                    // The page number is sent as decimal text under "CurPageChanged", e.g. 7
                    // becomes "7".
                    e.Value = curPage.ToString();

                    PelnoVanDocumentEvent(null, e);
                }

            }
        }
        
    }
}
