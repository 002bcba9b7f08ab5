/*
 * Routes a managed control's events to native callbacks for three event kinds: WPFControlEvent,
 * CommandExecute and GotFocus. Each kind has the same set of routines. One sets up a native bridge
 * by pinning a new ManagedEventReceiver in its first int32 and clearing its callback. One tears
 * the bridge down. One copies a callback. One hands out a handle to an EventHandler bound to the
 * receiver. One dispatches an event to the callback. The receiver's handlers call back into the
 * dispatch routine of their own kind. The keyboard routines at the end copy a native message and
 * forward it to a keyboard sink.
 */
using System;
using System.Runtime.InteropServices;

using int32_t = System.Int32;

/// <summary>
/// The managed object that a bridge's handle targets: the control's event reaches it, and it
/// hands the event on to the bridge that created it.
/// </summary>
internal sealed unsafe class ManagedEventReceiver
{
    /// <summary>
    /// Address of the native bridge this receiver was created for, fixed at construction.
    /// </summary>
    private readonly IntPtr _bridge;

    internal ManagedEventReceiver(void* bridge)
    {
        _bridge = new IntPtr(bridge);
    }

    internal void OnWPFControlEvent(object sender, WpfControls.WPFControlEventArgs e)
    {
        // The stored address is cast to the bridge type of this event, so a receiver made by lo or
        // nw must not be subscribed here. The same holds for the other two handlers.
        Module1.kr((WPFControlEventBridge*)_bridge, e);
    }

    internal void OnCommandExecute(object sender, WpfControls.CommandExecuteEventArgs e)
    {
        Module1.md((CommandExecuteEventBridge*)_bridge, e);
    }

    internal void OnGotFocus(object sender, WpfControls.GotFocusEventArgs e)
    {
        Module1.oi((GotFocusEventBridge*)_bridge, e);
    }
}

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal unsafe delegate void WPFControlEventCallback(CWPFControlEventArgsProxy* args);

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal unsafe delegate void CommandExecuteCallback(CCommandExecuteEventArgsProxy* args);

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal unsafe delegate void GotFocusCallback(CGotFocusEventArgsProxy* args);

