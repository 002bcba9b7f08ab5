/*
 * Plays a queued script of chats into ChatViewModel one at a time, waiting each item's Interval in
 * milliseconds before posting it. Items are queued with the Add methods and played by AddStart,
 * which posts the first unposted item and then calls itself again, either directly or from the
 * timer tick, until none remain. Clear stops the current timer and empties the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace WpfControls.ViewModel
{
    public class ChatAdder
    {
        DispatcherTimer timer;
        List<ChatInfo> chatList = new List<ChatInfo>();

        public class ChatInfo
        {
            public ChatInfo(string talker, string message, int interval, CHAT_TYPE type = CHAT_TYPE.TEXT)
            {
                Talker = talker; Message = message; Interval = interval; Type = type;
                Added = false;
            }

            public string Talker { get; set; }
            public string Message { get; set; }
            public int Interval { get; set; }
            public bool Added { get; set; }
            public CHAT_TYPE Type { get; set; }
        }

        private ChatInfo _curChat = null;

        public void AddChat(string talker, string message, int interval)
        {
            chatList.Add(new ChatInfo(talker, message, interval));
        }

        public void AddButton(string talker, string message, int interval)
        {
            chatList.Add(new ChatInfo(talker, message, interval, CHAT_TYPE.BUTTON));
        }

        public void AddSelectPages(string talker, string message, int interval)
        {
            chatList.Add(new ChatInfo(talker, message, interval, CHAT_TYPE.SEL_PAGES));
        }

        /// <summary>
        /// Each Interval counts from the previous post, not from the start: intervals 500, 1000 and
        /// 0 post at 500, 1500 and 1500 ms. A zero or negative interval posts at once and recurses
        /// synchronously. Each positive interval creates a fresh DispatcherTimer, which ticks on
        /// the dispatcher thread that called AddStart.
        /// </summary>
        public void AddStart()
        {
            _curChat = chatList.Where(x => !x.Added).FirstOrDefault();
            if(_curChat != null)
            {
                if (_curChat.Interval > 0)
                {
                    timer = new DispatcherTimer();
                    timer.Interval = TimeSpan.FromMilliseconds(_curChat.Interval);
                    timer.Tick += timer_Tick;
                    timer.Start();
                }
                else
                {
                    _curChat.Added = true;
                    ChatViewModel.AddChat(_curChat.Talker, _curChat.Message, _curChat.Type);
                    AddStart();
                }
            }
        }

        /// <summary>
        /// Stopping the timer first makes it fire only once. The item is marked Added before it is
        /// posted, so the recursive AddStart moves on to the next item.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            _curChat.Added = true;
            ChatViewModel.AddChat(_curChat.Talker, _curChat.Message, _curChat.Type);
            AddStart();
        }

        public void Clear()
        {
            if(timer != null)
                timer.Stop();

            chatList.Clear();
        }
    }
}
