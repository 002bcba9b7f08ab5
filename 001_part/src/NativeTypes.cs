/*
 * Declares the native-side memory layouts that Module1 reads and writes through raw pointers. It
 * also declares enum copies whose values match WPF's. The proxy structs are all one int32 handle
 * wide. The three event bridges keep their receiver handle at offset 0 and their callback at
 * offset 8. The handler structs start with a bridge, so a pointer to a handler is also a pointer
 * to its bridge. Tests and the example host get access to the internal types through the
 * InternalsVisibleTo attributes.
 */
using System.Runtime.InteropServices;

using int32_t = System.Int32;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("WpfControls.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BridgeExample")]

// The native side of the bridge, as the host lays it out. Every proxy is a CManagedObjectProxy: a
// GCHandle to its managed object in the first int32. A bridge holds the GCHandle of its managed
// receiver at +0 and the host's callback at +8.

[StructLayout(LayoutKind.Sequential)]
internal struct CManagedObjectProxy
{
    /// <summary>
    /// Low 32 bits of a GCHandle. Module1 writes it through an int32 pointer to the struct's start.
    /// </summary>
    internal int32_t handle;
}

/// <summary>
/// Each proxy struct below is only this base, 4 bytes with the handle at offset 0. That is why
/// Module1 can write a handle through *(int32_t*)result whatever the proxy type.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct CAiDialogProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CAnnotPropProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CAnnotationPopupToolProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CBackStagePageProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CCloudDialogProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CCommandExecuteEventArgsProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CCommandExecuteEventHandlerProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CCommonDialogProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CDiffSubToolbarProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CDiffToolbarProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CFullscreenToolListProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CFullscreenToolProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CGotFocusEventArgsProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CGotFocusEventHandlerProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CMenuListProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CMergeListThumbnailProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CMessageBarProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct COcrDialogProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CRegisterLicenseWindowProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CSampleContentProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CSealListProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CSerialWindowProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CSideToolbarProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CSideToolbar_Edit4Proxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CStickerListProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CTTSPlayerProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CToolkitProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CTopToolbarProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CTraversalRequestProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CUIElementProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CUserInfoProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CWPFControlEventArgsProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CWPFControlEventHandlerProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CWatermarkwindowProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CWpfElementHostProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CZoomProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CZoomlistProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CommandExecuteEventBridgeProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct GotFocusEventBridgeProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct IKeyboardInputSinkProxy
{
    internal CManagedObjectProxy @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct WPFControlEventBridgeProxy
{
    internal CManagedObjectProxy @base;
}

/// <summary>
/// Offset 8 must match the +8 that ju, ko and kr use. Bytes 4 to 7 are left unused.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct WPFControlEventBridge
{
    [FieldOffset(0)]
    internal CManagedObjectProxy receiver;

    /// <summary>
    /// Module1 reaches this through a cast to std.WPFControlEventCallbackPtrBase at the same
    /// offset.
    /// </summary>
    [FieldOffset(8)]
    internal std.WPFControlEventCallbackPtr callback;
}

/// <summary>
/// Same layout as WPFControlEventBridge. lo, ma and md depend on the 0 and 8 offsets.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct CommandExecuteEventBridge
{
    [FieldOffset(0)]
    internal CManagedObjectProxy receiver;

    [FieldOffset(8)]
    internal std.CommandExecuteCallbackPtr callback;
}

/// <summary>
/// Same layout again. nw, of and oi depend on it.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct GotFocusEventBridge
{
    [FieldOffset(0)]
    internal CManagedObjectProxy receiver;

    [FieldOffset(8)]
    internal std.GotFocusCallbackPtr callback;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CWPFControlEventHandler
{
    /// <summary>
    /// As the first field, the bridge sits at offset 0, so the handler's address can be passed to
    /// ju unchanged.
    /// </summary>
    internal WPFControlEventBridge @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CCommandExecuteEventHandler
{
    internal CommandExecuteEventBridge @base;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CGotFocusEventHandler
{
    internal GotFocusEventBridge @base;
}

/// <summary>
/// The keyboard sink interface of a native object that holds its IKeyboardInputSinkProxy just
/// before it, at -4.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct KeyboardInputSinkBridge
{
    /// <summary>
    /// Only a vtable pointer is modelled. vv, vx and vy take a pointer to this.
    /// </summary>
    internal void* vtable;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct KeyboardInputSinkSite
{
    internal void* vtable;
}

namespace Interop
{
    /// <summary>Native copy of System.Windows.Input.FocusNavigationDirection, with its values.</summary>
    internal enum FocusNavigationDirection
    {
        /// <summary>
        /// Being equal to WPF's values lets a plain cast convert between them. For example, Up is 6
        /// on both sides.
        /// </summary>
        Next = 0,
        Previous = 1,
        First = 2,
        Last = 3,
        Left = 4,
        Right = 5,
        Up = 6,
        Down = 7
    }

    /// <summary>Native copy of System.Windows.Input.ModifierKeys, with its values.</summary>
    [System.Flags]
    internal enum ModifierKeys
    {
        /// <summary>
        /// Flag values combine by bitwise OR. For example, Alt with Shift is 5.
        /// </summary>
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4,
        Windows = 8
    }
}
