/*
 * Drives a scripted assistant conversation. Static methods react to user choices by trimming
 * trailing button or page-selector chats, queueing new lines on the shared ChatAdder and starting
 * playback, which adds to the static _chats collection. Each handler clears the adder before
 * queueing, so a script still playing is dropped in favour of the new one. Summary and translation
 * requests first check that the document is open and synced to the cloud; if not, the adder plays
 * instructions and choices instead of the range menu.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using WpfControls.Helpers;
using System.Windows.Threading;

namespace WpfControls.ViewModel
{
    public class ChatViewModel
    {
        private static readonly string talkerAI = "다따베리";
        public static ObservableCollection<Chat> _chats = new ObservableCollection<Chat>();
        public static ChatAdder _chatAdder = new ChatAdder();
        public static TextRange _textRange = new TextRange();


        /// <summary>
        /// Ids run from 1 in insertion order (Count + 1), which Chat.TalkerVisibility uses to find
        /// the previous chat. The timestamp is the current UTC time in whole Unix seconds, stored
        /// as a string.
        /// </summary>
        public static void AddChat(string talker, string message, CHAT_TYPE type)
        {
            Chat chat = new Chat();
            chat.Id = _chats.Count + 1;
            chat.Talker = talker;
            chat.Message = message;
            DateTimeOffset dateTime = new DateTimeOffset(DateTime.UtcNow.ToUniversalTime());
            chat.Timestamp = dateTime.ToUnixTimeSeconds().ToString();
            chat.Type = type;

            _chats.Add(chat);
        }

        public static void LoadChats(string json)
        {

        }

        /// <summary>
        /// Walks back from the end and removes chats until it meets a TEXT chat, so only the
        /// trailing run of button and page-selector chats is removed. Example: TEXT, TEXT, BUTTON,
        /// BUTTON leaves TEXT, TEXT. An empty list, or one whose last item is TEXT, loses nothing.
        /// </summary>
        private static void RemovePrevControlChats()
        {
            for (int i = _chats.Count - 1; i >= 0; i--)
            {
                if (_chats[i].Type == CHAT_TYPE.TEXT)
                    return;

                _chats.RemoveAt(i);
            }
        }

        /// <summary>
        /// Runs only on an empty conversation, so a call made after any chat exists does nothing.
        /// </summary>
        public static void SayHello()
        {
            if (_chats.Count > 0)
                return;

            _chatAdder.Clear();
            _chatAdder.AddChat(talkerAI, "안녕하세요?\n" + talkerAI + " 입니다.", 500);
            _chatAdder.AddChat(talkerAI, "저는 다음과 같은 일을 할수 있습니다.\n1. 문서 요약\n2. 문서 번역", 1000);
            _chatAdder.AddChat(talkerAI, "무엇을 도와드릴까요?", 500);
            _chatAdder.AddButton(UserInfo.Name, "1. 문서 요약", 1000);
            _chatAdder.AddButton(UserInfo.Name, "2. 문서 번역", 0);
            _chatAdder.AddStart();
        }

        /// <summary>
        /// When the document is not ready, queues the explanation and three choices after whatever
        /// the caller already queued and starts playback itself, so callers must return without
        /// starting it again. When the document is ready, it queues nothing.
        /// </summary>
        private static bool CheckDocumentReady()
        {
            if (DocumentInfo.IsOpened == true && DocumentInfo.IsSyncCloud == true)
                return true;

            _chatAdder.AddChat(talkerAI, "AI 작업을 위해서는 문서가 \"에디터온 클라우드\"에 자동 저장되어야 합니다.", 1000);
            _chatAdder.AddChat(talkerAI, "문서를 자동 저장하는 방법은 \"에디터온 클라우드\"에서 문서를 열거나, 사용자 PC에 있는 문서를 열고 \"클라우드 자동 저장\" 버튼을 누르면 됩니다.", 1000);
            _chatAdder.AddButton(UserInfo.Name, "1. 에디터온 클라우드 열기", 1000);
            _chatAdder.AddButton(UserInfo.Name, "2. 현재 문서를 클라우드에 올리고 자동 저장하기", 0);
            _chatAdder.AddButton(UserInfo.Name, "3. PC에서 문서를 열어서 클라우드에 올리고 자동 저장하기", 0);
            _chatAdder.AddStart();

            return false;
        }

        /// <summary>
        /// Does nothing unless both flags are set. When they are, it swaps the trailing choices for
        /// a confirmation and the main menu.
        /// </summary>
        public static void CheckReadyToWork()
        {
            if (DocumentInfo.IsOpened == true && DocumentInfo.IsSyncCloud == true)
            {
                RemovePrevControlChats();

                _chatAdder.Clear();
                _chatAdder.AddChat(talkerAI, "문서가 클라우드에 자동 저장되었습니다.", 500);
                _chatAdder.AddChat(talkerAI, "무엇을 도와드릴까요?", 500);
                _chatAdder.AddButton(UserInfo.Name, "1. 문서 요약", 1000);
                _chatAdder.AddButton(UserInfo.Name, "2. 문서 번역", 0);
                _chatAdder.AddStart();
            }
        }

        /// <summary>
        /// The user's own request is queued with interval 0 before the readiness check, so it
        /// appears immediately in whichever branch calls AddStart.
        /// </summary>
        public static void CommandSummary()
        {
            RemovePrevControlChats();

            _chatAdder.Clear();
            _chatAdder.AddChat(UserInfo.Name, "문서를 요약 해줘.", 0);

            if (CheckDocumentReady() == false)
                return;

            _chatAdder.AddChat(talkerAI, "네, 요약할 범위를 정해주세요.", 1000);
            _chatAdder.AddButton(UserInfo.Name, "1. 문서 전체", 1000);
            _chatAdder.AddButton(UserInfo.Name, "2. 페이지 지정", 0);
            _chatAdder.AddButton(UserInfo.Name, "3. 문서에서 직접 선택하기", 0);
            _chatAdder.AddStart();
        }

        public static void RangeAllDocument()
        {
            RemovePrevControlChats();

            _chatAdder.Clear();
            _chatAdder.AddChat(UserInfo.Name, "문서 전체", 0);
            _chatAdder.AddChat(talkerAI, "네, 문서 전체로 범위를 지정하였습니다.", 1000);
            _chatAdder.AddStart();
        }

        public static void RangeSelectPages()
        {
            RemovePrevControlChats();

            _chatAdder.Clear();
            _chatAdder.AddChat(UserInfo.Name, "페이지 지정", 0);
            _chatAdder.AddChat(talkerAI, "네, 페이지를 지정해 주세요.", 1000);
            _chatAdder.AddSelectPages(UserInfo.Name, "", 500);
            _chatAdder.AddStart();
        }

        public static void RangeSelectTexts()
        {
            RemovePrevControlChats();

            _chatAdder.Clear();
            _chatAdder.AddChat(UserInfo.Name, "문서에서 직접 선택하기", 0);
            _chatAdder.AddChat(talkerAI, "화면에서 마우스를 드래그하여 텍스트를 선택해주세요.", 1000);
            _chatAdder.AddStart();
        }

        public static void CommandTranslate()
        {
            RemovePrevControlChats();

            _chatAdder.Clear();
            _chatAdder.AddChat(UserInfo.Name, "문서를 번역 해줘.", 0);

            if (CheckDocumentReady() == false)
                return;

            _chatAdder.AddChat(talkerAI, "네, 번역할 범위를 정해주세요.", 1000);
            _chatAdder.AddButton(UserInfo.Name, "1. 문서 전체", 1000);
            _chatAdder.AddButton(UserInfo.Name, "2. 페이지 지정", 0);
            _chatAdder.AddButton(UserInfo.Name, "3. 문서에서 직접 선택하기", 0);
            _chatAdder.AddStart();
        }
    }
}
