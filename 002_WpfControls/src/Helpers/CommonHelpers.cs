/*
 * Static WPF helpers that share no state: depth-first visual-tree searches by type or by name, and
 * an element's position or size relative to an ancestor. They also copy byte arrays or packed
 * resources to disk, parse a fixed-width UTC timestamp into local time, check for digits only, and
 * choose a file name that does not exist yet. The three user32 imports and MapType serve
 * GetCharFromKey. That method must read the keyboard state before calling ToUnicode, so that
 * modifiers such as Shift shape the character.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using DevExpress;


namespace WpfControls.Helpers
{
    class CommonHelpers
    {
        /// <summary>
        /// Pre-order depth-first search: each child is tested before its descendants, and an
        /// earlier sibling's whole subtree is searched before the next sibling. The first hit is
        /// returned, null if none; obj itself is never tested.
        /// </summary>
        public static Childitem FindVisualChild<Childitem>(DependencyObject obj) where Childitem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is Childitem)
                    return (Childitem)child;
                else
                {
                    Childitem childOfChild = FindVisualChild<Childitem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }
        /// <summary>
        /// Same traversal as FindVisualChild, but it matches on the Name value. When the first
        /// child with a matching name is not a T, the as-cast yields null and that null is returned
        /// without searching further.
        /// </summary>
        public static T FindVisualChildByName<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                string controlName = child.GetValue(Control.NameProperty) as string;
                if (controlName == name)
                    return child as T;
                else
                {
                    T result = FindVisualChildByName<T>(child, name);
                    if (result != null)
                        return result;
                }
            }
            return null;
        }
        /// <summary>
        /// Maps the element's top-left corner into parent's coordinates; TransformToVisual throws
        /// if the two do not share a visual tree. An element at (10,20) in parent with ActualWidth
        /// 100 and ActualHeight 40 gives Rect(10,20,100,40). With bMaxSize the size is
        /// MaxWidth/MaxHeight, which stay infinite unless set.
        /// </summary>
        public static Rect GetElementRect(FrameworkElement element, UIElement parent, bool bMaxSize = false)
        {
            GeneralTransform generalTransform = element.TransformToVisual((Visual)parent);
            Point vPoint = generalTransform.Transform(new Point(0.0, 0.0));
            if (bMaxSize) return new Rect(vPoint, new Size(element.MaxWidth, element.MaxHeight));
            else return new Rect(vPoint, new Size(element.ActualWidth, element.ActualHeight));
        }
        /// <summary>
        /// Same transform as GetElementRect but returns only the mapped top-left point.
        /// </summary>
        public static Point GetElementPoint(FrameworkElement element, UIElement parent)
        {
            GeneralTransform generalTransform = element.TransformToVisual((Visual)parent);
            return generalTransform.Transform(new Point(0.0, 0.0));
        }
        /// <summary>
        /// Converts a virtual key, scan code and 256-byte keyboard state into UTF-16 characters in
        /// pwszBuff. It returns -1 for a dead key, 0 for no character, or the count of characters
        /// written.
        /// </summary>
        [DllImport("user32.dll")]
        static public extern int ToUnicode(
            uint wVirtKey,
            uint wScanCode,
            byte[] lpKeyState,
            [Out, MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder pwszBuff,
            int cchBuff,
            uint wFlags);

        [DllImport("user32.dll")]
        static public extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll")]
        static public extern uint MapVirtualKey(uint uCode, MapType uMapType);

        /// <summary>
        /// Values for MapVirtualKey's uMapType; GetCharFromKey uses only MAPVK_VK_TO_VSC.
        /// </summary>
        public enum MapType : uint
        {
            MAPVK_VK_TO_VSC = 0x0,
            MAPVK_VSC_TO_VK = 0x1,
            MAPVK_VK_TO_CHAR = 0x2,
            MAPVK_VSC_TO_VK_EX = 0x3,
        }

        /// <summary>
        /// Writes the byte array to location, creating or truncating the file. The whole
        /// MemoryStream is read in one Read call into a buffer of its full length.
        /// </summary>
        public static void ExtractFileFromResources(byte[] source, string location)
        {
            StreamResourceInfo info = new StreamResourceInfo(new MemoryStream(source), "");
            Stream reader = info.Stream;
            if (null != reader)
            {
                using BinaryReader br = new BinaryReader(reader);
                using FileStream fs = new FileStream(location, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(fs);
                byte[] buffer = new byte[reader.Length];
                reader.Read(buffer, 0, buffer.Length);
                writer.Write(buffer);
                br.Close();
                writer.Close();
                reader.Close();
            }
        }

        public static void ExtractFileFromResources(string filename, string location)
        {
            StreamResourceInfo info = new StreamResourceInfo();
            info = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/" + filename));
            if (null != info)
            {
                Stream reader = info.Stream;
                if (null != reader)
                {
                    using BinaryReader br = new BinaryReader(reader);
                    using FileStream fs = new FileStream(location, FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(fs);
                    byte[] buffer = new byte[reader.Length];
                    reader.Read(buffer, 0, buffer.Length);
                    writer.Write(buffer);
                    br.Close();
                    writer.Close();
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Expects a fixed layout: characters 0-3 are the year, then two each for month, day, hour,
        /// minute and second, and everything from index 14 is milliseconds (0-999). A 14-character
        /// input leaves an empty millisecond part and int.Parse throws FormatException. A shorter
        /// one makes Substring throw.
        /// </summary>
        public static DateTime UtcToLocalTime(string utcStr)
        {
            string strYear = utcStr.Substring(0, 4);
            string strMonth = utcStr.Substring(4, 2);
            string strDay = utcStr.Substring(6, 2);
            string strHour = utcStr.Substring(8, 2);
            string strMinute = utcStr.Substring(10, 2);
            string strSecond = utcStr.Substring(12, 2);
            string strMillisecond = utcStr.Substring(14);
            DateTime dtime = new DateTime(int.Parse(strYear), int.Parse(strMonth),
                        int.Parse(strDay), int.Parse(strHour),
                        int.Parse(strMinute), int.Parse(strSecond),
                        int.Parse(strMillisecond), DateTimeKind.Utc);

            // The value is built with DateTimeKind.Utc so ToLocalTime applies the machine's time
            // zone offset.
            return dtime.ToLocalTime();
        }

        /// <summary>
        /// True when str has no character outside 0-9, so "123" is true, "-1" and "1.5" are false,
        /// and an empty string is true.
        /// </summary>
        public static bool IsTextNumeric(string str)
        {
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("[^0-9]");
            return !reg.IsMatch(str);

        }

        public static char GetCharFromKey(Key key)
        {
            // A space is returned when the key produces no character.
            char result = ' ';
            int virtualKey = KeyInterop.VirtualKeyFromKey(key);
            byte[] keyboardState = new byte[256];

            // Fills the state of all 256 virtual keys, so Shift, Caps Lock and AltGr affect the
            // translated character.
            GetKeyboardState(keyboardState);

            uint scanCode = MapVirtualKey(Convert.ToUInt32(virtualKey), MapType.MAPVK_VK_TO_VSC);
            // Capacity 2 leaves room for two UTF-16 units, such as a surrogate pair or a dead key
            // plus a base character.
            StringBuilder stringBuilder = new StringBuilder(2);

            switch (ToUnicode(Convert.ToUInt32(virtualKey), scanCode, keyboardState, stringBuilder, stringBuilder.Capacity, 0))
            {
                case -1: // Dead key
                    break;
                case 0: // No character mapping
                    break;
                case 1: // Valid ASCII character
                    result = stringBuilder[0];
                    break;
                // Counts above 1 keep only the first character.
                default: // More than one character - return first
                    result = stringBuilder[0];
                    break;
            }
            return result;
        }

        /// <summary>
        /// Tries name+appendName+extension in the same folder, then adds _1, _2 and so on until no
        /// file exists. For "dir/doc.pdf" with "_copy", it tries "doc_copy.pdf", then
        /// "doc_copy_1.pdf". Only existence is checked; no file is created.
        /// </summary>
        public static string GetUniqueFileName(string inputPath, string appendName)
        {
            string pathDir = Path.GetDirectoryName(inputPath);
            string inputFileName = Path.GetFileNameWithoutExtension(inputPath);
            string inputFileEx = Path.GetExtension(inputPath);
            string resultPath = inputPath;
            int index = 1;
            resultPath = System.IO.Path.Combine(pathDir, inputFileName + appendName + inputFileEx);
            while (File.Exists(resultPath))
            {
                //FileName already exists, so add a number to this file
                resultPath = Path.Combine(pathDir, inputFileName + appendName + "_" + index.ToString() + inputFileEx);
                index++;
            }
            return resultPath;
        }
    }
}
