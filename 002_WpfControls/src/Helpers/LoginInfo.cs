/*
 * Holds the process-wide login state. Every assignment is reported through a static event named
 * "LoginEvent", with the value "subscribe", "login" or "logout".
 */
using System;

namespace WpfControls.Helpers
{
    public class LoginInfo
    {
        public enum LOGIN_TYPE
        {
            LOGOUT,
            LOGIN,
            SUBSCRIBE
        }

        public static event EventHandler<WPFControlEventArgs> PelnoVanLoginEvent;

        private static LOGIN_TYPE loginType;
        public static LOGIN_TYPE LoginType
        {
            get { return loginType; }
            set {
                loginType = value;

                WPFControlEventArgs e = new WPFControlEventArgs("LoginEvent");
                // The event fires on every set, even when the value is unchanged. With no
                // subscribers, only the field changes.
                if (PelnoVanLoginEvent != null)
                {
                    if (loginType == LOGIN_TYPE.SUBSCRIBE)
                        e.Value = "subscribe";
                    else if (loginType == LOGIN_TYPE.LOGIN)
                        e.Value = "login";
                    else
                        e.Value = "logout";

                    // The sender is null because the state is static.
                    PelnoVanLoginEvent(null, e);
                }
            }
        }
    }
}
