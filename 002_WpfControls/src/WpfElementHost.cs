/*
 * Hosts a WPF element in a native child window created by HwndSource. It forwards every
 * keyboard-sink call to that source. A window hook raises GotFocus when the window receives focus.
 * Create must run before any keyboard member is used, because the source exists only from then on.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace WpfControls
{
    /// <summary>
    /// Shows Element in a child window of a native window. It is the keyboard sink the host
    /// forwards keys and tabbing through, and raises GotFocus with the window that lost focus.
    /// </summary>
    public class WpfElementHost : IKeyboardInputSink
    {
        private const int WM_SETFOCUS = 0x0007;

        private HwndSource _hwndSource;
        private UIElement _element;

        public event EventHandler<GotFocusEventArgs> GotFocus;

        public UIElement Element
        {
            get { return _element; }
            set
            {
                _element = value;
                // An element set before Create is only stored. Create attaches it.
                if (_hwndSource != null)
                    _hwndSource.RootVisual = value;
            }
        }

        /// <summary>Creates the child window of parent and returns its HWND.</summary>
        public IntPtr Create(int classStyle, int style, int exStyle, int x, int y, int width, int height, string name, IntPtr parent)
        {
            _hwndSource = new HwndSource(classStyle, style, exStyle, x, y, width, height, name, parent);
            // The hook sees each message before WPF handles it.
            _hwndSource.AddHook(WndProc);
            _hwndSource.RootVisual = _element;
            return _hwndSource.Handle;
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // For WM_SETFOCUS, wParam is the handle of the window that lost focus, and it is
            // passed on as is.
            if (msg == WM_SETFOCUS)
                GotFocus?.Invoke(this, new GotFocusEventArgs(wParam));
            // handled is left false, so WPF still processes the message after the event.
            return IntPtr.Zero;
        }

        private IKeyboardInputSink Sink
        {
            // HwndSource implements IKeyboardInputSink itself. Before Create this is null, and
            // every forwarded call throws.
            get { return _hwndSource; }
        }

        public IKeyboardInputSite KeyboardInputSite
        {
            get { return Sink.KeyboardInputSite; }
            set { Sink.KeyboardInputSite = value; }
        }

        public IKeyboardInputSite RegisterKeyboardInputSink(IKeyboardInputSink sink)
        {
            return Sink.RegisterKeyboardInputSink(sink);
        }

        public bool TranslateAccelerator(ref MSG msg, ModifierKeys modifiers)
        {
            return Sink.TranslateAccelerator(ref msg, modifiers);
        }

        public bool TabInto(TraversalRequest request)
        {
            return Sink.TabInto(request);
        }

        public bool OnMnemonic(ref MSG msg, ModifierKeys modifiers)
        {
            return Sink.OnMnemonic(ref msg, modifiers);
        }

        public bool TranslateChar(ref MSG msg, ModifierKeys modifiers)
        {
            return Sink.TranslateChar(ref msg, modifiers);
        }

        public bool HasFocusWithin()
        {
            return Sink.HasFocusWithin();
        }
    }
}
