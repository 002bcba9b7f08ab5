/*
 * Connects native C++ UI code to managed WPF controls, and holds the runtime support that loads
 * and unloads this mixed-mode module. Each native proxy struct keeps a GCHandle value in its first
 * four bytes. Constructor helpers allocate a handle to a new control, copy helpers allocate a
 * second handle to the same object, assignment helpers repoint the existing handle, and destructor
 * helpers free it. Most wrapper methods fetch the target through kn, cast it to the control type
 * they expect and forward the call. Native wide strings are copied into managed strings on the way
 * in, and results go back out as HGlobal buffers. The tail of the class tracks domain
 * initialization and unload, keeps the failure message reported if loading throws, and manages a
 * lock-guarded, growable list of exit functions whose begin and end pointers are always stored
 * encoded.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Input;

using int8_t = System.SByte;
using int16_t = System.Int16;
using int32_t = System.Int32;
using uint8_t = System.Byte;
using uint16_t = System.UInt16;
using uint32_t = System.UInt32;

internal unsafe partial class Module1
{
    /// <summary>
    /// DomainUnload swaps this flag from 0 to 1 with Interlocked.Exchange, so only the first unload
    /// event that finds it at 0 does the teardown. wz sets it back to 0. FixedAddressValueType
    /// keeps this static at one address for its whole lifetime.
    /// </summary>
    [FixedAddressValueType]
    internal static int32_t DomainUninitialized;

    /// <summary>
    /// ie, ik, iq and iu are the Progress.State values that xe, xc, xb and xd reset to
    /// default(State). ih is the flag that xa sets to false.
    /// </summary>
    [FixedAddressValueType]
    internal static ModuleSupport.Progress.State ie;

    [FixedAddressValueType]
    internal static bool ih;

    [FixedAddressValueType]
    internal static ModuleSupport.Progress.State ik;

    /// <summary>
    /// DomainUnload runs its body only while this is non-zero. wy resets it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int32_t DomainInitialized;

    [FixedAddressValueType]
    internal static ModuleSupport.Progress.State iq;

    [FixedAddressValueType]
    internal static ModuleSupport.Progress.State iu;

    /// <summary>
    /// Capacity of the per-domain exit list, counted in 4-byte slots. _initatexit_app_domain sets
    /// it to 32 when it allocates the first 128-byte block.
    /// </summary>
    [FixedAddressValueType]
    internal static uint32_t __exit_list_size_app_domain;

    /// <summary>
    /// Start of the per-domain exit list, kept in EncodePointer form. It must pass through
    /// DecodePointer before it can be used as an address.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Points one past the last registered entry of the same list and is also encoded. Right after
    /// _initatexit_app_domain it equals the begin pointer, which means the list is empty.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the object that AtExitLockEnter and AtExitLockExit lock on. It is
    /// null until AtExitLockConstruct stores one, and while it is null AtExitLockGetHandle returns
    /// null.
    /// </summary>
    [FixedAddressValueType]
    internal static void* AtExitLockHandle;

    /// <summary>
    /// Number of __alloc_global_lock references still held. AtExitLockAddRef restarts it at 0
    /// whenever it creates a fresh lock object, and AtExitLockRemoveRef destroys the object when
    /// the count falls back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int32_t AtExitLockRefCount;

    /// <summary>
    /// Kernel32 pointer decoding. It turns the stored begin and end of an exit list back into
    /// usable addresses before each read.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe extern void* DecodePointer(void* Ptr);

    /// <summary>
    /// Inverse of DecodePointer. _initatexit_m, _initatexit_app_domain and _atexit_helper write
    /// exit-list pointers only in this encoded form.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static unsafe extern void* EncodePointer(void* Ptr);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void yo();

    /// <summary>
    /// The mfc140u imports declared with ThisCall pass their first parameter (str) as the instance
    /// pointer of the native string object, not as an ordinary argument.
    /// </summary>
    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int32_t yp(ATL.CStringT* str, char* text);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int32_t yq(ATL.CStringT* str, [MarshalAs(UnmanagedType.U2)] char ch, int32_t start);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CStringT* yr(ATL.CStringT* str, ATL.CStringT* result, int32_t count);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CStringT* ys(ATL.CStringT* str, ATL.CStringT* result, int32_t count);

    /// <summary>
    /// MarshalCStringToString combines this import with za: yt supplies the character pointer and
    /// za supplies the count.
    /// </summary>
    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* yt(ATL.CSimpleStringT* str);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int32_t _wtoi(char* _Str);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CStringT* yu(ATL.CStringT* str, ATL.CStringT* source);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CStringT* yv(ATL.CStringT* str);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yw(ATL.CStringT* str);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CStringT* yv(ATL.CStringT* str, char* text);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool yx(ATL.CSimpleStringT* str);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CStringT* yu(ATL.CStringT* str, char* text);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CSimpleStringT* yy(ATL.CSimpleStringT* str, ATL.IAtlStringMgr* manager);

    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yz(ATL.CSimpleStringT* str);

    /// <summary>
    /// MarshalCStringToString converts the result of za to unsigned and uses it as the character
    /// count of the new managed string.
    /// </summary>
    [DllImport("mfc140u.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int32_t za(ATL.CSimpleStringT* str);

    /// <summary>
    /// The @ prefix lets the import keep the name new even though new is a C# keyword.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint32_t _Size);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* _Ptr);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CAtlComModule*zb(ATL.CAtlComModule*module);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void zc(ATL.CAtlComModule*module);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void zd(ATL.CAtlComModule*module);

    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ze(void* _Ptr);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int32_t WideCharToMultiByte(uint32_t CodePage, uint32_t dwFlags, char* lpWideCharStr, int32_t cchWideChar, int8_t* lpMultiByteStr, int32_t cbMultiByte, int8_t* lpDefaultChar, int32_t* lpUsedDefaultChar);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* _Ptr);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* zf(uint32_t _Size);

    /// <summary>
    /// vz reads Shift, Control and Alt through this call. The high bit of the returned short is set
    /// while the key is held down.
    /// </summary>
    [DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int16_t GetKeyState(int32_t nVirtKey);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int32_t _RetCode);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint32_t milliseconds);

    /// <summary>
    /// DoUninitialize calls this only when NativeInitializedByModule is set.
    /// </summary>
    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int32_t __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// Inequality test for managed-object proxies: the negation of py, which compares the two
    /// targets with Equals.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jn(CManagedObjectProxy*self, CManagedObjectProxy*other)
    {
        return !py(self, other);
    }

    /// <summary>
    /// True when the handle's target is not null, the opposite of qb.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jo(CManagedObjectProxy*self)
    {
        return !qb(self);
    }

    /// <summary>
    /// True when the handle's target is null. This includes a proxy built by the one-argument pu,
    /// whose handle is allocated around null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jp(CManagedObjectProxy*self)
    {
        return qb(self);
    }

    /// <summary>
    /// Copy constructor: pu allocates a second GCHandle to the same managed object as source and
    /// writes it into self. Each copy owns and later frees its own handle while both share one
    /// target.
    /// </summary>
    [SpecialName]
    internal static unsafe CUIElementProxy*jq(CUIElementProxy*self, CUIElementProxy*source)
    {
        // The typed proxy is treated as a CManagedObjectProxy, whose first 4 bytes hold the handle
        // value.
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment: pw keeps self's existing handle and only changes what it refers to. No handle is
    /// allocated or freed, and the value stored in self stays the same.
    /// </summary>
    internal static unsafe CUIElementProxy*jr(CUIElementProxy*self, CUIElementProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Copy constructor for event-argument proxies. It uses the same two-handle pattern as jq.
    /// </summary>
    [SpecialName]
    internal static unsafe CWPFControlEventArgsProxy*js(CWPFControlEventArgsProxy*self, CWPFControlEventArgsProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for event-argument proxies. self's handle is repointed at source's object.
    /// </summary>
    internal static unsafe CWPFControlEventArgsProxy*jt(CWPFControlEventArgsProxy*self, CWPFControlEventArgsProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for the event bridge. The handle part is repointed with pw, then the callback
    /// that sits 8 bytes into the bridge is replaced with source's through kx followed by kw.
    /// </summary>
    internal static unsafe WPFControlEventBridge*jv(WPFControlEventBridge*self, WPFControlEventBridge*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        std.WPFControlEventCallbackPtr* target;
        // Both callback slots are found by the fixed 8-byte offset from the start of each bridge.
        // The handle word sits at offset 0.
        std.WPFControlEventCallbackPtr* other = (std.WPFControlEventCallbackPtr*)((byte*)source + 8);
        target = (std.WPFControlEventCallbackPtr*)((byte*)self + 8);
        // When self and source are the same object, the two slots share an address and both calls
        // are skipped. A self-assignment therefore leaves the callback untouched.
        if ((nint)target != (nint)other)
        {
            kx((std.WPFControlEventCallbackPtrBase*)target);
            kw((std.WPFControlEventCallbackPtrBase*)target, (std.WPFControlEventCallbackPtrBase*)other);
        }
        return self;
    }

    /// <summary>
    /// Constructing a handler goes entirely through the bridge it begins with: ju runs on the same
    /// address, and the handler pointer is returned so calls can be chained.
    /// </summary>
    internal static unsafe CWPFControlEventHandler*jw(CWPFControlEventHandler*self)
    {
        ju((WPFControlEventBridge*)self);
        return self;
    }

    /// <summary>
    /// Destruction also goes through the bridge view of the same memory, via ko.
    /// </summary>
    internal static unsafe void jx(CWPFControlEventHandler*self)
    {
        ko((WPFControlEventBridge*)self);
    }

    /// <summary>
    /// Handler assignment reuses jv, so it keeps the same order (repoint handle, then swap
    /// callback) and the same self-assignment check.
    /// </summary>
    internal static unsafe CWPFControlEventHandler*jy(CWPFControlEventHandler*self, CWPFControlEventHandler*source)
    {
        jv((WPFControlEventBridge*)self, (WPFControlEventBridge*)source);
        return self;
    }

    /// <summary>
    /// Destructor for bridge proxies: pv frees the handle and zeroes the slot.
    /// </summary>
    internal static unsafe void jz(WPFControlEventBridgeProxy*self)
    {
        pv((CManagedObjectProxy*)self);
    }

    /// <summary>
    /// Copy constructor for handler proxies. Afterwards both proxies hold separate handles to one
    /// delegate object, so either one can later be used to unsubscribe what the other subscribed.
    /// </summary>
    [SpecialName]
    internal static unsafe CWPFControlEventHandlerProxy*ka(CWPFControlEventHandlerProxy*self, CWPFControlEventHandlerProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for handler proxies through pw. self then yields source's delegate to the
    /// subscribe and unsubscribe helpers.
    /// </summary>
    internal static unsafe CWPFControlEventHandlerProxy*kb(CWPFControlEventHandlerProxy*self, CWPFControlEventHandlerProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Copy constructor for AiDialog proxies. The dialog is shared, not duplicated.
    /// </summary>
    [SpecialName]
    internal static unsafe CAiDialogProxy*kc(CAiDialogProxy*self, CAiDialogProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for AiDialog proxies: self ends up referring to the same dialog object as source.
    /// </summary>
    internal static unsafe CAiDialogProxy*kd(CAiDialogProxy*self, CAiDialogProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Destructor for UIElement proxies. Only the handle is freed. The element becomes collectable
    /// once nothing else references it.
    /// </summary>
    internal static unsafe void ke(CUIElementProxy*self)
    {
        pv((CManagedObjectProxy*)self);
    }

    /// <summary>
    /// Constructor: creates a new AiDialog and stores a Normal GCHandle to it in the first 4 bytes
    /// of self. That handle keeps the dialog reachable until pv or km frees it.
    /// </summary>
    internal static unsafe CAiDialogProxy*kc(CAiDialogProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.AiDialog());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Subscribes the delegate held by the handler proxy to the dialog's WPFControlEvent. The
    /// handler proxy must target an EventHandler&lt;WPFControlEventArgs&gt;; a target of any other
    /// type makes the cast throw InvalidCastException.
    /// </summary>
    internal static unsafe void kf(CAiDialogProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.AiDialog)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Unsubscribes. The delegate fetched from the handler proxy is the same object that kf added
    /// through that proxy, so -= can match it.
    /// </summary>
    internal static unsafe void kg(CAiDialogProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.AiDialog)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Forwards a native key code to the dialog, converting the unsigned value to the int32 that
    /// TransferKeyMessage takes.
    /// </summary>
    internal static unsafe void kh(CAiDialogProxy*self, uint32_t key)
    {
        ((WpfControls.AiDialog)kn((msclr.gcroot_auto*)self)).TransferKeyMessage((int32_t)key);
    }

    /// <summary>
    /// Passes the new width and height to UpdateSize unchanged.
    /// </summary>
    internal static unsafe void ki(CAiDialogProxy*self, int32_t cx, int32_t cy)
    {
        ((WpfControls.AiDialog)kn((msclr.gcroot_auto*)self)).UpdateSize(cx, cy);
    }

    /// <summary>
    /// Writes the static UserInfo properties. self is not used, and the values go to shared static
    /// state rather than to this dialog object.
    /// </summary>
    internal static unsafe void kj(CAiDialogProxy*self, char*userName, char*userImgPath)
    {
        // new string(char*) treats a null pointer as an empty string, so a null userName or
        // userImgPath is stored as an empty string, not as null.
        WpfControls.Helpers.UserInfo.Name = new string(userName);
        WpfControls.Helpers.UserInfo.FigurePath = new string(userImgPath);
    }

    /// <summary>
    /// The native text is copied into a managed string before AddTexts runs, so the caller can
    /// release its buffer as soon as this returns.
    /// </summary>
    internal static unsafe void kk(CAiDialogProxy*self, char*text)
    {
        ((WpfControls.AiDialog)kn((msclr.gcroot_auto*)self)).AddTexts(new string(text));
    }

    /// <summary>
    /// Calls the static CheckReadyToWork on ChatViewModel. The dialog proxy is not consulted.
    /// </summary>
    internal static unsafe void kl(CAiDialogProxy*self)
    {
        WpfControls.ViewModel.ChatViewModel.CheckReadyToWork();
    }

    /// <summary>
    /// Frees the handle stored in the slot and writes 0 back. Any later kn or km on the same slot
    /// then fails with InvalidOperationException, because GCHandle.FromIntPtr rejects IntPtr.Zero.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void km(msclr.gcroot_auto*self)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int32_t*)self)).Free();
        *(int32_t*)self = 0;
    }

    /// <summary>
    /// Central lookup used by most wrappers. The 32-bit slot is widened back to an IntPtr, turned
    /// into a GCHandle, and its Target is returned as object. Callers cast it to the type they
    /// expect.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe object kn(msclr.gcroot_auto*self)
    {
        return GCHandle.FromIntPtr(new IntPtr(*(int32_t*)self)).Target;
    }

    /// <summary>
    /// Installs a callback into the bridge's slot at offset 8, taking it from eventHandler. When
    /// eventHandler already is that slot, neither kx nor kw is called.
    /// </summary>
    internal static unsafe void kp(WPFControlEventBridge*self, std.WPFControlEventCallbackPtr*eventHandler)
    {
        std.WPFControlEventCallbackPtr* current = (std.WPFControlEventCallbackPtr*)((byte*)self + 8);
        if ((nint)current != (nint)eventHandler)
        {
            kx((std.WPFControlEventCallbackPtrBase*)current);
            kw((std.WPFControlEventCallbackPtrBase*)current, (std.WPFControlEventCallbackPtrBase*)eventHandler);
        }
    }

    /// <summary>
    /// Copy constructor for WPF control bridge proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe WPFControlEventBridgeProxy*ks(WPFControlEventBridgeProxy*self, WPFControlEventBridgeProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for WPF control bridge proxies through pw.
    /// </summary>
    internal static unsafe WPFControlEventBridgeProxy*kt(WPFControlEventBridgeProxy*self, WPFControlEventBridgeProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Passes the callback-pointer base straight to kx.
    /// </summary>
    internal static unsafe void kv(std.WPFControlEventCallbackPtrBase*self)
    {
        kx(self);
    }

    /// <summary>
    /// Copy constructor for AnnotationPopupTool proxies: a second handle to the same tool.
    /// </summary>
    [SpecialName]
    internal static unsafe CAnnotationPopupToolProxy*ky(CAnnotationPopupToolProxy*self, CAnnotationPopupToolProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for AnnotationPopupTool proxies. self's handle is repointed at source's tool.
    /// </summary>
    internal static unsafe CAnnotationPopupToolProxy*kz(CAnnotationPopupToolProxy*self, CAnnotationPopupToolProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new AnnotationPopupTool and stores a handle to it in self's first 4
    /// bytes.
    /// </summary>
    internal static unsafe CAnnotationPopupToolProxy*ky(CAnnotationPopupToolProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.AnnotationPopupTool());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the popup tool's WPFControlEvent. The cast throws if
    /// the target is a different delegate type.
    /// </summary>
    internal static unsafe void la(CAnnotationPopupToolProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.AnnotationPopupTool)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes the same delegate from the popup tool's WPFControlEvent.
    /// </summary>
    internal static unsafe void lb(CAnnotationPopupToolProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.AnnotationPopupTool)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Hands over one annotation's index, type and property text. The property string is copied
    /// before the call, and a null pointer arrives as an empty string.
    /// </summary>
    internal static unsafe void lc(CAnnotationPopupToolProxy*self, int32_t annotIdx, int32_t annotType, char*annotProperties)
    {
        ((WpfControls.AnnotationPopupTool)kn((msclr.gcroot_auto*)self)).AddAnnotProperties(annotIdx, annotType, new string(annotProperties));
    }

    internal static unsafe void ld(CAnnotationPopupToolProxy*self)
    {
        ((WpfControls.AnnotationPopupTool)kn((msclr.gcroot_auto*)self)).MakeTextPopupItems();
    }

    /// <summary>
    /// Copy constructor for AnnotProperties proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CAnnotPropProxy*le(CAnnotPropProxy*self, CAnnotPropProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for AnnotProperties proxies through pw.
    /// </summary>
    internal static unsafe CAnnotPropProxy*lf(CAnnotPropProxy*self, CAnnotPropProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new AnnotProperties and stores a handle to it in self.
    /// </summary>
    internal static unsafe CAnnotPropProxy*le(CAnnotPropProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.AnnotProperties());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// WPFControlEvent is reached through the type AnnotProperties, not through the object behind
    /// self. The subscription is therefore static: self is ignored, and one subscription is shared
    /// by all AnnotProperties instances.
    /// </summary>
    internal static unsafe void lg(CAnnotPropProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        WpfControls.AnnotProperties.WPFControlEvent += (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
    }

    /// <summary>
    /// Removes the delegate from the same static event. The handler proxy passed in must yield the
    /// same delegate that lg added.
    /// </summary>
    internal static unsafe void lh(CAnnotPropProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        WpfControls.AnnotProperties.WPFControlEvent -= (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
    }

    /// <summary>
    /// Forwards a key code to the AnnotProperties object as an int32.
    /// </summary>
    internal static unsafe void li(CAnnotPropProxy*self, uint32_t key)
    {
        ((WpfControls.AnnotProperties)kn((msclr.gcroot_auto*)self)).TransferKeyMessage((int32_t)key);
    }

    /// <summary>
    /// Passes the annotation type and its copied property text to SetAnnotProperties.
    /// </summary>
    internal static unsafe void lj(CAnnotPropProxy*self, int32_t annotType, char*annotProperties)
    {
        ((WpfControls.AnnotProperties)kn((msclr.gcroot_auto*)self)).SetAnnotProperties(annotType, new string(annotProperties));
    }

    /// <summary>
    /// Passes the mode straight to SetPropertyMode with no range check here.
    /// </summary>
    internal static unsafe void lk(CAnnotPropProxy*self, int32_t mode)
    {
        ((WpfControls.AnnotProperties)kn((msclr.gcroot_auto*)self)).SetPropertyMode(mode);
    }

    /// <summary>
    /// Sets text-edit properties from a native string. A null pointer arrives as an empty string.
    /// </summary>
    internal static unsafe void ll(CAnnotPropProxy*self, char*properties)
    {
        ((WpfControls.AnnotProperties)kn((msclr.gcroot_auto*)self)).SetTextEditProperties(new string(properties));
    }

    /// <summary>
    /// Copy constructor for command-execute argument proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CCommandExecuteEventArgsProxy*lm(CCommandExecuteEventArgsProxy*self, CCommandExecuteEventArgsProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for command-execute argument proxies through pw.
    /// </summary>
    internal static unsafe CCommandExecuteEventArgsProxy*ln(CCommandExecuteEventArgsProxy*self, CCommandExecuteEventArgsProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Same pattern as jv, for the command-execute bridge: repoint the handle, then replace the
    /// callback at offset 8 with source's through mj and mi.
    /// </summary>
    internal static unsafe CommandExecuteEventBridge*lp(CommandExecuteEventBridge*self, CommandExecuteEventBridge*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        std.CommandExecuteCallbackPtr* target;
        std.CommandExecuteCallbackPtr* other = (std.CommandExecuteCallbackPtr*)((byte*)source + 8);
        target = (std.CommandExecuteCallbackPtr*)((byte*)self + 8);
        // Both calls are skipped when the two slots coincide, which happens on self-assignment.
        if ((nint)target != (nint)other)
        {
            mj((std.CommandExecuteCallbackPtrBase*)target);
            mi((std.CommandExecuteCallbackPtrBase*)target, (std.CommandExecuteCallbackPtrBase*)other);
        }
        return self;
    }

    /// <summary>
    /// Constructs a command-execute handler by running lo on the bridge at the same address.
    /// </summary>
    internal static unsafe CCommandExecuteEventHandler*lq(CCommandExecuteEventHandler*self)
    {
        lo((CommandExecuteEventBridge*)self);
        return self;
    }

    /// <summary>
    /// Destroys a command-execute handler by running ma on its bridge view.
    /// </summary>
    internal static unsafe void lr(CCommandExecuteEventHandler*self)
    {
        ma((CommandExecuteEventBridge*)self);
    }

    /// <summary>
    /// Command-execute handler assignment reuses lp, including its self-assignment check.
    /// </summary>
    internal static unsafe CCommandExecuteEventHandler*ls(CCommandExecuteEventHandler*self, CCommandExecuteEventHandler*source)
    {
        lp((CommandExecuteEventBridge*)self, (CommandExecuteEventBridge*)source);
        return self;
    }

    /// <summary>
    /// Destructor for command-execute bridge proxies: frees the handle through pv.
    /// </summary>
    internal static unsafe void lt(CommandExecuteEventBridgeProxy*self)
    {
        pv((CManagedObjectProxy*)self);
    }

    /// <summary>
    /// Copy constructor for command-execute handler proxies. Both copies yield the same delegate.
    /// </summary>
    [SpecialName]
    internal static unsafe CCommandExecuteEventHandlerProxy*lu(CCommandExecuteEventHandlerProxy*self, CCommandExecuteEventHandlerProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for command-execute handler proxies through pw.
    /// </summary>
    internal static unsafe CCommandExecuteEventHandlerProxy*lv(CCommandExecuteEventHandlerProxy*self, CCommandExecuteEventHandlerProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Copy constructor for BackStagePage proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CBackStagePageProxy*lw(CBackStagePageProxy*self, CBackStagePageProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for BackStagePage proxies through pw.
    /// </summary>
    internal static unsafe CBackStagePageProxy*lx(CBackStagePageProxy*self, CBackStagePageProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new BackStagePage and stores a handle to it in self.
    /// </summary>
    internal static unsafe CBackStagePageProxy*lw(CBackStagePageProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.BackStagePage());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Subscribes to CommandExecute rather than WPFControlEvent. The handler proxy must therefore
    /// target an EventHandler&lt;CommandExecuteEventArgs&gt;; otherwise the cast throws.
    /// </summary>
    internal static unsafe void ly(CBackStagePageProxy*self, CCommandExecuteEventHandlerProxy*commandExecuteEventHandler)
    {
        EventHandler<WpfControls.CommandExecuteEventArgs> value = (EventHandler<WpfControls.CommandExecuteEventArgs>)kn((msclr.gcroot_auto*)commandExecuteEventHandler);
        ((WpfControls.BackStagePage)kn((msclr.gcroot_auto*)self)).CommandExecute += value;
    }

    /// <summary>
    /// Removes the same CommandExecute delegate from the page.
    /// </summary>
    internal static unsafe void lz(CBackStagePageProxy*self, CCommandExecuteEventHandlerProxy*commandExecuteEventHandler)
    {
        EventHandler<WpfControls.CommandExecuteEventArgs> value = (EventHandler<WpfControls.CommandExecuteEventArgs>)kn((msclr.gcroot_auto*)commandExecuteEventHandler);
        ((WpfControls.BackStagePage)kn((msclr.gcroot_auto*)self)).CommandExecute -= value;
    }

    /// <summary>
    /// Installs a command-execute callback at offset 8 of the bridge, skipping mj and mi when
    /// eventHandler is that slot.
    /// </summary>
    internal static unsafe void mb(CommandExecuteEventBridge*self, std.CommandExecuteCallbackPtr*eventHandler)
    {
        std.CommandExecuteCallbackPtr* current = (std.CommandExecuteCallbackPtr*)((byte*)self + 8);
        if ((nint)current != (nint)eventHandler)
        {
            mj((std.CommandExecuteCallbackPtrBase*)current);
            mi((std.CommandExecuteCallbackPtrBase*)current, (std.CommandExecuteCallbackPtrBase*)eventHandler);
        }
    }

    /// <summary>
    /// Copy constructor for command-execute bridge proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CommandExecuteEventBridgeProxy*me(CommandExecuteEventBridgeProxy*self, CommandExecuteEventBridgeProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for command-execute bridge proxies through pw.
    /// </summary>
    internal static unsafe CommandExecuteEventBridgeProxy*mf(CommandExecuteEventBridgeProxy*self, CommandExecuteEventBridgeProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Passes the command callback base straight to mj.
    /// </summary>
    internal static unsafe void mh(std.CommandExecuteCallbackPtrBase*self)
    {
        mj(self);
    }

    /// <summary>
    /// Copy constructor for CloudDialog proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CCloudDialogProxy*mk(CCloudDialogProxy*self, CCloudDialogProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for CloudDialog proxies through pw.
    /// </summary>
    internal static unsafe CCloudDialogProxy*ml(CCloudDialogProxy*self, CCloudDialogProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new CloudDialog and stores a handle to it in self.
    /// </summary>
    internal static unsafe CCloudDialogProxy*mk(CCloudDialogProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.CloudDialog());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the cloud dialog's WPFControlEvent.
    /// </summary>
    internal static unsafe void mm(CCloudDialogProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.CloudDialog)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes the handler proxy's delegate from the cloud dialog's WPFControlEvent.
    /// </summary>
    internal static unsafe void mn(CCloudDialogProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.CloudDialog)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Copies all four native strings before UploadFiles runs. Any null pointer among them becomes
    /// an empty string, not null.
    /// </summary>
    internal static unsafe void mo(CCloudDialogProxy*self, char*accessToken, char*pdfPath, char*annotPath, char*bmkPath)
    {
        ((WpfControls.CloudDialog)kn((msclr.gcroot_auto*)self)).UploadFiles(new string(accessToken), new string(pdfPath), new string(annotPath), new string(bmkPath));
    }

    /// <summary>
    /// Same as mo with a file identifier added, calling ReplaceFiles. The five arguments keep their
    /// native order.
    /// </summary>
    internal static unsafe void mp(CCloudDialogProxy*self, char*accessToken, char*fileId, char*pdfPath, char*annotPath, char*bmkPath)
    {
        ((WpfControls.CloudDialog)kn((msclr.gcroot_auto*)self)).ReplaceFiles(new string(accessToken), new string(fileId), new string(pdfPath), new string(annotPath), new string(bmkPath));
    }

    /// <summary>
    /// Forwards token, file identifier and the two target paths to DownloadAnnots. Null pointers
    /// again become empty strings.
    /// </summary>
    internal static unsafe void mq(CCloudDialogProxy*self, char*accessToken, char*fileId, char*annotPath, char*bmkPath)
    {
        ((WpfControls.CloudDialog)kn((msclr.gcroot_auto*)self)).DownloadAnnots(new string(accessToken), new string(fileId), new string(annotPath), new string(bmkPath));
    }

    /// <summary>
    /// Returns the event's Name in a newly allocated HGlobal buffer from
    /// Marshal.StringToHGlobalAuto. The caller owns that buffer and must free it with
    /// Marshal.FreeHGlobal or the native equivalent. On Windows, Auto produces UTF-16, which
    /// matches the char* return type.
    /// </summary>
    internal static unsafe char* mr(CCommandExecuteEventArgsProxy*self)
    {
        IntPtr ptr = Marshal.StringToHGlobalAuto(((WpfControls.CommandExecuteEventArgs)kn((msclr.gcroot_auto*)self)).Name);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Reads IsChecked from the command-execute arguments and returns it as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ms(CCommandExecuteEventArgsProxy*self)
    {
        return ((WpfControls.CommandExecuteEventArgs)kn((msclr.gcroot_auto*)self)).IsChecked;
    }

    /// <summary>
    /// Destructor for command-execute argument proxies through pv.
    /// </summary>
    internal static unsafe void mt(CCommandExecuteEventArgsProxy*self)
    {
        pv((CManagedObjectProxy*)self);
    }

    /// <summary>
    /// Copy constructor for CommonDialog proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CCommonDialogProxy*mu(CCommonDialogProxy*self, CCommonDialogProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for CommonDialog proxies through pw.
    /// </summary>
    internal static unsafe CCommonDialogProxy*mv(CCommonDialogProxy*self, CCommonDialogProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new CommonDialog and stores a handle to it in self.
    /// </summary>
    internal static unsafe CCommonDialogProxy*mu(CCommonDialogProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.CommonDialog());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the common dialog's WPFControlEvent.
    /// </summary>
    internal static unsafe void mw(CCommonDialogProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.CommonDialog)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the common dialog's WPFControlEvent.
    /// </summary>
    internal static unsafe void mx(CCommonDialogProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.CommonDialog)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Copy constructor for DiffSubToolbar proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CDiffSubToolbarProxy*my(CDiffSubToolbarProxy*self, CDiffSubToolbarProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for DiffSubToolbar proxies through pw.
    /// </summary>
    internal static unsafe CDiffSubToolbarProxy*mz(CDiffSubToolbarProxy*self, CDiffSubToolbarProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new DiffSubToolbar and stores a handle to it in self.
    /// </summary>
    internal static unsafe CDiffSubToolbarProxy*my(CDiffSubToolbarProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.DiffSubToolbar());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the DiffSubToolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void na(CDiffSubToolbarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.DiffSubToolbar)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the DiffSubToolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void nb(CDiffSubToolbarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.DiffSubToolbar)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Forwards a key code to the DiffSubToolbar as an int32.
    /// </summary>
    internal static unsafe void nc(CDiffSubToolbarProxy*self, uint32_t key)
    {
        ((WpfControls.DiffSubToolbar)kn((msclr.gcroot_auto*)self)).TransferKeyMessage((int32_t)key);
    }

    /// <summary>
    /// Copy constructor for DiffToolbar proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CDiffToolbarProxy*ne(CDiffToolbarProxy*self, CDiffToolbarProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for DiffToolbar proxies through pw.
    /// </summary>
    internal static unsafe CDiffToolbarProxy*nf(CDiffToolbarProxy*self, CDiffToolbarProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new DiffToolbar and stores a handle to it in self.
    /// </summary>
    internal static unsafe CDiffToolbarProxy*ne(CDiffToolbarProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.DiffToolbar());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the DiffToolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void ng(CDiffToolbarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.DiffToolbar)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the DiffToolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void nh(CDiffToolbarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.DiffToolbar)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Forwards a key code to the DiffToolbar as an int32.
    /// </summary>
    internal static unsafe void ni(CDiffToolbarProxy*self, uint32_t key)
    {
        ((WpfControls.DiffToolbar)kn((msclr.gcroot_auto*)self)).TransferKeyMessage((int32_t)key);
    }

    /// <summary>
    /// Copy constructor for FullscreenTool_List proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CFullscreenToolListProxy*nk(CFullscreenToolListProxy*self, CFullscreenToolListProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for FullscreenTool_List proxies through pw.
    /// </summary>
    internal static unsafe CFullscreenToolListProxy*nl(CFullscreenToolListProxy*self, CFullscreenToolListProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new FullscreenTool_List and stores a handle to it in self.
    /// </summary>
    internal static unsafe CFullscreenToolListProxy*nk(CFullscreenToolListProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.FullscreenTool_List());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the list's WPFControlEvent.
    /// </summary>
    internal static unsafe void nm(CFullscreenToolListProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.FullscreenTool_List)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the list's WPFControlEvent.
    /// </summary>
    internal static unsafe void nn(CFullscreenToolListProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.FullscreenTool_List)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Passes the current tool number to SetGroup with no range check here.
    /// </summary>
    internal static unsafe void no(CFullscreenToolListProxy*self, int32_t nCurTool)
    {
        ((WpfControls.FullscreenTool_List)kn((msclr.gcroot_auto*)self)).SetGroup(nCurTool);
    }

    /// <summary>
    /// Copy constructor for FullscreenTool proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CFullscreenToolProxy*np(CFullscreenToolProxy*self, CFullscreenToolProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for FullscreenTool proxies through pw.
    /// </summary>
    internal static unsafe CFullscreenToolProxy*nq(CFullscreenToolProxy*self, CFullscreenToolProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new FullscreenTool and stores a handle to it in self.
    /// </summary>
    internal static unsafe CFullscreenToolProxy*np(CFullscreenToolProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.FullscreenTool());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the FullscreenTool's WPFControlEvent.
    /// </summary>
    internal static unsafe void nr(CFullscreenToolProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.FullscreenTool)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the FullscreenTool's WPFControlEvent.
    /// </summary>
    internal static unsafe void ns(CFullscreenToolProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.FullscreenTool)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Passes the tool number to SetTool unchanged.
    /// </summary>
    internal static unsafe void nt(CFullscreenToolProxy*self, int32_t nTool)
    {
        ((WpfControls.FullscreenTool)kn((msclr.gcroot_auto*)self)).SetTool(nTool);
    }

    /// <summary>
    /// Copy constructor for got-focus argument proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CGotFocusEventArgsProxy*nu(CGotFocusEventArgsProxy*self, CGotFocusEventArgsProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for got-focus argument proxies through pw.
    /// </summary>
    internal static unsafe CGotFocusEventArgsProxy*nv(CGotFocusEventArgsProxy*self, CGotFocusEventArgsProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Same pattern as jv, for the got-focus bridge: repoint the handle, then replace the callback
    /// at offset 8 with source's through oq and op.
    /// </summary>
    internal static unsafe GotFocusEventBridge*nx(GotFocusEventBridge*self, GotFocusEventBridge*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        std.GotFocusCallbackPtr* target;
        std.GotFocusCallbackPtr* other = (std.GotFocusCallbackPtr*)((byte*)source + 8);
        target = (std.GotFocusCallbackPtr*)((byte*)self + 8);
        // The address comparison skips both calls when self and source are the same bridge.
        if ((nint)target != (nint)other)
        {
            oq((std.GotFocusCallbackPtrBase*)target);
            op((std.GotFocusCallbackPtrBase*)target, (std.GotFocusCallbackPtrBase*)other);
        }
        return self;
    }

    /// <summary>
    /// Constructs a got-focus handler by running nw on the bridge at the same address.
    /// </summary>
    internal static unsafe CGotFocusEventHandler*ny(CGotFocusEventHandler*self)
    {
        nw((GotFocusEventBridge*)self);
        return self;
    }

    /// <summary>
    /// Destroys a got-focus handler by running of on its bridge view.
    /// </summary>
    internal static unsafe void nz(CGotFocusEventHandler*self)
    {
        of((GotFocusEventBridge*)self);
    }

    /// <summary>
    /// Got-focus handler assignment reuses nx, including its self-assignment check.
    /// </summary>
    internal static unsafe CGotFocusEventHandler*oa(CGotFocusEventHandler*self, CGotFocusEventHandler*source)
    {
        nx((GotFocusEventBridge*)self, (GotFocusEventBridge*)source);
        return self;
    }

    /// <summary>
    /// Destructor for got-focus bridge proxies through pv.
    /// </summary>
    internal static unsafe void ob(GotFocusEventBridgeProxy*self)
    {
        pv((CManagedObjectProxy*)self);
    }

    /// <summary>
    /// Copy constructor for got-focus handler proxies. Both copies yield the same delegate for vr
    /// and vs.
    /// </summary>
    [SpecialName]
    internal static unsafe CGotFocusEventHandlerProxy*oc(CGotFocusEventHandlerProxy*self, CGotFocusEventHandlerProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for got-focus handler proxies through pw.
    /// </summary>
    internal static unsafe CGotFocusEventHandlerProxy*od(CGotFocusEventHandlerProxy*self, CGotFocusEventHandlerProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Returns HwndLostFocus from the event arguments as a native window handle. The IntPtr value
    /// is reused as the pointer, with no copy or ownership involved.
    /// </summary>
    internal static unsafe HWND__*oe(CGotFocusEventArgsProxy*self)
    {
        IntPtr ptr = ((WpfControls.GotFocusEventArgs)kn((msclr.gcroot_auto*)self)).HwndLostFocus;
        return (HWND__*)ptr.ToPointer();
    }

    /// <summary>
    /// Installs a got-focus callback at offset 8 of the bridge, skipping oq and op when
    /// eventHandler is that slot.
    /// </summary>
    internal static unsafe void og(GotFocusEventBridge*self, std.GotFocusCallbackPtr*eventHandler)
    {
        std.GotFocusCallbackPtr* current = (std.GotFocusCallbackPtr*)((byte*)self + 8);
        if ((nint)current != (nint)eventHandler)
        {
            oq((std.GotFocusCallbackPtrBase*)current);
            op((std.GotFocusCallbackPtrBase*)current, (std.GotFocusCallbackPtrBase*)eventHandler);
        }
    }

    /// <summary>
    /// Copy constructor for got-focus bridge proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe GotFocusEventBridgeProxy*oj(GotFocusEventBridgeProxy*self, GotFocusEventBridgeProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for got-focus bridge proxies through pw.
    /// </summary>
    internal static unsafe GotFocusEventBridgeProxy*ok(GotFocusEventBridgeProxy*self, GotFocusEventBridgeProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Destructor for got-focus argument proxies through pv.
    /// </summary>
    internal static unsafe void om(CGotFocusEventArgsProxy*self)
    {
        pv((CManagedObjectProxy*)self);
    }

    /// <summary>
    /// Passes the got-focus callback base straight to oq.
    /// </summary>
    internal static unsafe void oo(std.GotFocusCallbackPtrBase*self)
    {
        oq(self);
    }

    /// <summary>
    /// Copy constructor for MenuList proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CMenuListProxy*os(CMenuListProxy*self, CMenuListProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for MenuList proxies through pw.
    /// </summary>
    internal static unsafe CMenuListProxy*ot(CMenuListProxy*self, CMenuListProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new MenuList and stores a handle to it in self.
    /// </summary>
    internal static unsafe CMenuListProxy*os(CMenuListProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.MenuList());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the MenuList's WPFControlEvent.
    /// </summary>
    internal static unsafe void ou(CMenuListProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.MenuList)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the MenuList's WPFControlEvent.
    /// </summary>
    internal static unsafe void ov(CMenuListProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.MenuList)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Passes the group, the integer parameter and a copied string parameter to SetGroup. A null
    /// param2 arrives as an empty string.
    /// </summary>
    internal static unsafe void ow(CMenuListProxy*self, int32_t group, int32_t param, char*param2)
    {
        ((WpfControls.MenuList)kn((msclr.gcroot_auto*)self)).SetGroup(group, param, new string(param2));
    }

    /// <summary>
    /// Passes the group and parameter to UpdateList without a string argument.
    /// </summary>
    internal static unsafe void ox(CMenuListProxy*self, int32_t group, int32_t param)
    {
        ((WpfControls.MenuList)kn((msclr.gcroot_auto*)self)).UpdateList(group, param);
    }

    /// <summary>
    /// Copy constructor for merge-list thumbnail proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CMergeListThumbnailProxy*oy(CMergeListThumbnailProxy*self, CMergeListThumbnailProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for merge-list thumbnail proxies through pw.
    /// </summary>
    internal static unsafe CMergeListThumbnailProxy*oz(CMergeListThumbnailProxy*self, CMergeListThumbnailProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new MergeListThumbnailView and stores a handle to it in self.
    /// </summary>
    internal static unsafe CMergeListThumbnailProxy*oy(CMergeListThumbnailProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.MergeListThumbnailView());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Shows the view through ShowDialog, then returns its selecttemplate field as a caller-owned
    /// HGlobal string.
    /// </summary>
    internal static unsafe char* pa(CMergeListThumbnailProxy*self)
    {
        ((WpfControls.MergeListThumbnailView)kn((msclr.gcroot_auto*)self)).ShowDialog();
        // selecttemplate is read only after ShowDialog has returned, so the result reflects the
        // state the view was left in.
        IntPtr ptr = Marshal.StringToHGlobalAuto(((WpfControls.MergeListThumbnailView)kn((msclr.gcroot_auto*)self)).selecttemplate);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Passes a copied template path to SetTemplatePath. A null path arrives as an empty string.
    /// </summary>
    internal static unsafe void pb(CMergeListThumbnailProxy*self, char*path)
    {
        ((WpfControls.MergeListThumbnailView)kn((msclr.gcroot_auto*)self)).SetTemplatePath(new string(path));
    }

    /// <summary>
    /// Copy constructor for MessageBar proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CMessageBarProxy*pc(CMessageBarProxy*self, CMessageBarProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for MessageBar proxies through pw.
    /// </summary>
    internal static unsafe CMessageBarProxy*pd(CMessageBarProxy*self, CMessageBarProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new MessageBar and stores a handle to it in self.
    /// </summary>
    internal static unsafe CMessageBarProxy*pc(CMessageBarProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.MessageBar());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the MessageBar's WPFControlEvent.
    /// </summary>
    internal static unsafe void pe(CMessageBarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.MessageBar)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the MessageBar's WPFControlEvent.
    /// </summary>
    internal static unsafe void pf(CMessageBarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.MessageBar)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Writes the message text and then the link text onto the bar's _messageItem. Each is looked
    /// up again through kn, and each null pointer becomes an empty string.
    /// </summary>
    internal static unsafe void pg(CMessageBarProxy*self, char*message, char*link)
    {
        ((WpfControls.MessageBar)kn((msclr.gcroot_auto*)self))._messageItem.MessageString = new string(message);
        ((WpfControls.MessageBar)kn((msclr.gcroot_auto*)self))._messageItem.LinkMessage = new string(link);
    }

    /// <summary>
    /// Copy constructor for OcrDialog proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe COcrDialogProxy*ph(COcrDialogProxy*self, COcrDialogProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for OcrDialog proxies through pw.
    /// </summary>
    internal static unsafe COcrDialogProxy*pi(COcrDialogProxy*self, COcrDialogProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new OcrDialog and stores a handle to it in self.
    /// </summary>
    internal static unsafe COcrDialogProxy*ph(COcrDialogProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.OcrDialog());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the OCR dialog's WPFControlEvent.
    /// </summary>
    internal static unsafe void pj(COcrDialogProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.OcrDialog)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the OCR dialog's WPFControlEvent.
    /// </summary>
    internal static unsafe void pk(COcrDialogProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.OcrDialog)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Forwards a key code to the OCR dialog as an int32.
    /// </summary>
    internal static unsafe void pl(COcrDialogProxy*self, uint32_t key)
    {
        ((WpfControls.OcrDialog)kn((msclr.gcroot_auto*)self)).TransferKeyMessage((int32_t)key);
    }

    /// <summary>
    /// Passes the copied token, the copied origin path and the type number to SetAccessToken, in
    /// that order.
    /// </summary>
    internal static unsafe void pm(COcrDialogProxy*self, char*accessToken, char*originPath, int32_t type)
    {
        ((WpfControls.OcrDialog)kn((msclr.gcroot_auto*)self)).SetAccessToken(new string(accessToken), new string(originPath), type);
    }

    /// <summary>
    /// Copy constructor for RegisterLicenseWindow proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CRegisterLicenseWindowProxy*pn(CRegisterLicenseWindowProxy*self, CRegisterLicenseWindowProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for RegisterLicenseWindow proxies through pw.
    /// </summary>
    internal static unsafe CRegisterLicenseWindowProxy*po(CRegisterLicenseWindowProxy*self, CRegisterLicenseWindowProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new RegisterLicenseWindow and stores a handle to it in self.
    /// </summary>
    internal static unsafe CRegisterLicenseWindowProxy*pn(CRegisterLicenseWindowProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.RegisterLicenseWindow());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the license window's WPFControlEvent.
    /// </summary>
    internal static unsafe void pp(CRegisterLicenseWindowProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.RegisterLicenseWindow)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the license window's WPFControlEvent.
    /// </summary>
    internal static unsafe void pq(CRegisterLicenseWindowProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.RegisterLicenseWindow)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// WindowTitle and Msg are set before ShowDialog so the window has them when it opens.
    /// Afterwards LicenseInput is returned as a caller-owned HGlobal string.
    /// </summary>
    internal static unsafe char* pr(CRegisterLicenseWindowProxy*self, char*strTitle, char*strMsg)
    {
        ((WpfControls.RegisterLicenseWindow)kn((msclr.gcroot_auto*)self)).WindowTitle = new string(strTitle);
        ((WpfControls.RegisterLicenseWindow)kn((msclr.gcroot_auto*)self)).Msg = new string(strMsg);
        ((WpfControls.RegisterLicenseWindow)kn((msclr.gcroot_auto*)self)).ShowDialog();
        // LicenseInput is read after ShowDialog returns and marshaled with StringToHGlobalAuto.
        // The caller frees the buffer with FreeHGlobal or its native equivalent.
        IntPtr ptr = Marshal.StringToHGlobalAuto(((WpfControls.RegisterLicenseWindow)kn((msclr.gcroot_auto*)self)).LicenseInput);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Copy constructor for SampleContent proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CSampleContentProxy*ps(CSampleContentProxy*self, CSampleContentProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for SampleContent proxies through pw.
    /// </summary>
    internal static unsafe CSampleContentProxy*pt(CSampleContentProxy*self, CSampleContentProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new SampleContent and stores a handle to it in self.
    /// </summary>
    internal static unsafe CSampleContentProxy*ps(CSampleContentProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.SampleContent());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Default constructor for the base proxy. qc allocates a handle whose target is null, so the
    /// slot is already valid for pw and km before any object is assigned, and qb reports true for
    /// it.
    /// </summary>
    internal static unsafe CManagedObjectProxy*pu(CManagedObjectProxy*self)
    {
        qc((msclr.gcroot_auto*)self);
        return self;
    }

    /// <summary>
    /// Copy constructor used by the typed copy helpers. qc reads source's target and allocates a
    /// fresh handle to it.
    /// </summary>
    [SpecialName]
    internal static unsafe CManagedObjectProxy*pu(CManagedObjectProxy*self, CManagedObjectProxy*source)
    {
        qc((msclr.gcroot_auto*)self, (msclr.gcroot_auto*)source);
        return self;
    }

    /// <summary>
    /// Destructor used by the typed destructors. It hands the slot to km, which frees the handle
    /// and zeroes it.
    /// </summary>
    internal static unsafe void pv(CManagedObjectProxy*self)
    {
        km((msclr.gcroot_auto*)self);
    }

    /// <summary>
    /// Assignment used by the typed assignment helpers. GCHandle is a struct, but setting Target on
    /// this copy changes the runtime handle itself, so the slot needs no rewrite. Example: self
    /// holds handle H to A and source holds handle K to B; afterwards H refers to B, K still refers
    /// to B, and no handle was created.
    /// </summary>
    internal static unsafe CManagedObjectProxy*pw(CManagedObjectProxy*self, CManagedObjectProxy*source)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int32_t*)self));
        handle.Target = kn((msclr.gcroot_auto*)source);
        return self;
    }

    /// <summary>
    /// Disposes the target if it implements IDisposable. Other targets and a null target are left
    /// alone. The handle stays allocated; freeing it is pv's job.
    /// </summary>
    internal static unsafe void px(CManagedObjectProxy*self)
    {
        IDisposable disposable = kn((msclr.gcroot_auto*)self) as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
        }
    }

    /// <summary>
    /// Compares targets by calling Equals on self's object, so the result follows that type's
    /// Equals, which is reference identity unless overridden. A null target on self throws
    /// NullReferenceException.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool py(CManagedObjectProxy*self, CManagedObjectProxy*other)
    {
        object obj = kn((msclr.gcroot_auto*)other);
        return kn((msclr.gcroot_auto*)self).Equals(obj);
    }

    /// <summary>
    /// True only when the handle's target is null. jp returns this value directly and jo negates
    /// it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qb(CManagedObjectProxy*self)
    {
        return kn((msclr.gcroot_auto*)self) == null;
    }

    /// <summary>
    /// Allocates a Normal handle around null and stores its value in self's first 4 bytes.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe msclr.gcroot_auto*qc(msclr.gcroot_auto*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(null);
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Reads source's target through its handle and allocates a separate handle to it. self and
    /// source can then be freed independently.
    /// </summary>
    [SpecialName]
    internal static unsafe msclr.gcroot_auto*qc(msclr.gcroot_auto*self, msclr.gcroot_auto*source)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(GCHandle.FromIntPtr(new IntPtr(*(int32_t*)source)).Target);
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Copy constructor for SealList proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CSealListProxy*qe(CSealListProxy*self, CSealListProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for SealList proxies through pw.
    /// </summary>
    internal static unsafe CSealListProxy*qf(CSealListProxy*self, CSealListProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new SealList and stores a handle to it in self.
    /// </summary>
    internal static unsafe CSealListProxy*qe(CSealListProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.SealList());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the SealList's WPFControlEvent.
    /// </summary>
    internal static unsafe void qg(CSealListProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.SealList)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the SealList's WPFControlEvent.
    /// </summary>
    internal static unsafe void qh(CSealListProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.SealList)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Passes a copied path to SetSealList. A null path arrives as an empty string.
    /// </summary>
    internal static unsafe void qi(CSealListProxy*self, char*path)
    {
        ((WpfControls.SealList)kn((msclr.gcroot_auto*)self)).SetSealList(new string(path));
    }

    /// <summary>
    /// Builds a managed string from a native CStringT, using the count from za and the pointer from
    /// yt. The count is viewed as unsigned, so a negative count shows up as a huge value and is
    /// rejected along with anything above int.MaxValue. Example: a count of 5 copies exactly five
    /// UTF-16 characters from the pointer, including embedded zeros.
    /// </summary>
    internal static unsafe string MarshalCStringToString(ATL.CStringT*_from_obj)
    {
        uint32_t num = (uint32_t)za((ATL.CSimpleStringT*)_from_obj);
        char* ptr = yt((ATL.CSimpleStringT*)_from_obj);
        if (num > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        return new string(ptr, 0, (int)num);
    }

    /// <summary>
    /// Copy constructor for SerialWindow proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CSerialWindowProxy*qk(CSerialWindowProxy*self, CSerialWindowProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for SerialWindow proxies through pw.
    /// </summary>
    internal static unsafe CSerialWindowProxy*ql(CSerialWindowProxy*self, CSerialWindowProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new SerialWindow and stores a handle to it in self.
    /// </summary>
    internal static unsafe CSerialWindowProxy*qk(CSerialWindowProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.SerialWindow());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the SerialWindow's WPFControlEvent.
    /// </summary>
    internal static unsafe void qm(CSerialWindowProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.SerialWindow)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the SerialWindow's WPFControlEvent.
    /// </summary>
    internal static unsafe void qn(CSerialWindowProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.SerialWindow)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Prefills serialInput with the native serial, shows the window, then returns serialInput as
    /// read after ShowDialog. If nothing changed it, the caller gets back a caller-owned copy of
    /// the text it passed in.
    /// </summary>
    internal static unsafe char* qo(CSerialWindowProxy*self, char*serial)
    {
        ((WpfControls.SerialWindow)kn((msclr.gcroot_auto*)self)).serialInput = new string(serial);
        ((WpfControls.SerialWindow)kn((msclr.gcroot_auto*)self)).ShowDialog();
        IntPtr ptr = Marshal.StringToHGlobalAuto(((WpfControls.SerialWindow)kn((msclr.gcroot_auto*)self)).serialInput);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Passes the check result code to SetCheckSerialResult unchanged.
    /// </summary>
    internal static unsafe void qp(CSerialWindowProxy*self, int32_t nResult)
    {
        ((WpfControls.SerialWindow)kn((msclr.gcroot_auto*)self)).SetCheckSerialResult(nResult);
    }

    /// <summary>
    /// Copy constructor for SideToolbar proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CSideToolbarProxy*qq(CSideToolbarProxy*self, CSideToolbarProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for SideToolbar proxies through pw.
    /// </summary>
    internal static unsafe CSideToolbarProxy*qr(CSideToolbarProxy*self, CSideToolbarProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new SideToolbar and stores a handle to it in self.
    /// </summary>
    internal static unsafe CSideToolbarProxy*qq(CSideToolbarProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.SideToolbar());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Opens a new WebViewWindow for the given address on every call and ignores self. The window's
    /// _result, read after ShowDialog returns, goes back as a caller-owned HGlobal string.
    /// </summary>
    internal static unsafe char* qs(CSideToolbarProxy*self, char*uri)
    {
        WpfControls.Windows.WebViewWindow webViewWindow = new WpfControls.Windows.WebViewWindow();
        webViewWindow.SetSourceUri(new string(uri));
        webViewWindow.ShowDialog();
        IntPtr ptr = Marshal.StringToHGlobalAuto(webViewWindow._result);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Shows a fresh SetPasswordWindow on every call, independent of self, and returns its _result
    /// in a caller-owned HGlobal buffer.
    /// </summary>
    internal static unsafe char* qt(CSideToolbarProxy*self)
    {
        WpfControls.SetPasswordWindow setPasswordWindow = new WpfControls.SetPasswordWindow();
        setPasswordWindow.ShowDialog();
        IntPtr ptr = Marshal.StringToHGlobalAuto(setPasswordWindow._result);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Shows a fresh DecryptPDFWindow built with the copied filename and returns _password, not
    /// _result, in a caller-owned buffer.
    /// </summary>
    internal static unsafe char* qu(CSideToolbarProxy*self, char*filename)
    {
        WpfControls.DecryptPDFWindow decryptPDFWindow = new WpfControls.DecryptPDFWindow(new string(filename));
        decryptPDFWindow.ShowDialog();
        IntPtr ptr = Marshal.StringToHGlobalAuto(decryptPDFWindow._password);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the SideToolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void qx(CSideToolbarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.SideToolbar)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the SideToolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void qy(CSideToolbarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.SideToolbar)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Writes the current-page text and then the total-page text onto _pageItem. Both arrive as
    /// strings, not numbers, and a null pointer becomes an empty string.
    /// </summary>
    internal static unsafe void qz(CSideToolbarProxy*self, char*curpage, char*totalpage)
    {
        ((WpfControls.SideToolbar)kn((msclr.gcroot_auto*)self))._pageItem.CurPage = new string(curpage);
        ((WpfControls.SideToolbar)kn((msclr.gcroot_auto*)self))._pageItem.TotalPage = new string(totalpage);
    }

    /// <summary>
    /// Passes the enabled state of the previous and next page buttons, each marshaled as a one-byte
    /// bool.
    /// </summary>
    internal static unsafe void ra(CSideToolbarProxy*self, [MarshalAs(UnmanagedType.U1)] bool prev, [MarshalAs(UnmanagedType.U1)] bool next)
    {
        ((WpfControls.SideToolbar)kn((msclr.gcroot_auto*)self)).SetEnablePageBtn(prev, next);
    }

    /// <summary>
    /// Passes the pane identifier to ShowPane after converting it from unsigned to int32.
    /// </summary>
    internal static unsafe void rb(CSideToolbarProxy*self, uint32_t paneId)
    {
        ((WpfControls.SideToolbar)kn((msclr.gcroot_auto*)self)).ShowPane((int32_t)paneId);
    }

    /// <summary>
    /// Asks the SideToolbar to run InitializePanes. No native data is passed.
    /// </summary>
    internal static unsafe void rc(CSideToolbarProxy*self)
    {
        ((WpfControls.SideToolbar)kn((msclr.gcroot_auto*)self)).InitializePanes();
    }

    /// <summary>
    /// Unlike most string parameters here, a null btnName reaches SetCheckValue as null instead of
    /// as an empty string.
    /// </summary>
    internal static unsafe void rd(CSideToolbarProxy*self, char*btnName, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        string value;
        // This explicit test is what keeps null distinct, because new string on a null pointer
        // would give an empty string.
        if (btnName == null)
        {
            value = null;
        } else
        {
            value = new string(btnName);
        }
        ((WpfControls.SideToolbar)kn((msclr.gcroot_auto*)self)).SetCheckValue(value, bValue);
    }

    /// <summary>
    /// Writes the static DocumentInfo.IsOpened flag. self is not used, so the flag is shared state,
    /// not per-toolbar.
    /// </summary>
    internal static unsafe void re(CSideToolbarProxy*self, [MarshalAs(UnmanagedType.U1)] bool isOpened)
    {
        WpfControls.Helpers.DocumentInfo.IsOpened = isOpened;
    }

    /// <summary>
    /// Writes the static DocumentInfo.IsSyncCloud flag, again without using self.
    /// </summary>
    internal static unsafe void rf(CSideToolbarProxy*self, [MarshalAs(UnmanagedType.U1)] bool isSyncCloud)
    {
        WpfControls.Helpers.DocumentInfo.IsSyncCloud = isSyncCloud;
    }

    /// <summary>
    /// Copy constructor for SideToolbar_Edit4 proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CSideToolbar_Edit4Proxy*rh(CSideToolbar_Edit4Proxy*self, CSideToolbar_Edit4Proxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for SideToolbar_Edit4 proxies through pw.
    /// </summary>
    internal static unsafe CSideToolbar_Edit4Proxy*ri(CSideToolbar_Edit4Proxy*self, CSideToolbar_Edit4Proxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new SideToolbar_Edit4 and stores a handle to it in self.
    /// </summary>
    internal static unsafe CSideToolbar_Edit4Proxy*rh(CSideToolbar_Edit4Proxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.SideToolbar_Edit4());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Same as qs for the Edit4 toolbar: a new WebViewWindow each call, self unused, and _result
    /// returned in a caller-owned buffer.
    /// </summary>
    internal static unsafe char* rj(CSideToolbar_Edit4Proxy*self, char*uri)
    {
        WpfControls.Windows.WebViewWindow webViewWindow = new WpfControls.Windows.WebViewWindow();
        webViewWindow.SetSourceUri(new string(uri));
        webViewWindow.ShowDialog();
        IntPtr ptr = Marshal.StringToHGlobalAuto(webViewWindow._result);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Same as qt: a fresh SetPasswordWindow whose _result is returned in a caller-owned buffer.
    /// </summary>
    internal static unsafe char* rk(CSideToolbar_Edit4Proxy*self)
    {
        WpfControls.SetPasswordWindow setPasswordWindow = new WpfControls.SetPasswordWindow();
        setPasswordWindow.ShowDialog();
        IntPtr ptr = Marshal.StringToHGlobalAuto(setPasswordWindow._result);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Same as qu: a fresh DecryptPDFWindow for the copied filename, returning _password.
    /// </summary>
    internal static unsafe char* rl(CSideToolbar_Edit4Proxy*self, char*filename)
    {
        WpfControls.DecryptPDFWindow decryptPDFWindow = new WpfControls.DecryptPDFWindow(new string(filename));
        decryptPDFWindow.ShowDialog();
        IntPtr ptr = Marshal.StringToHGlobalAuto(decryptPDFWindow._password);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the Edit4 toolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void ro(CSideToolbar_Edit4Proxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.SideToolbar_Edit4)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the Edit4 toolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void rp(CSideToolbar_Edit4Proxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.SideToolbar_Edit4)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Writes the page texts onto the Edit4 toolbar's _pageItem in the same order as qz.
    /// </summary>
    internal static unsafe void rq(CSideToolbar_Edit4Proxy*self, char*curpage, char*totalpage)
    {
        ((WpfControls.SideToolbar_Edit4)kn((msclr.gcroot_auto*)self))._pageItem.CurPage = new string(curpage);
        ((WpfControls.SideToolbar_Edit4)kn((msclr.gcroot_auto*)self))._pageItem.TotalPage = new string(totalpage);
    }

    /// <summary>
    /// Passes the page-button states to the Edit4 toolbar.
    /// </summary>
    internal static unsafe void rr(CSideToolbar_Edit4Proxy*self, [MarshalAs(UnmanagedType.U1)] bool prev, [MarshalAs(UnmanagedType.U1)] bool next)
    {
        ((WpfControls.SideToolbar_Edit4)kn((msclr.gcroot_auto*)self)).SetEnablePageBtn(prev, next);
    }

    /// <summary>
    /// Passes the pane identifier to ShowPane as an int32.
    /// </summary>
    internal static unsafe void rs(CSideToolbar_Edit4Proxy*self, uint32_t paneId)
    {
        ((WpfControls.SideToolbar_Edit4)kn((msclr.gcroot_auto*)self)).ShowPane((int32_t)paneId);
    }

    /// <summary>
    /// Asks the Edit4 toolbar to run InitializePanes.
    /// </summary>
    internal static unsafe void rt(CSideToolbar_Edit4Proxy*self)
    {
        ((WpfControls.SideToolbar_Edit4)kn((msclr.gcroot_auto*)self)).InitializePanes();
    }

    /// <summary>
    /// Keeps a null btnName as null, the same as rd.
    /// </summary>
    internal static unsafe void ru(CSideToolbar_Edit4Proxy*self, char*btnName, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        string value;
        // The explicit null test is needed because new string would turn a null pointer into an
        // empty string.
        if (btnName == null)
        {
            value = null;
        } else
        {
            value = new string(btnName);
        }
        ((WpfControls.SideToolbar_Edit4)kn((msclr.gcroot_auto*)self)).SetCheckValue(value, bValue);
    }

    /// <summary>
    /// Writes the same static DocumentInfo.IsOpened flag that re writes, so either toolbar variant
    /// changes it for both.
    /// </summary>
    internal static unsafe void rv(CSideToolbar_Edit4Proxy*self, [MarshalAs(UnmanagedType.U1)] bool isOpened)
    {
        WpfControls.Helpers.DocumentInfo.IsOpened = isOpened;
    }

    /// <summary>
    /// Writes the same static DocumentInfo.IsSyncCloud flag as rf.
    /// </summary>
    internal static unsafe void rw(CSideToolbar_Edit4Proxy*self, [MarshalAs(UnmanagedType.U1)] bool isSyncCloud)
    {
        WpfControls.Helpers.DocumentInfo.IsSyncCloud = isSyncCloud;
    }

    /// <summary>
    /// Always returns 0 and has no side effects.
    /// </summary>
    internal unsafe static int32_t _AfxInitManaged()
    {
        return 0;
    }

    internal static unsafe void RegisterModuleExit()
    {
        // Registers ModuleExit to run at module exit through the managed exit list.
        _atexit_m((delegate*<void>)(&ModuleExit));
    }

    /// <summary>
    /// Reads the 32-bit value stored at self as a native pointer and passes it to ze.
    /// </summary>
    internal static unsafe void DestructMarshalContext(msclr.interop.details.marshal_context_ptr* self)
    {
        ze((void*)*(int32_t*)self);
    }

    /// <summary>
    /// Copy constructor for StickerList proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CStickerListProxy*tl(CStickerListProxy*self, CStickerListProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for StickerList proxies through pw.
    /// </summary>
    internal static unsafe CStickerListProxy*tm(CStickerListProxy*self, CStickerListProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new StickerList and stores a handle to it in self.
    /// </summary>
    internal static unsafe CStickerListProxy*tl(CStickerListProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.StickerList());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the StickerList's WPFControlEvent.
    /// </summary>
    internal static unsafe void tn(CStickerListProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.StickerList)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the StickerList's WPFControlEvent.
    /// </summary>
    internal static unsafe void to(CStickerListProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.StickerList)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Passes the tab number to SetStickerList with no range check here.
    /// </summary>
    internal static unsafe void tp(CStickerListProxy*self, int32_t nTabNum)
    {
        ((WpfControls.StickerList)kn((msclr.gcroot_auto*)self)).SetStickerList(nTabNum);
    }

    /// <summary>
    /// Passes a copied root path to SetStickerRootPath. A null path arrives as an empty string.
    /// </summary>
    internal static unsafe void tq(CStickerListProxy*self, char*path)
    {
        ((WpfControls.StickerList)kn((msclr.gcroot_auto*)self)).SetStickerRootPath(new string(path));
    }

    /// <summary>
    /// Copy constructor for Toolkit proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CToolkitProxy*tr(CToolkitProxy*self, CToolkitProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for Toolkit proxies through pw.
    /// </summary>
    internal static unsafe CToolkitProxy*ts(CToolkitProxy*self, CToolkitProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new Toolkit and stores a handle to it in self.
    /// </summary>
    internal static unsafe CToolkitProxy*tr(CToolkitProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.Toolkit());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the Toolkit's WPFControlEvent.
    /// </summary>
    internal static unsafe void tt(CToolkitProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.Toolkit)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the Toolkit's WPFControlEvent.
    /// </summary>
    internal static unsafe void tu(CToolkitProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.Toolkit)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Passes the tool number to UpdateCurrentTool unchanged.
    /// </summary>
    internal static unsafe void tv(CToolkitProxy*self, int32_t tool)
    {
        ((WpfControls.Toolkit)kn((msclr.gcroot_auto*)self)).UpdateCurrentTool(tool);
    }

    /// <summary>
    /// Passes the four permission values as int32 in annotate, change, print, encrypted order. They
    /// are not turned into bools here.
    /// </summary>
    internal static unsafe void tw(CToolkitProxy*self, int32_t okToAnnot, int32_t okToChange, int32_t okToPrint, int32_t isEncrypted)
    {
        ((WpfControls.Toolkit)kn((msclr.gcroot_auto*)self)).UpdatePermissions(okToAnnot, okToChange, okToPrint, isEncrypted);
    }

    /// <summary>
    /// Passes the login state number to SetLoginState unchanged.
    /// </summary>
    internal static unsafe void tx(CToolkitProxy*self, int32_t nLoginState)
    {
        ((WpfControls.Toolkit)kn((msclr.gcroot_auto*)self)).SetLoginState(nLoginState);
    }

    /// <summary>
    /// Copy constructor for TopToolbar proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CTopToolbarProxy*ty(CTopToolbarProxy*self, CTopToolbarProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for TopToolbar proxies through pw.
    /// </summary>
    internal static unsafe CTopToolbarProxy*tz(CTopToolbarProxy*self, CTopToolbarProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new TopToolbar and stores a handle to it in self.
    /// </summary>
    internal static unsafe CTopToolbarProxy*ty(CTopToolbarProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.TopToolbar());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the TopToolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void ua(CTopToolbarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.TopToolbar)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the TopToolbar's WPFControlEvent.
    /// </summary>
    internal static unsafe void ub(CTopToolbarProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.TopToolbar)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Forwards a key code to the TopToolbar as an int32.
    /// </summary>
    internal static unsafe void uc(CTopToolbarProxy*self, uint32_t key)
    {
        ((WpfControls.TopToolbar)kn((msclr.gcroot_auto*)self)).TransferKeyMessage((int32_t)key);
    }

    /// <summary>
    /// Passes the new width and height to the TopToolbar's UpdateSize unchanged.
    /// </summary>
    internal static unsafe void ud(CTopToolbarProxy*self, int32_t cx, int32_t cy)
    {
        ((WpfControls.TopToolbar)kn((msclr.gcroot_auto*)self)).UpdateSize(cx, cy);
    }

    /// <summary>
    /// Copy constructor for TraversalRequest proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CTraversalRequestProxy*ue(CTraversalRequestProxy*self, CTraversalRequestProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for TraversalRequest proxies through pw.
    /// </summary>
    internal static unsafe CTraversalRequestProxy*uf(CTraversalRequestProxy*self, CTraversalRequestProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Wraps a new WPF TraversalRequest. The interop direction is cast numerically to
    /// System.Windows.Input.FocusNavigationDirection, so both enums must keep the same underlying
    /// values.
    /// </summary>
    internal static unsafe CTraversalRequestProxy*ue(CTraversalRequestProxy*self, Interop.FocusNavigationDirection focusNavigationDirection)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new TraversalRequest((FocusNavigationDirection)focusNavigationDirection));
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Converts the request's direction back to the interop enum by the same numeric cast.
    /// </summary>
    internal static unsafe Interop.FocusNavigationDirection ug(CTraversalRequestProxy*self)
    {
        return (Interop.FocusNavigationDirection)((TraversalRequest)kn((msclr.gcroot_auto*)self)).FocusNavigationDirection;
    }

    /// <summary>
    /// Reads the request's Wrapped flag.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool uh(CTraversalRequestProxy*self)
    {
        return ((TraversalRequest)kn((msclr.gcroot_auto*)self)).Wrapped;
    }

    /// <summary>
    /// Sets the request's Wrapped flag on the shared TraversalRequest, so every proxy holding a
    /// handle to it sees the change.
    /// </summary>
    internal static unsafe void ui(CTraversalRequestProxy*self, [MarshalAs(UnmanagedType.U1)] bool wrapped)
    {
        ((TraversalRequest)kn((msclr.gcroot_auto*)self)).Wrapped = wrapped;
    }

    /// <summary>
    /// Copy constructor for TTSPlayer proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CTTSPlayerProxy*uj(CTTSPlayerProxy*self, CTTSPlayerProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for TTSPlayer proxies through pw.
    /// </summary>
    internal static unsafe CTTSPlayerProxy*uk(CTTSPlayerProxy*self, CTTSPlayerProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new TTSPlayer and stores a handle to it in self.
    /// </summary>
    internal static unsafe CTTSPlayerProxy*uj(CTTSPlayerProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.TTSPlayer());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the TTSPlayer's WPFControlEvent.
    /// </summary>
    internal static unsafe void ul(CTTSPlayerProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.TTSPlayer)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the TTSPlayer's WPFControlEvent.
    /// </summary>
    internal static unsafe void um(CTTSPlayerProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.TTSPlayer)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Passes the text to SetText, with a null pointer kept as null rather than turned into an
    /// empty string.
    /// </summary>
    internal static unsafe void un(CTTSPlayerProxy*self, char*text)
    {
        string value;
        // new string would map a null pointer to an empty string, so null is checked first.
        if (text == null)
        {
            value = null;
        } else
        {
            value = new string(text);
        }
        ((WpfControls.TTSPlayer)kn((msclr.gcroot_auto*)self)).SetText(value);
    }

    /// <summary>
    /// Copy constructor for UserInfoView proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CUserInfoProxy*uo(CUserInfoProxy*self, CUserInfoProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for UserInfoView proxies through pw.
    /// </summary>
    internal static unsafe CUserInfoProxy*up(CUserInfoProxy*self, CUserInfoProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new UserInfoView and stores a handle to it in self.
    /// </summary>
    internal static unsafe CUserInfoProxy*uo(CUserInfoProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.UserInfoView());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the user view's WPFControlEvent.
    /// </summary>
    internal static unsafe void uq(CUserInfoProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.UserInfoView)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the user view's WPFControlEvent.
    /// </summary>
    internal static unsafe void ur(CUserInfoProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.UserInfoView)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    internal static unsafe void us(CUserInfoProxy*self, uint32_t key)
    {
    }

    /// <summary>
    /// Passes a copied image path to SetUserProfileImage. A null pointer arrives as an empty
    /// string.
    /// </summary>
    internal static unsafe void uu(CUserInfoProxy*self, char*szImg)
    {
        ((WpfControls.UserInfoView)kn((msclr.gcroot_auto*)self)).SetUserProfileImage(new string(szImg));
    }

    /// <summary>
    /// Passes the subscription flag, marshaled as a one-byte bool, to SetSubScribe.
    /// </summary>
    internal static unsafe void uv(CUserInfoProxy*self, [MarshalAs(UnmanagedType.U1)] bool bSub)
    {
        ((WpfControls.UserInfoView)kn((msclr.gcroot_auto*)self)).SetSubScribe(bSub);
    }

    /// <summary>
    /// Copy constructor for WatermarkWindow proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CWatermarkwindowProxy*uw(CWatermarkwindowProxy*self, CWatermarkwindowProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for WatermarkWindow proxies through pw.
    /// </summary>
    internal static unsafe CWatermarkwindowProxy*ux(CWatermarkwindowProxy*self, CWatermarkwindowProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new WatermarkWindow and stores a handle to it in self.
    /// </summary>
    internal static unsafe CWatermarkwindowProxy*uw(CWatermarkwindowProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.WatermarkWindow());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Unlike the other dialog helpers, nothing is marshaled back. The result is null in every
    /// case, so there is no buffer for the caller to free.
    /// </summary>
    internal static unsafe char* uy(CWatermarkwindowProxy*self)
    {
        ((WpfControls.WatermarkWindow)kn((msclr.gcroot_auto*)self)).ShowDialog();
        return null;
    }

    /// <summary>
    /// Passes the page text, copied from native memory, to SetDocPage.
    /// </summary>
    internal static unsafe void uz(CWatermarkwindowProxy*self, char*page)
    {
        ((WpfControls.WatermarkWindow)kn((msclr.gcroot_auto*)self)).SetDocPage(new string(page));
    }

    /// <summary>
    /// Sets the thumbnail image path on the window's _WatermarkItem. A null pointer becomes an
    /// empty string.
    /// </summary>
    internal static unsafe void va(CWatermarkwindowProxy*self, char*imgpath)
    {
        ((WpfControls.WatermarkWindow)kn((msclr.gcroot_auto*)self))._WatermarkItem.ThumbnailImage = new string(imgpath);
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the watermark window's WPFControlEvent.
    /// </summary>
    internal static unsafe void vb(CWatermarkwindowProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.WatermarkWindow)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the watermark window's WPFControlEvent.
    /// </summary>
    internal static unsafe void vc(CWatermarkwindowProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.WatermarkWindow)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Returns the event's Name in a caller-owned HGlobal buffer, as mr does for command events.
    /// </summary>
    internal static unsafe char* vd(CWPFControlEventArgsProxy*self)
    {
        IntPtr ptr = Marshal.StringToHGlobalAuto(((WpfControls.WPFControlEventArgs)kn((msclr.gcroot_auto*)self)).Name);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Returns the event's Value in a separate caller-owned HGlobal buffer. Each call allocates
    /// anew.
    /// </summary>
    internal static unsafe char* ve(CWPFControlEventArgsProxy*self)
    {
        IntPtr ptr = Marshal.StringToHGlobalAuto(((WpfControls.WPFControlEventArgs)kn((msclr.gcroot_auto*)self)).Value);
        return (char*)ptr.ToPointer();
    }

    /// <summary>
    /// Destructor for WPF control event argument proxies through pv.
    /// </summary>
    internal static unsafe void vf(CWPFControlEventArgsProxy*self)
    {
        pv((CManagedObjectProxy*)self);
    }

    /// <summary>
    /// Copy constructor for keyboard input sink proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe IKeyboardInputSinkProxy*vg(IKeyboardInputSinkProxy*self, IKeyboardInputSinkProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for keyboard input sink proxies through pw.
    /// </summary>
    internal static unsafe IKeyboardInputSinkProxy*vh(IKeyboardInputSinkProxy*self, IKeyboardInputSinkProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    internal static unsafe KeyboardInputSinkBridge*vi(KeyboardInputSinkBridge*self, KeyboardInputSinkBridge*source)
    {
        return self;
    }

    internal static unsafe KeyboardInputSinkSite*vj(KeyboardInputSinkSite*self, KeyboardInputSinkSite*source)
    {
        return self;
    }

    /// <summary>
    /// Copy constructor for WpfElementHost proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CWpfElementHostProxy*vk(CWpfElementHostProxy*self, CWpfElementHostProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for WpfElementHost proxies through pw.
    /// </summary>
    internal static unsafe CWpfElementHostProxy*vl(CWpfElementHostProxy*self, CWpfElementHostProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new WpfElementHost and stores a handle to it in self.
    /// </summary>
    internal static unsafe CWpfElementHostProxy*vk(CWpfElementHostProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.WpfElementHost());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Creates the host's window through WpfElementHost.Create with the style values, position,
    /// size, name and parent in native order. The IntPtr it returns is handed back as an HWND__
    /// pointer.
    /// </summary>
    internal static unsafe HWND__*vm(CWpfElementHostProxy*self, int32_t classStyle, int32_t style, int32_t exStyle, int32_t x, int32_t y, int32_t width, int32_t height, char*name, HWND__*parent)
    {
        string value;
        // A null parent pointer becomes IntPtr.Zero.
        IntPtr hwndParent = new IntPtr((void*)parent);
        // A null name is kept as null instead of becoming an empty string.
        if (name == null)
        {
            value = null;
        } else
        {
            value = new string(name);
        }
        IntPtr ptr = ((WpfControls.WpfElementHost)kn((msclr.gcroot_auto*)self)).Create(classStyle, style, exStyle, x, y, width, height, value, hwndParent);
        return (HWND__*)ptr.ToPointer();
    }

    /// <summary>
    /// Destructor for keyboard input sink proxies through pv.
    /// </summary>
    internal static unsafe void vo(IKeyboardInputSinkProxy*self)
    {
        pv((CManagedObjectProxy*)self);
    }

    /// <summary>
    /// Sets the host's Element to the child proxy's target. The cast throws InvalidCastException if
    /// that target is not a UIElement, and a null target is passed on as null.
    /// </summary>
    internal static unsafe void vq(CWpfElementHostProxy*self, CUIElementProxy*child)
    {
        System.Windows.UIElement element = (System.Windows.UIElement)kn((msclr.gcroot_auto*)child);
        ((WpfControls.WpfElementHost)kn((msclr.gcroot_auto*)self)).Element = element;
    }

    /// <summary>
    /// Subscribes to the host's GotFocus with the delegate held by the got-focus handler proxy,
    /// which must be an EventHandler&lt;GotFocusEventArgs&gt;.
    /// </summary>
    internal static unsafe void vr(CWpfElementHostProxy*self, CGotFocusEventHandlerProxy*gotFocusEventHandler)
    {
        EventHandler<WpfControls.GotFocusEventArgs> value = (EventHandler<WpfControls.GotFocusEventArgs>)kn((msclr.gcroot_auto*)gotFocusEventHandler);
        ((WpfControls.WpfElementHost)kn((msclr.gcroot_auto*)self)).GotFocus += value;
    }

    /// <summary>
    /// Removes that delegate from the host's GotFocus.
    /// </summary>
    internal static unsafe void vs(CWpfElementHostProxy*self, CGotFocusEventHandlerProxy*gotFocusEventHandler)
    {
        EventHandler<WpfControls.GotFocusEventArgs> value = (EventHandler<WpfControls.GotFocusEventArgs>)kn((msclr.gcroot_auto*)gotFocusEventHandler);
        ((WpfControls.WpfElementHost)kn((msclr.gcroot_auto*)self)).GotFocus -= value;
    }

    /// <summary>
    /// self points 4 bytes into an object whose first word is the handle, so stepping back 4 bytes
    /// reaches that slot. The target is then returned as an IKeyboardInputSink.
    /// </summary>
    internal static unsafe System.Windows.Interop.IKeyboardInputSink vt(KeyboardInputSinkBridge*self)
    {
        IntPtr intPtr;
        if (self != null)
        {
            // A null self is kept as address zero rather than turned into the address 4 bytes
            // below zero.
            intPtr = (IntPtr)self - 4;
        } else
        {
            intPtr = IntPtr.Zero;
        }
        return (System.Windows.Interop.IKeyboardInputSink)kn((msclr.gcroot_auto*)intPtr.ToPointer());
    }

    /// <summary>
    /// Uses the same 4-byte step back to the handle and returns the sink's HasFocusWithin.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vu(KeyboardInputSinkBridge*self)
    {
        IntPtr intPtr;
        if (self != null)
        {
            intPtr = (IntPtr)self - 4;
        } else
        {
            intPtr = IntPtr.Zero;
        }
        return ((System.Windows.Interop.IKeyboardInputSink)kn((msclr.gcroot_auto*)intPtr.ToPointer())).HasFocusWithin();
    }

    /// <summary>
    /// Reads the modifier keys at the moment of the call through vz and passes them on to the
    /// three-argument overload.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vv(KeyboardInputSinkBridge*self, tagMSG*pMsg)
    {
        return vv(self, pMsg, vz());
    }

    /// <summary>
    /// Takes the TraversalRequest from the request proxy, finds the sink by the 4-byte step back,
    /// and returns TabInto's answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vw(KeyboardInputSinkBridge*self, CTraversalRequestProxy*request)
    {
        TraversalRequest value = (TraversalRequest)kn((msclr.gcroot_auto*)request);
        IntPtr intPtr;
        if (self != null)
        {
            intPtr = (IntPtr)self - 4;
        } else
        {
            intPtr = IntPtr.Zero;
        }
        return ((System.Windows.Interop.IKeyboardInputSink)kn((msclr.gcroot_auto*)intPtr.ToPointer())).TabInto(value);
    }

    /// <summary>
    /// Same modifier capture as vv, for the three-argument overload of vx.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vx(KeyboardInputSinkBridge*self, tagMSG*pMsg)
    {
        return vx(self, pMsg, vz());
    }

    /// <summary>
    /// Same modifier capture as vv, for the three-argument overload of vy.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vy(KeyboardInputSinkBridge*self, tagMSG*pMsg)
    {
        return vy(self, pMsg, vz());
    }

    /// <summary>
    /// Builds a ModifierKeys set from live key state, one GetKeyState query each for 16, 17 and 18.
    /// As the flags set show, these map to Shift, Control and Alt.
    /// </summary>
    internal static Interop.ModifierKeys vz()
    {
        Interop.ModifierKeys modifierKeys = 0;
        // 32768 is the high bit of the returned short, set while the key is down. Example: Control
        // held gives a negative short, so this test is false and the next one true, and the result
        // is Control alone.
        if ((GetKeyState(16) & 32768) != 0)
        {
            modifierKeys |= Interop.ModifierKeys.Shift;
        }
        if ((GetKeyState(17) & 32768) != 0)
        {
            modifierKeys |= Interop.ModifierKeys.Control;
        }
        if ((GetKeyState(18) & 32768) != 0)
        {
            modifierKeys |= Interop.ModifierKeys.Alt;
        }
        return modifierKeys;
    }

    /// <summary>
    /// Copy constructor for ZoomList proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CZoomlistProxy*wa(CZoomlistProxy*self, CZoomlistProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for ZoomList proxies through pw.
    /// </summary>
    internal static unsafe CZoomlistProxy*wb(CZoomlistProxy*self, CZoomlistProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new ZoomList and stores a handle to it in self.
    /// </summary>
    internal static unsafe CZoomlistProxy*wa(CZoomlistProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.ZoomList());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the ZoomList's WPFControlEvent.
    /// </summary>
    internal static unsafe void wc(CZoomlistProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.ZoomList)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the ZoomList's WPFControlEvent.
    /// </summary>
    internal static unsafe void wd(CZoomlistProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.ZoomList)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Copy constructor for Zoom proxies.
    /// </summary>
    [SpecialName]
    internal static unsafe CZoomProxy*wf(CZoomProxy*self, CZoomProxy*source)
    {
        pu((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Assignment for Zoom proxies through pw.
    /// </summary>
    internal static unsafe CZoomProxy*wg(CZoomProxy*self, CZoomProxy*source)
    {
        pw((CManagedObjectProxy*)self, (CManagedObjectProxy*)source);
        return self;
    }

    /// <summary>
    /// Constructor: creates a new Zoom and stores a handle to it in self.
    /// </summary>
    internal static unsafe CZoomProxy*wf(CZoomProxy*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(new WpfControls.Zoom());
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Adds the handler proxy's delegate to the Zoom control's WPFControlEvent.
    /// </summary>
    internal static unsafe void wh(CZoomProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.Zoom)kn((msclr.gcroot_auto*)self)).WPFControlEvent += value;
    }

    /// <summary>
    /// Removes that delegate from the Zoom control's WPFControlEvent.
    /// </summary>
    internal static unsafe void wi(CZoomProxy*self, CWPFControlEventHandlerProxy*WPFControlEventHandler)
    {
        EventHandler<WpfControls.WPFControlEventArgs> value = (EventHandler<WpfControls.WPFControlEventArgs>)kn((msclr.gcroot_auto*)WPFControlEventHandler);
        ((WpfControls.Zoom)kn((msclr.gcroot_auto*)self)).WPFControlEvent -= value;
    }

    /// <summary>
    /// Passes the zoom value to SetZoom unchanged.
    /// </summary>
    internal static unsafe void wj(CZoomProxy*self, int32_t zoom)
    {
        ((WpfControls.Zoom)kn((msclr.gcroot_auto*)self)).SetZoom(zoom);
    }

    /// <summary>
    /// Forwards a key code to the Zoom control as an int32.
    /// </summary>
    internal static unsafe void wk(CZoomProxy*self, uint32_t key)
    {
        ((WpfControls.Zoom)kn((msclr.gcroot_auto*)self)).TransferKeyMessage((int32_t)key);
    }

    /// <summary>
    /// Returns false only while __native_dllmain_reason is 0 or 1. uint.MaxValue and any other
    /// value give true. Example: 2 gives true and 1 gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Wraps the original load failure and a later failure from cleanup in one exception, so
    /// neither is lost.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleSupport.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Raises a module load failure with only a message.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new ModuleSupport.ModuleLoadException(errorMessage);
    }

    /// <summary>
    /// Raises a module load failure with a message and the exception that caused it.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new ModuleSupport.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds handler to the module uninitializer's list. InitializeUninitializer uses this to attach
    /// DomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        ModuleSupport.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads a native _GUID field by field: a 4-byte Data1, 2-byte fields at offsets 4 and 6, then
    /// single bytes at offsets 8 to 15, in the order the Guid constructor takes them. Reading Data1
    /// as int and casting it to uint keeps all 32 bits.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid FromGUID(_GUID*guid)
    {
        Guid result = new Guid((uint32_t)(*(int32_t*)guid), *(uint16_t*)((byte*)guid + 4), *(uint16_t*)((byte*)guid + 6), *(uint8_t*)((byte*)guid + 8), *(uint8_t*)((byte*)guid + 9), *(uint8_t*)((byte*)guid + 10), *(uint8_t*)((byte*)guid + 11), *(uint8_t*)((byte*)guid + 12), *(uint8_t*)((byte*)guid + 13), *(uint8_t*)((byte*)guid + 14), *(uint8_t*)((byte*)guid + 15));
        return result;
    }

    /// <summary>
    /// Ignores cookie and returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int32_t DoNothing(void*cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when per-process setup exists but has not run, or when native setup exists, has not
    /// run, and the startup state is still __uninitialized. Example: HasPerProcess true with
    /// PerProcessInitialized false gives true whatever the native side holds.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        return (HasPerProcess() && !PerProcessInitialized) || (HasNative() && !NativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    /// <summary>
    /// Depends only on DefaultDomainEntered.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        return DefaultDomainEntered;
    }

    /// <summary>
    /// wy through xe return the domain-level fields to their starting values: the two counters to
    /// 0, ih to false, and the four Progress.State fields to default.
    /// </summary>
    internal static void wy()
    {
        DomainInitialized = 0;
    }

    internal static void wz()
    {
        DomainUninitialized = 0;
    }

    internal static void xa()
    {
        ih = false;
    }

    internal static void xb()
    {
        iq = default(ModuleSupport.Progress.State);
    }

    internal static void xc()
    {
        ik = default(ModuleSupport.Progress.State);
    }

    internal static void xd()
    {
        iu = default(ModuleSupport.Progress.State);
    }

    internal static void xe()
    {
        ie = default(ModuleSupport.Progress.State);
    }

    [SecurityCritical]
    internal static unsafe void InitializeDefaultAppDomain(ModuleSupport.LanguageSupport*self)
    {
        // Sets the failure message before starting, so an exception inside InitializeDefaultDomain
        // is reported with it.
        SetStringRoot((msclr.gcroot_auto*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    /// <summary>
    /// Same message-then-act pattern as InitializeDefaultAppDomain. If registration throws, the
    /// load error names the unload-event stage. On success DomainUnload is attached, and it acts
    /// once DomainInitialized is non-zero.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(ModuleSupport.LanguageSupport*self)
    {
        SetStringRoot((msclr.gcroot_auto*)self, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(DomainUnload);
    }

    /// <summary>
    /// Runs _app_exit_callback. DomainUnload and Cleanup both call this before any
    /// UninitializeDefaultDomain.
    /// </summary>
    [SecurityCritical]
    internal static void UninitializeAppDomain()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Process-level teardown. _exit_callback runs first, while the initialization flags still show
    /// the module as initialized, then PerProcessInitialized and NativeInitialized are cleared.
    /// cookie is not used, and the result is always 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int32_t DoUninitialize(void*cookie)
    {
        _exit_callback();
        PerProcessInitialized = false;
        // _cexit and the state reset run only if NativeInitializedByModule is set, and
        // NativeInitializedByModule is cleared afterwards so they never run twice.
        if (NativeInitializedByModule)
        {
            _cexit();
            __native_startup_state = default(__enative_startup_state);
            NativeInitializedByModule = false;
        }
        NativeInitialized = false;
        return 0;
    }

    /// <summary>
    /// Unload handler attached by InitializeUninitializer. Example of the count rule: with
    /// DomainCount at 2, the first domain to unload brings it to 1 and skips
    /// UninitializeDefaultDomain; the last one brings it to 0 and runs it.
    /// </summary>
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // DomainInitialized must be set and DomainUninitialized is swapped to 1 atomically, so this
        // handler runs its body at most once even if several unload events fire.
        if (DomainInitialized != 0 && Interlocked.Exchange(ref DomainUninitialized, 1) == 0)
        {
            // The counter is decremented before UninitializeAppDomain runs. Only the caller that
            // brings it to zero also runs UninitializeDefaultDomain.
            bool lastDomain = Interlocked.Decrement(ref DomainCount) == 0;
            UninitializeAppDomain();
            if (lastDomain)
            {
                UninitializeDefaultDomain();
            }
        }
    }

    /// <summary>
    /// InitializeLanguageSupport calls this from its catch blocks with the exception that stopped
    /// loading. Anything thrown while uninitializing is rethrown through
    /// ThrowNestedModuleLoadException together with that original exception.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void Cleanup(ModuleSupport.LanguageSupport*self, Exception innerException)
    {
        try
        {
            // This is the same counter rule as in DomainUnload. It undoes the increment from
            // InitializeLanguageSupport when loading fails.
            if (Interlocked.Decrement(ref DomainCount) == 0)
            {
                UninitializeAppDomain();
                UninitializeDefaultDomain();
            } else
            {
                UninitializeAppDomain();
            }
        } catch (Exception ex)
        {
            // The new exception and the load failure travel together, so neither is lost.
            ThrowNestedModuleLoadException(innerException, ex);
        } catch
        {
            // Covers thrown objects that do not derive from Exception. There is no nested
            // exception object to pass, so null goes in its place.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// LanguageSupport keeps its failure message in a handle at its start. This allocates that
    /// handle with a null target, and it must run before SetStringRoot or GetStringRoot read the
    /// slot.
    /// </summary>
    [SecurityCritical]
    internal static unsafe ModuleSupport.LanguageSupport* ConstructLanguageSupport(ModuleSupport.LanguageSupport*self)
    {
        ConstructStringRoot((msclr.gcroot_auto*)self);
        return self;
    }

    /// <summary>
    /// Frees the message handle and zeroes the slot, ending the LanguageSupport lifetime that
    /// ConstructLanguageSupport began.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void DestructLanguageSupport(ModuleSupport.LanguageSupport*self)
    {
        DestructStringRoot((msclr.gcroot_auto*)self);
    }

    /// <summary>
    /// Load entry point: sets the generic failure message, raises DomainCount, then runs
    /// RunLoadStages. A failure is reported as a ModuleLoadException carrying the latest message
    /// and the original exception, after Cleanup if the count had been raised.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void InitializeLanguageSupport(ModuleSupport.LanguageSupport*self)
    {
        bool counted = false;
        // The increment sits in a finally inside a constrained region so it cannot be interrupted
        // partway. counted then records exactly whether it happened.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetStringRoot((msclr.gcroot_auto*)self, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref DomainCount);
                counted = true;
            }
            // Runs only after the count has been raised, so any exception from it reaches the
            // catch blocks below with counted already true.
            RunLoadStages(self);
        } catch (Exception ex)
        {
            // The counter is undone only if it was actually incremented. An early failure skips
            // Cleanup.
            if (counted)
            {
                Cleanup(self, ex);
            }
            // GetStringRoot returns whatever message the most recent SetStringRoot stored, so a
            // failing stage that had set its own message, such as InitializeDefaultAppDomain, is
            // named instead of the generic text. If Cleanup itself threw, that nested exception
            // propagates and this call is not reached.
            ThrowModuleLoadException(GetStringRoot((msclr.gcroot_auto*)self), ex);
        } catch
        {
            if (counted)
            {
                Cleanup(self, null);
            }
            ThrowModuleLoadException(GetStringRoot((msclr.gcroot_auto*)self), null);
        }
    }

    /// <summary>
    /// Allocates a handle around null in the slot so SetStringRoot can later change its target
    /// without allocating.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.gcroot_auto*ConstructStringRoot(msclr.gcroot_auto*self)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(null);
        *(int32_t*)self = (int32_t)ptr;
        return self;
    }

    /// <summary>
    /// Frees the message handle and zeroes the slot, the same steps km takes for object proxies.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void DestructStringRoot(msclr.gcroot_auto*self)
    {
        GCHandle.FromIntPtr(new IntPtr(*(int32_t*)self)).Free();
        *(int32_t*)self = 0;
    }

    /// <summary>
    /// Changes the handle's target in place. The slot keeps its value, and the previous message
    /// becomes collectable.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe msclr.gcroot_auto*SetStringRoot(msclr.gcroot_auto*self, string target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int32_t*)self));
        handle.Target = target;
        return self;
    }

    /// <summary>
    /// Returns the current message. It is null if no SetStringRoot call has happened since
    /// ConstructStringRoot.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetStringRoot(msclr.gcroot_auto*self)
    {
        return (string)GCHandle.FromIntPtr(new IntPtr(*(int32_t*)self)).Target;
    }

    /// <summary>
    /// Returns the lock's GCHandle boxed as a ValueType, so a caller must unbox it to GCHandle
    /// before use.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ValueType AtExitLockGetHandle()
    {
        // A null AtExitLockHandle means no lock object has been created yet, and null is returned.
        if (AtExitLockHandle != null)
        {
            return GCHandle.FromIntPtr(new IntPtr(AtExitLockHandle));
        }
        return null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void AtExitLockConstruct(object value)
    {
        // The old handle value is cleared before the new one is stored through AtExitLockSet.
        AtExitLockHandle = null;
        AtExitLockSet(value);
    }

    /// <summary>
    /// True once AtExitLockGet reports a lock object.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AtExitLockIsInitialized()
    {
        return AtExitLockGet() != null;
    }

    /// <summary>
    /// The first reference creates the lock object and restarts the count, so the first call leaves
    /// AtExitLockRefCount at 1 and each later call adds 1.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AtExitLockAddRef()
    {
        if (!AtExitLockIsInitialized())
        {
            AtExitLockConstruct(new object());
            AtExitLockRefCount = 0;
        }
        AtExitLockRefCount = AtExitLockRefCount + 1;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AtExitLockRemoveRef()
    {
        // The last release, when the count reaches zero, tears the lock object down through
        // AtExitLockDestruct.
        AtExitLockRefCount = AtExitLockRefCount - 1;
        // Example: after two AddRef calls the count is 2. The first RemoveRef leaves 1 and keeps
        // the object; the second reaches 0 and destroys it.
        if (AtExitLockRefCount == 0)
        {
            AtExitLockDestruct();
        }
    }

    /// <summary>
    /// Takes the monitor on the shared lock object. It must be paired with AtExitLockExit on the
    /// same thread, since Monitor.Exit requires the owning thread.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AtExitLockEnter()
    {
        Monitor.Enter(AtExitLockGet());
    }

    /// <summary>
    /// Releases the monitor taken by AtExitLockEnter. Calling it from a thread that does not hold
    /// the lock throws SynchronizationLockException.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AtExitLockExit()
    {
        Monitor.Exit(AtExitLockGet());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __global_lock()
    {
        bool result = false;
        // The lock is taken only if the lock object exists. The result tells the caller whether
        // AtExitLockExit must be called later.
        if (AtExitLockIsInitialized())
        {
            AtExitLockEnter();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __global_unlock()
    {
        bool result = false;
        // The lock is released only when the lock object exists, mirroring __global_lock.
        if (AtExitLockIsInitialized())
        {
            AtExitLockExit();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __alloc_global_lock()
    {
        // Adds a reference first, so the object exists by the time AtExitLockIsInitialized is
        // checked.
        AtExitLockAddRef();
        return AtExitLockIsInitialized();
    }

    /// <summary>
    /// Releases one reference taken by __alloc_global_lock. The last release destroys the lock
    /// object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void __dealloc_global_lock()
    {
        AtExitLockRemoveRef();
    }

    /// <summary>
    /// Appends func to an exit list whose capacity, begin and end are passed by address, so the
    /// same code serves the module list and the per-domain list. Returns 0 once func is stored, and
    /// -1 when func is null, no lock object exists, or memory runs out.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int32_t _atexit_helper(delegate*<void> func, uint32_t*__pexit_list_size, delegate*<void>**__ponexitend_e, delegate*<void>**__ponexitbegin_e)
    {
        // Stays null unless the store below completes. After the lock is released, it decides the
        // return value.
        delegate*<void> registered = null;
        if (func == null)
        {
            return -1;
        }
        // Registration needs the lock object. If __global_lock returns false, no lock exists and
        // the function is not recorded.
        if (__global_lock())
        {
            try
            {
                try
                {
                    // Both ends are decoded on every call because only encoded values are kept
                    // between calls.
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    // Byte length of the used part. Each entry is a 4-byte function pointer, so
                    // used >> 2 is the entry count.
                    int32_t used = (int32_t)((byte*)end - (byte*)begin);
                    // Grows only when the list is full. With capacity 32 and 31 entries, 31 < 31
                    // is false and nothing grows; with 32 entries, 31 < 32 starts the growth.
                    if (*__pexit_list_size - 1 < (uint32_t)used >> 2)
                    {
                        try
                        {
                            // Growth doubles the byte size, adding at most 2048 bytes per step.
                            // Example: capacity 32 is 128 bytes, grown by 128 to 256; capacity 600
                            // is 2400 bytes, grown by 2048 to 4448.
                            uint32_t oldBytes = *__pexit_list_size * 4;
                            uint32_t growBytes;
                            if (oldBytes < 2048u)
                            {
                                growBytes = oldBytes;
                            } else
                            {
                                growBytes = 2048u;
                            }
                            // ReAllocHGlobal may move the block, so end is rebuilt from the new
                            // base plus the saved byte offset before begin is replaced.
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int32_t)(oldBytes + growBytes)));
                            end = (delegate*<void>*)((byte*)block.ToPointer() + used);
                            begin = (delegate*<void>*)block.ToPointer();
                            uint32_t oldSize = *__pexit_list_size;
                            uint32_t growSize;
                            // The slot count grows by the matching amount, capped at 512: 32
                            // becomes 64 and 600 becomes 1112, so slots times 4 equals the new
                            // byte size.
                            if (512u < oldSize)
                            {
                                growSize = 512u;
                            } else
                            {
                                growSize = oldSize;
                            }
                            *__pexit_list_size = oldSize + growSize;
                        } catch (OutOfMemoryException)
                        {
                            // If the doubling allocation fails, this retries once with a much
                            // smaller block of four more slots. If that also throws, the outer
                            // catch leaves the list unchanged and the call returns -1.
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int32_t)(*__pexit_list_size * 4 + 16)));
                            end = (delegate*<void>*)((byte*)block.ToPointer() + ((byte*)end - (byte*)begin));
                            begin = (delegate*<void>*)block.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 4;
                        }
                    }
                    *end = func;
                    // end moves forward by one 4-byte slot. Both ends are re-encoded only after
                    // the store, so the saved begin and end change only when func has actually
                    // been written.
                    end = (delegate*<void>*)((byte*)end + 4);
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(end);
                } catch (OutOfMemoryException)
                {
                }
            } finally
            {
                // Releases the lock in every path, including out-of-memory. This only runs after
                // __global_lock actually acquired it.
                __global_unlock();
            }
            // Checked after the finally, so the lock has already been released however the body
            // ended.
            if (registered != null)
            {
                return 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// Creates the module exit list: 128 bytes of HGlobal, which is 32 slots of 4 bytes, with begin
    /// and end both set to the encoded start so the list begins empty. Returns 1 on success and 0
    /// when __alloc_global_lock reports no lock object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int32_t _initatexit_m()
    {
        int32_t result = 0;
        // __alloc_global_lock bumps the lock reference count and reports whether the lock object
        // exists. The list is created only when it does.
        if (__alloc_global_lock())
        {
            IntPtr hglobal = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)EncodePointer(hglobal.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Builds the per-domain list the same way as _initatexit_m, filling the _app_domain fields.
    /// Unlike _initatexit_m, it returns 1 in both branches.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int32_t _initatexit_app_domain()
    {
        if (__alloc_global_lock())
        {
            IntPtr hglobal = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(hglobal.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that contains the ThisModule type.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static ModuleHandle ThisModuleHandle()
    {
        return typeof(ModuleSupport.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the function-pointer argument as a 32-bit metadata token, resolves it against this
    /// module's handle, and returns the method's native entry point as a function pointer.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
    {
        IntPtr functionPointer = ThisModuleHandle().ResolveMethodHandle((int32_t)methodToken).GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
