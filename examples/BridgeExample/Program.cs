using System;
using System.Runtime.InteropServices;

/// <summary>
/// Does the native host's part for the zoom box, through the bridge's own functions: an
/// event-handler bridge with a callback, the control, the subscription, two calls, and the events
/// that come back. Runs on Windows.
/// </summary>
internal static unsafe class Program
{
    private static void OnEvent(CWPFControlEventArgsProxy* args)
    {
        char* name = Module1.vd(args);
        char* value = Module1.ve(args);
        Console.WriteLine("event {0} = {1}", Marshal.PtrToStringAuto(new IntPtr(name)), Marshal.PtrToStringAuto(new IntPtr(value)));
        Marshal.FreeHGlobal(new IntPtr(name));
        Marshal.FreeHGlobal(new IntPtr(value));
    }

    [STAThread]
    private static void Main()
    {
        WPFControlEventCallback callback = OnEvent;
        var bridge = (CWPFControlEventHandler*)Marshal.AllocHGlobal(16);
        Module1.jw(bridge);
        std.WPFControlEventCallbackPtr callbackPtr;
        callbackPtr.@base.function = Marshal.GetFunctionPointerForDelegate(callback).ToPointer();
        Module1.kp((WPFControlEventBridge*)bridge, &callbackPtr);
        CWPFControlEventHandlerProxy handler;
        Module1.kq((WPFControlEventBridge*)bridge, &handler);

        CZoomProxy zoom;
        Module1.wf(&zoom);
        Module1.wh(&zoom, &handler);
        Module1.wj(&zoom, 150);
        Module1.wk(&zoom, 0xD);

        Module1.wi(&zoom, &handler);
        Module1.pv((CManagedObjectProxy*)&zoom);
        Module1.pv((CManagedObjectProxy*)&handler);
        Module1.jx(bridge);
        Marshal.FreeHGlobal(new IntPtr(bridge));
        GC.KeepAlive(callback);
    }
}
