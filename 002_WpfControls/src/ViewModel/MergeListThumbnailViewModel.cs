/*
 * Holds small bindable models and view models for dialogs. It covers thumbnail items with a loader
 * that fills them from a folder, message-bar items, progress state, and OCR options. Each model
 * derives from ObservableObject, and every setter calls OnPropertyChanged with the property's name
 * even when the value is unchanged. ProgressContext clears its cancel flag whenever its title is
 * set, and OcrOptions derives its title and info text from Type.
 */
using System;
using System.Collections.ObjectModel;
using WpfControls.Helpers;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;
using Forms = System.Windows.Forms;

namespace WpfControls.ViewModel
{
    /// <summary>
    /// SetThumbnailList fills ThumbnailImg and Description for each item it creates.
    /// </summary>
    public class ThumbnailItem : ObservableObject
    {
        #region Property
        private Uri _selectimage;
        public Uri SelectImage
        {
            get { return _selectimage; }
            set
            {
                _selectimage = value;
                OnPropertyChanged("SelectImage");
            }
        }
        private Uri _thumbnailimg;
        public Uri ThumbnailImg
        {
            get { return _thumbnailimg; }
            set
            {
                _thumbnailimg = value;
                OnPropertyChanged("ThumbnailImg");
            }
        }
        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }
        #endregion
    }
    class MergeListThumbnailViewModel
    {
        public ObservableCollection<ThumbnailItem> ThumbnailItems = new ObservableCollection<ThumbnailItem>();

        /// <summary>
        /// Returns how many thumbnails were added. Each direct subfolder of path that contains
        /// bg_pdf_thum.png contributes one item. Its image is that file, and its description is the
        /// folder's last path segment followed by 번; a subfolder ending in \3 yields "3번".
        /// Subfolders without the file are skipped, and nested folders are not searched.
        /// </summary>
        public int SetThumbnailList(string path)
        {
            int ret = 0;
            // The list is cleared before the try block. A failing call therefore leaves it empty
            // or holding only the items added before the exception, and the return value counts
            // exactly those.
            ThumbnailItems.Clear();
            try
            {
                string[] dirlist = Directory.GetDirectories(path);
                if(dirlist.Length > 0)
                {
                    foreach (string v in dirlist)
                    {
                        // The image path is joined with a backslash, so it is built Windows-style,
                        // matching the backslash search below.
                        string findimg = v + @"\" + "bg_pdf_thum.png";
                        if (File.Exists(findimg))
                        {
                            ThumbnailItem temp = new ThumbnailItem();
                            temp.ThumbnailImg = new Uri(findimg, UriKind.Absolute);
                            // If v contains no backslash, LastIndexOf gives -1 and pos becomes 0,
                            // so the whole string is used as the name.
                            int pos = v.LastIndexOf(@"\") + 1;
                            string retString = v.Substring(pos, v.Length - pos);
                            temp.Description = retString + "번";
                            ret++;
                            ThumbnailItems.Add(temp);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Exceptions, such as from a missing or inaccessible path in
                // Directory.GetDirectories, are only written to the console. The caller sees them
                // only as a lower or zero count.
                Console.WriteLine(ex);
            }
            return ret;
        }

        public MergeListThumbnailViewModel()
        {
        }
    }

    public class MessageItem : ObservableObject
    {
        #region Property
        private string _messagestring;
        public string MessageString
        {
            get { return _messagestring; }
            set
            {
                _messagestring = value;
                OnPropertyChanged("MessageString");
            }
        }
        private string _linkmessage;
        public string LinkMessage
        {
            get { return _linkmessage; }
            set
            {
                _linkmessage = value;
                OnPropertyChanged("LinkMessage");
            }
        }
        #endregion
    }
    class MessageBarViewModel
    {
        public MessageBarViewModel()
        {

        }
    }

    public class ProgressContext : ObservableObject
    {
        /// <summary>
        /// Setting Title, even to the same text, also sets IsCanceledByUser to false. Any code that
        /// reads the flag after changing the title sees false until it is set again.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");

                this.IsCanceledByUser = false;  // 진행대화상자 형태바꿀 때 사용자의 취소 플래그를 해제
            }
        }

        public string MainMessage
        {
            get { return _mainMessage; }
            set
            {
                _mainMessage = value;
                OnPropertyChanged("MainMessage");
            }
        }

        public string SubMessage
        {
            get { return _subMessage; }
            set
            {
                _subMessage = value;
                OnPropertyChanged("SubMessage");
            }
        }

        public bool IsCanceledByUser
        {
            get { return _isCanceledByUser; }
            set
            {
                _isCanceledByUser = value;
                OnPropertyChanged("IsCanceledByUser");
            }
        }

        private string _title = "";
        private string _mainMessage = "";
        /// <summary>
        /// SubMessage starts with a waiting text, while Title and MainMessage start empty.
        /// </summary>
        private string _subMessage = "잠시만 기다려주세요.";
        private bool _isCanceledByUser = false;
    }

    public class OcrOptions : ObservableObject
    {
        #region Property
        private string _titleMessage = "";
        public string TitleMessage
        {
            get { return _titleMessage; }
            set
            {
                _titleMessage = value;
                OnPropertyChanged("TitleMessage");
            }
        }
        private string _infoMessage = "";
        public string InfoMessage
        {
            get { return _infoMessage; }
            set
            {
                _infoMessage = value;
                OnPropertyChanged("InfoMessage");
            }
        }
        private int _type = 0;
        /// <summary>
        /// Only 0 and 1 set the two texts. Any other value raises the Type change but keeps
        /// TitleMessage and InfoMessage from the last 0 or 1. The field starts at 0 without running
        /// this setter, so both texts stay empty until Type is assigned.
        /// </summary>
        public int Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
                if (_type == 0)
                {
                    this.TitleMessage = "AI OCR (문자인식)";
                    this.InfoMessage = "이미지나 스캔 문서의 이미지화된 텍스트를 일반 텍스트로 변환하여 편집하거나 검색할 수 있도록 합니다.\r\n\r\n" +
                        "암호화된 서버에서 AI OCR 후 문서를 별도로 저장하지 않습니다.";
                }
                else if (_type == 1)
                {
                    this.TitleMessage = "AI 표/그림 인식";
                    this.InfoMessage = "문서내의 이미지를 탐색하여 일괄적으로 저장할 수 있습니다.\r\n\r\n" +
                        "암호화된 서버에서 AI 표/그림 인식 후 문서를 별도로 저장하지 않습니다.";
                }
            }
        }
        #endregion
    }
    class OcrDialogViewModel
    {
        public OcrDialogViewModel()
        {
        }
    }
}