internal unsafe partial class Module1
{
    /// <summary>
    /// Set up before the bridge is used. Until a callback is stored at +8, kr returns without doing
    /// anything.
    /// </summary>
    internal static WPFControlEventBridge* ju(WPFControlEventBridge* self)
    {
        // The handle keeps the receiver alive while only native memory refers to it. Only its low
        // 32 bits are stored in the first int32.
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new ManagedEventReceiver(self));
        *(int32_t*)self = (int32_t)ptr;
        ((std.WPFControlEventCallbackPtrBase*)((byte*)self + 8))->function = null;
        return self;
    }

    internal static void ko(WPFControlEventBridge* self)
    {
        // The callback is cleared before the receiver slot at +0 is passed to km.
        kx((std.WPFControlEventCallbackPtrBase*)((byte*)self + 8));
        km((msclr.gcroot_auto*)self);
    }

    internal static void kw(std.WPFControlEventCallbackPtrBase* self, std.WPFControlEventCallbackPtrBase* source)
    {
        // Copies only the function pointer. Both bridges then call the same native function.
        self->function = source->function;
    }

    internal static void kx(std.WPFControlEventCallbackPtrBase* self)
    {
        self->function = null;
    }

    /// <summary>
    /// Gives the host the handler that it subscribes to a control's WPFControlEvent: it reaches
    /// this bridge's receiver. Each call holds a new delegate, equal to the others, so any of them
    /// unsubscribes.
    /// </summary>
    internal static CWPFControlEventHandlerProxy* kq(WPFControlEventBridge* self, CWPFControlEventHandlerProxy* result)
    {
        // The +0 slot must hold a ManagedEventReceiver, as ju puts there, or this cast throws.
        ManagedEventReceiver receiver = (ManagedEventReceiver)kn((msclr.gcroot_auto*)self);
        // A new handle is allocated on every call and written into result. Whoever receives result
        // holds that handle.
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new EventHandler<WpfControls.WPFControlEventArgs>(receiver.OnWPFControlEvent));
        *(int32_t*)result = (int32_t)ptr;
        return result;
    }

    /// <summary>
    /// Calls the callback at +8, if any, with the args wrapped in a proxy that lives for the call.
    /// </summary>
    internal static void kr(WPFControlEventBridge* self, WpfControls.WPFControlEventArgs args)
    {
        void* function = ((std.WPFControlEventCallbackPtrBase*)((byte*)self + 8))->function;
        // Events that arrive before a callback is set, or after ko cleared it, are dropped.
        if (function == null)
            return;
        CWPFControlEventArgsProxy proxy;
        *(int32_t*)&proxy = (int32_t)(IntPtr)GCHandle.Alloc(args);
        try
        {
            // The delegate wraps the raw pointer with the Cdecl convention that
            // WPFControlEventCallback declares.
            Marshal.GetDelegateForFunctionPointer<WPFControlEventCallback>(new IntPtr(function))(&proxy);
        }
        finally
        {
            // Runs whether or not the callback throws, so the proxy is always passed to vf after
            // the call.
            vf(&proxy);
        }
    }

    /// <summary>
    /// Same setup as ju, for the CommandExecute bridge.
    /// </summary>
    internal static CommandExecuteEventBridge* lo(CommandExecuteEventBridge* self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new ManagedEventReceiver(self));
        *(int32_t*)self = (int32_t)ptr;
        ((std.CommandExecuteCallbackPtrBase*)((byte*)self + 8))->function = null;
        return self;
    }

    internal static void ma(CommandExecuteEventBridge* self)
    {
        mj((std.CommandExecuteCallbackPtrBase*)((byte*)self + 8));
        km((msclr.gcroot_auto*)self);
    }

    internal static void mi(std.CommandExecuteCallbackPtrBase* self, std.CommandExecuteCallbackPtrBase* source)
    {
        self->function = source->function;
    }

    internal static void mj(std.CommandExecuteCallbackPtrBase* self)
    {
        self->function = null;
    }

    internal static CCommandExecuteEventHandlerProxy* mc(CommandExecuteEventBridge* self, CCommandExecuteEventHandlerProxy* result)
    {
        ManagedEventReceiver receiver = (ManagedEventReceiver)kn((msclr.gcroot_auto*)self);
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new EventHandler<WpfControls.CommandExecuteEventArgs>(receiver.OnCommandExecute));
        *(int32_t*)result = (int32_t)ptr;
        return result;
    }

    /// <summary>
    /// Same dispatch as kr. The proxy is passed to mt afterwards.
    /// </summary>
    internal static void md(CommandExecuteEventBridge* self, WpfControls.CommandExecuteEventArgs args)
    {
        void* function = ((std.CommandExecuteCallbackPtrBase*)((byte*)self + 8))->function;
        if (function == null)
            return;
        CCommandExecuteEventArgsProxy proxy;
        *(int32_t*)&proxy = (int32_t)(IntPtr)GCHandle.Alloc(args);
        try
        {
            Marshal.GetDelegateForFunctionPointer<CommandExecuteCallback>(new IntPtr(function))(&proxy);
        }
        finally
        {
            mt(&proxy);
        }
    }

    /// <summary>
    /// Same setup as ju, for the GotFocus bridge.
    /// </summary>
    internal static GotFocusEventBridge* nw(GotFocusEventBridge* self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new ManagedEventReceiver(self));
        *(int32_t*)self = (int32_t)ptr;
        ((std.GotFocusCallbackPtrBase*)((byte*)self + 8))->function = null;
        return self;
    }

    internal static void of(GotFocusEventBridge* self)
    {
        oq((std.GotFocusCallbackPtrBase*)((byte*)self + 8));
        km((msclr.gcroot_auto*)self);
    }

    internal static void op(std.GotFocusCallbackPtrBase* self, std.GotFocusCallbackPtrBase* source)
    {
        self->function = source->function;
    }

    internal static void oq(std.GotFocusCallbackPtrBase* self)
    {
        self->function = null;
    }

    internal static CGotFocusEventHandlerProxy* oh(GotFocusEventBridge* self, CGotFocusEventHandlerProxy* result)
    {
        ManagedEventReceiver receiver = (ManagedEventReceiver)kn((msclr.gcroot_auto*)self);
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new EventHandler<WpfControls.GotFocusEventArgs>(receiver.OnGotFocus));
        *(int32_t*)result = (int32_t)ptr;
        return result;
    }

    /// <summary>
    /// Same dispatch as kr. The proxy is passed to om afterwards.
    /// </summary>
    internal static void oi(GotFocusEventBridge* self, WpfControls.GotFocusEventArgs args)
    {
        void* function = ((std.GotFocusCallbackPtrBase*)((byte*)self + 8))->function;
        if (function == null)
            return;
        CGotFocusEventArgsProxy proxy;
        *(int32_t*)&proxy = (int32_t)(IntPtr)GCHandle.Alloc(args);
        try
        {
            Marshal.GetDelegateForFunctionPointer<GotFocusCallback>(new IntPtr(function))(&proxy);
        }
        finally
        {
            om(&proxy);
        }
    }

    /// <summary>
    /// The bool is marshalled as one byte for the native caller. vx and vy do the same.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vv(KeyboardInputSinkBridge* self, tagMSG* pMsg, Interop.ModifierKeys modifiers)
    {
        System.Windows.Interop.MSG msg = vn(pMsg);
        // The flag values of Interop.ModifierKeys match WPF's, so the cast keeps combinations. For
        // example, Control|Shift is 6 on both sides. Any change the sink makes to msg stays in the
        // local copy; pMsg is not updated.
        return vt(self).OnMnemonic(ref msg, (System.Windows.Input.ModifierKeys)modifiers);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vx(KeyboardInputSinkBridge* self, tagMSG* pMsg, Interop.ModifierKeys modifiers)
    {
        System.Windows.Interop.MSG msg = vn(pMsg);
        return vt(self).TranslateAccelerator(ref msg, (System.Windows.Input.ModifierKeys)modifiers);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vy(KeyboardInputSinkBridge* self, tagMSG* pMsg, Interop.ModifierKeys modifiers)
    {
        System.Windows.Interop.MSG msg = vn(pMsg);
        return vt(self).TranslateChar(ref msg, (System.Windows.Input.ModifierKeys)modifiers);
    }

    /// <summary>Copies a native message into WPF's MSG.</summary>
    internal static System.Windows.Interop.MSG vn(tagMSG* pMsg)
    {
        // Copies field by field. hwnd becomes an IntPtr, while message and time are narrowed to
        // int.
        System.Windows.Interop.MSG msg = new System.Windows.Interop.MSG();
        msg.hwnd = new IntPtr(pMsg->hwnd);
        msg.message = (int32_t)pMsg->message;
        msg.wParam = pMsg->wParam;
        msg.lParam = pMsg->lParam;
        msg.time = (int32_t)pMsg->time;
        msg.pt_x = pMsg->pt_x;
        msg.pt_y = pMsg->pt_y;
        return msg;
    }
}
