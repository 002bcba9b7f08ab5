// Stand-in for the std::function objects in which the host hands the bridges its callbacks. The
// Base holds the callback's function pointer; an empty callback holds null.
namespace std
{
    internal unsafe struct WPFControlEventCallbackPtrBase
    {
        /// <summary>void (__cdecl*)(CWPFControlEventArgsProxy*)</summary>
        internal void* function;
    }

    internal struct WPFControlEventCallbackPtr
    {
        internal WPFControlEventCallbackPtrBase @base;
    }

    internal unsafe struct CommandExecuteCallbackPtrBase
    {
        /// <summary>void (__cdecl*)(CCommandExecuteEventArgsProxy*)</summary>
        internal void* function;
    }

    internal struct CommandExecuteCallbackPtr
    {
        internal CommandExecuteCallbackPtrBase @base;
    }

    internal unsafe struct GotFocusCallbackPtrBase
    {
        /// <summary>void (__cdecl*)(CGotFocusEventArgsProxy*)</summary>
        internal void* function;
    }

    internal struct GotFocusCallbackPtr
    {
        internal GotFocusCallbackPtrBase @base;
    }
}
