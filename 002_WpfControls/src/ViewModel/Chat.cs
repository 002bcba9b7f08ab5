/*
 * Holds one chat message as a bindable object and derives display values from it: which side it
 * shows on, which template (text, button or page selector) is visible, the avatar image, whether
 * the talker name is repeated, and a margin. Each plain setter stores its value and raises a
 * change notification under the property's own name. The derived getters read shared state
 * (UserInfo.Name, UserInfo.FigurePath and the static ChatViewModel._chats list) each time a
 * binding asks. They raise no notification of their own, so they reflect that state only as of
 * when they are evaluated.
 */
using System;
using System.Linq;
using System.Windows;
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    /// <summary>
    /// Selects which visual a Chat uses; each value turns on exactly one of the three type
    /// visibilities below.
    /// </summary>
    public enum CHAT_TYPE
    {
        TEXT,
        BUTTON,
        SEL_PAGES
    }

    public class Chat : ObservableObject
    {
        private int _id;
        private string _timestamp;
        private string _talker;
        private string _message;
        private CHAT_TYPE _type;

        public int Id
        {
            get => _id;
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Timestamp
        {
            get => _timestamp;
            set
            {
                _timestamp = value;
                OnPropertyChanged("Timestamp");
            }
        }

        public string Talker
        {
            get => _talker;
            set
            {
                _talker = value;
                OnPropertyChanged("Talker");
            }
        }

        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public CHAT_TYPE Type
        {
            get => _type;
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Starts from the packaged relative image and switches to the absolute path in
        /// UserInfo.FigurePath only for the user's own chats. That path must be an absolute URI
        /// string, or the Uri constructor throws.
        /// </summary>
        public Uri FigureImageUri
        {
            get
            {
                Uri uri = null;
                uri = new Uri("/WpfControls;component/Resources/Images/FigureAI.png", UriKind.Relative);
                if (IsMyChat() == true)
                    uri = new Uri(UserInfo.FigurePath, UriKind.Absolute);

                return uri;
            }
        }

        /// <summary>
        /// Recognises the user's own chat by plain string equality between the talker and
        /// UserInfo.Name, so a name in another case or with extra spaces counts as not mine.
        /// </summary>
        public bool IsMyChat()
        {
            if (_talker == UserInfo.Name)
                return true;

            return false;
        }

        /// <summary>
        /// The received and sent visibilities are exact opposites, so each chat appears on one side
        /// only.
        /// </summary>
        public Visibility ReceivedChatVisibility
        {
            get
            {
                if (IsMyChat() == true)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public Visibility SendChatVisibility
        {
            get
            {
                if (IsMyChat() == true)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility ButtonChatVisibility
        {
            get
            {
                if (Type == CHAT_TYPE.BUTTON)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility SelectPagesVisibility
        {
            get
            {
                if (Type == CHAT_TYPE.SEL_PAGES)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility TextChatVisibility
        {
            get
            {
                if (Type == CHAT_TYPE.TEXT)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides the talker name when the chat whose Id is one less has the same talker, so a run
        /// of messages from one talker shows the name once. Example: chats 3 and 4 both from the AI
        /// give chat 4 Collapsed. Chat 1 finds no Id 0 in a list built by ChatViewModel.AddChat and
        /// stays Visible.
        /// </summary>
        public Visibility TalkerVisibility
        {
            get
            {
                Chat chat = ChatViewModel._chats.Where(x => x.Id == (this.Id - 1)).FirstOrDefault();
                if (chat != null)
                {
                    if (chat.Talker == this.Talker)
                        return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Button chats get a top margin of 5 only when they show the talker name, so a run of
        /// buttons from one talker stacks with no gap. Every other type gets 5 above and 5 below.
        /// All types have a left indent of 50.
        /// </summary>
        public Thickness SendChatMargin
        {
            get
            {
                if (_type == CHAT_TYPE.BUTTON)
                {
                    if (TalkerVisibility == Visibility.Visible)
                    {
                        return new Thickness(50, 5, 0, 0);
                    }
                    else
                    {
                        return new Thickness(50, 0, 0, 0);
                    }
                }
                else
                {
                    return new Thickness(50, 5, 0, 5);
                }
            }
        }

        public Chat()
        {

        }
    }
}
