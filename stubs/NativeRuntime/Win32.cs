// Stand-in for the Win32 and CRT native types that the bridge's native half uses, with their
// 32-bit Windows layouts.
using System.Runtime.InteropServices;

internal struct HWND__
{
    internal int unused;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct tagMSG
{
    internal HWND__* hwnd;
    internal uint message;
    internal nint wParam;
    internal nint lParam;
    internal uint time;
    internal int pt_x;
    internal int pt_y;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _GUID
{
    internal uint Data1;
    internal ushort Data2;
    internal ushort Data3;
    internal fixed byte Data4[8];
}

internal unsafe struct _EXCEPTION_POINTERS
{
    internal void* ExceptionRecord;
    internal void* ContextRecord;
}

internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}
