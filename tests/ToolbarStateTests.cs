/*
 * Records the events raised by the static LoginInfo, Permissions and DocumentInfo setters the
 * toolbars listen to. Each test checks which setters raise, with what Name and Value, and in what
 * order. The tests share the static-state collection because this state is process-wide.
 */
using System;
using System.Collections.Generic;
using WpfControls;
using WpfControls.Helpers;
using Xunit;

namespace WpfControls.Tests
{
    [Collection("static state")]
    public class ToolbarStateTests
    {
        /// <summary>
        /// The handler is removed in finally, so a failing act leaves no subscriber on the static
        /// event for later tests. The list keeps events in the order they were raised.
        /// </summary>
        private static List<WPFControlEventArgs> Record(Action<EventHandler<WPFControlEventArgs>> subscribe, Action<EventHandler<WPFControlEventArgs>> unsubscribe, Action act)
        {
            var received = new List<WPFControlEventArgs>();
            EventHandler<WPFControlEventArgs> handler = (s, e) => received.Add(e);
            subscribe(handler);
            try { act(); }
            finally { unsubscribe(handler); }
            return received;
        }

        [Fact]
        public void LoginTypeRaisesTheValueTheToolbarsCompare()
        {
            var received = Record(h => LoginInfo.PelnoVanLoginEvent += h, h => LoginInfo.PelnoVanLoginEvent -= h, () =>
            {
                LoginInfo.LoginType = LoginInfo.LOGIN_TYPE.SUBSCRIBE;
                LoginInfo.LoginType = LoginInfo.LOGIN_TYPE.LOGIN;
                LoginInfo.LoginType = LoginInfo.LOGIN_TYPE.LOGOUT;
            });

            // Each LoginType assignment raises one event whose Value is the lowercase name of the
            // state.
            Assert.Equal(new[] { "subscribe", "login", "logout" }, received.ConvertAll(e => e.Value));
            Assert.All(received, e => Assert.Equal("LoginEvent", e.Name));
            Assert.Equal(LoginInfo.LOGIN_TYPE.LOGOUT, LoginInfo.LoginType);
        }

        [Fact]
        public void PermissionEventFiresForPrintAndEncryptionOnly()
        {
            var received = Record(h => Permissions.PermissionEvent += h, h => Permissions.PermissionEvent -= h, () =>
            {
                Permissions.SetOkToAnnot(1);
                Permissions.SetOkToChange(1);
                Permissions.SetOkToPrint(1);
                Permissions.SetOkToPrint(1);
                Permissions.SetIsEncrypted(true);
            });

            // The Annot and Change setters raise nothing, while OkToPrint raises on every call,
            // even when it repeats the same value. The getters still show that the silent setters
            // took effect.
            Assert.Equal(new[] { "OkToPrint", "OkToPrint", "IsEncrypted" }, received.ConvertAll(e => e.Name));
            Assert.Equal(new[] { "1", "1", "True" }, received.ConvertAll(e => e.Value));
            Assert.True(Permissions.isEncrypted());
            Assert.Equal(1, Permissions.GetOkToAnnot());
        }

        [Fact]
        public void DocumentEventsCarryOpenStateAndCurrentPage()
        {
            var received = Record(h => DocumentInfo.PelnoVanDocumentEvent += h, h => DocumentInfo.PelnoVanDocumentEvent -= h, () =>
            {
                DocumentInfo.IsOpened = true;
                DocumentInfo.NumPages = 12;
                DocumentInfo.CurPage = 7;
                DocumentInfo.IsOpened = false;
            });

            // NumPages raises nothing. Opening and closing both come as DocumentEvent, with opened
            // or closed, and a page change comes as CurPageChanged, with the page number as text.
            Assert.Equal(new[] { "DocumentEvent", "CurPageChanged", "DocumentEvent" }, received.ConvertAll(e => e.Name));
            Assert.Equal(new[] { "opened", "7", "closed" }, received.ConvertAll(e => e.Value));
        }
    }
}
