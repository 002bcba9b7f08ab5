/*
 * Event-argument types carry data with events. One carries a control name and a mutable value, one
 * a command name and a settable checked flag, and one the handle of the window that lost focus.
 * Names and the handle are fixed at construction; Value and IsChecked stay at their defaults until
 * assigned.
 */
using System;
using System.Diagnostics.Eventing.Reader;

namespace WpfControls
{
    public class WPFControlEventArgs : EventArgs
    {
        private string _name;
        private string _value;

        public WPFControlEventArgs(string name)
        {
            _name = name;
        }

        public string Name { get => _name; }

        public string Value { get => _value; set => _value = value; }
    }

    public class CommandExecuteEventArgs : EventArgs
    {
        private string _name;
        private Boolean _isChecked;

        public CommandExecuteEventArgs(string name)
        {
            _name = name;
        }

        public string Name { get => _name; }
        public Boolean IsChecked { get => _isChecked; set => _isChecked = value; }

    }

    public class GotFocusEventArgs : EventArgs
    {
        private IntPtr _hwndLostFocus;

        public GotFocusEventArgs(IntPtr hwndLostFocus)
        {
            _hwndLostFocus = hwndLostFocus;
        }

        public IntPtr HwndLostFocus { get => _hwndLostFocus; }
    }



}
