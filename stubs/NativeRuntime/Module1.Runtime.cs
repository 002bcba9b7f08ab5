// Stand-in for the C++ runtime's part of Module1 that a mixed-mode module links in: its start-up
// and shut-down stages, the lock object behind the exit lists, and the exit callbacks. Nothing
// starts it on these machines: it needs Windows (KERNEL32) to run.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using int32_t = System.Int32;
using uint32_t = System.UInt32;

internal unsafe partial class Module1
{
    /// <summary>The per-process stage has run.</summary>
    [FixedAddressValueType]
    internal static bool PerProcessInitialized;

    /// <summary>The default domain was initialized, so it needs uninitializing.</summary>
    [FixedAddressValueType]
    internal static bool DefaultDomainEntered;

    /// <summary>The native stage has run.</summary>
    [FixedAddressValueType]
    internal static bool NativeInitialized;

    /// <summary>How many domains have loaded the module.</summary>
    [FixedAddressValueType]
    internal static int32_t DomainCount;

    /// <summary>The native stage was run by this module, which must also run _cexit.</summary>
    [FixedAddressValueType]
    internal static bool NativeInitializedByModule;

    [FixedAddressValueType]
    internal static uint32_t __exit_list_size;

    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_m;

    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_m;

    [FixedAddressValueType]
    internal static uint32_t __native_dllmain_reason = uint.MaxValue;

    [FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    /// <summary>The module has per-process initializers (RegisterModuleExit).</summary>
    internal static bool HasPerProcess()
    {
        return true;
    }

    /// <summary>The module has a native stage.</summary>
    internal static bool HasNative()
    {
        return true;
    }

    /// <summary>Initializes the default domain: the native stage, then the per-process one.</summary>
    internal static void InitializeDefaultDomain()
    {
        if (!NeedsInitialization())
            return;
        DefaultDomainEntered = true;
        if (HasNative() && !NativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized)
        {
            __native_startup_state = __enative_startup_state.__initializing;
            __native_startup_state = __enative_startup_state.__initialized;
            NativeInitialized = true;
            NativeInitializedByModule = true;
        }
        if (HasPerProcess() && !PerProcessInitialized)
        {
            _initatexit_m();
            RegisterModuleExit();
            PerProcessInitialized = true;
        }
    }

    /// <summary>Runs the load stages in order; the message names the stage that fails.</summary>
    internal static void RunLoadStages(ModuleSupport.LanguageSupport* self)
    {
        InitializeDefaultAppDomain(self);
        SetStringRoot((msclr.gcroot_auto*)self, "The C++ module failed to load during appdomain initialization.\n");
        _initatexit_app_domain();
        InitializeUninitializer(self);
        DomainInitialized = 1;
    }

    /// <summary>Uninitializes the default domain once the last domain has unloaded.</summary>
    internal static void UninitializeDefaultDomain()
    {
        if (NeedsUninitialization())
        {
            DoUninitialize(null);
            DefaultDomainEntered = false;
        }
    }

    internal static void AtExitLockSet(object value)
    {
        AtExitLockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static object AtExitLockGet()
    {
        if (AtExitLockHandle == null)
            return null;
        return GCHandle.FromIntPtr(new IntPtr(AtExitLockHandle)).Target;
    }

    internal static void AtExitLockDestruct()
    {
        if (AtExitLockHandle != null)
        {
            GCHandle.FromIntPtr(new IntPtr(AtExitLockHandle)).Free();
            AtExitLockHandle = null;
        }
    }

    internal static int32_t _atexit_m(delegate*<void> func)
    {
        fixed (uint32_t* size = &__exit_list_size)
        fixed (delegate*<void>** end = &__onexitend_m)
        fixed (delegate*<void>** begin = &__onexitbegin_m)
        {
            return _atexit_helper(func, size, end, begin);
        }
    }

    internal static void _exit_callback()
    {
        fixed (delegate*<void>** end = &__onexitend_m)
        fixed (delegate*<void>** begin = &__onexitbegin_m)
        {
            _run_exit_list(begin, end);
        }
    }

    internal static void _app_exit_callback()
    {
        fixed (delegate*<void>** end = &__onexitend_app_domain)
        fixed (delegate*<void>** begin = &__onexitbegin_app_domain)
        {
            _run_exit_list(begin, end);
        }
    }

    /// <summary>
    /// Calls the functions of an exit list, the last registered first, frees the list and drops
    /// its reference to the lock object.
    /// </summary>
    private static void _run_exit_list(delegate*<void>** __ponexitbegin, delegate*<void>** __ponexitend)
    {
        if (*__ponexitbegin == null)
            return;
        byte* begin = (byte*)DecodePointer(*__ponexitbegin);
        byte* end = (byte*)DecodePointer(*__ponexitend);
        while (end > begin)
        {
            end -= 4;
            (*(delegate*<void>*)end)();
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
        *__ponexitbegin = null;
        *__ponexitend = null;
        __dealloc_global_lock();
    }

    /// <summary>
    /// The exit function that RegisterModuleExit registers; the module keeps no static for it to
    /// destroy.
    /// </summary>
    internal static void ModuleExit()
    {
    }
}
