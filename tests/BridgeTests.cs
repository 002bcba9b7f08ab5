/*
 * Plays the native host's part against the event bridges. The first four tests lay out a bridge in
 * 16 bytes of HGlobal memory, recover the managed handler through the GCHandle kept in a proxy's
 * first int32, and fire it. Three of them first give the bridge a delegate turned into a native
 * function pointer and read the event back inside that callback. The last two tests work handle
 * proxies and bridge assignment on values built by hand. Teardown sits in finally blocks, so
 * native memory is freed even when an assertion throws.
 */
using System;
using System.Runtime.InteropServices;
using WpfControls;
using Xunit;

namespace WpfControls.Tests
{
    /// <summary>
    /// Does the host's part: builds a bridge in native memory, gives it a native callback, takes
    /// the handler the controls are subscribed with, and reads the event back in the callback.
    /// </summary>
    public unsafe class BridgeTests
    {
        /// <summary>
        /// Reads a null-terminated native string and then frees it with FreeHGlobal, so the test
        /// owns the text the accessor returns. That text must come from the HGlobal allocator, and
        /// the read has to happen before the free.
        /// </summary>
        private static string TakeString(char* text)
        {
            string value = Marshal.PtrToStringAuto(new IntPtr(text));
            Marshal.FreeHGlobal(new IntPtr(text));
            return value;
        }

        /// <summary>
        /// Treats the first int32 at proxy as a GCHandle and returns its object. The same read
        /// works on handle proxies and on bridges, because the tests keep the handle at offset 0 of
        /// both, as a 32-bit value.
        /// </summary>
        private static object Target(void* proxy)
        {
            return GCHandle.FromIntPtr(new IntPtr(*(int*)proxy)).Target;
        }

        [Fact]
        public void WPFControlEventReachesTheHostCallback()
        {
            string name = null, value = null;
            // The test expects this callback to run within the handler call below, so name and
            // value are set by the time the asserts run.
            WPFControlEventCallback callback = args =>
            {
                name = TakeString(Module1.vd(args));
                value = TakeString(Module1.ve(args));
            };
            // The 16 bytes hold the bridge: the test reads a GCHandle at offset 0 and the
            // callback's function pointer at offset 8.
            var bridge = (CWPFControlEventHandler*)Marshal.AllocHGlobal(16);
            try
            {
                Module1.jw(bridge);
                std.WPFControlEventCallbackPtr callbackPtr;
                // The function pointer stays valid only while callback is reachable. GC.KeepAlive
                // in the finally block keeps the delegate alive past every native call that may
                // use it, even if an assertion throws.
                callbackPtr.@base.function = Marshal.GetFunctionPointerForDelegate(callback).ToPointer();
                Module1.kp((WPFControlEventBridge*)bridge, &callbackPtr);
                CWPFControlEventHandlerProxy handlerProxy;
                Module1.kq((WPFControlEventBridge*)bridge, &handlerProxy);

                // The handler comes back through the GCHandle in handlerProxy. Invoking it stands
                // for the controls raising the event.
                var handler = (EventHandler<WPFControlEventArgs>)Target(&handlerProxy);
                handler(this, new WPFControlEventArgs("PageChanged") { Value = "12" });

                Assert.Equal("PageChanged", name);
                Assert.Equal("12", value);
                Module1.pv((CManagedObjectProxy*)&handlerProxy);
                Module1.jx(bridge);
                // After teardown the test expects the handle slot to read 0 and the callback
                // pointer at offset 8 to be null, so a leftover handle or pointer fails here.
                Assert.Equal(0, *(int*)bridge);
                Assert.True(((std.WPFControlEventCallbackPtrBase*)((byte*)bridge + 8))->function == null);
            }
            finally
            {
                Marshal.FreeHGlobal(new IntPtr(bridge));
                GC.KeepAlive(callback);
            }
        }

        [Fact]
        public void CommandExecuteEventReachesTheHostCallback()
        {
            string name = null;
            bool isChecked = false;
            // Same pattern as the control event, except that the second value comes back as a bool
            // rather than as a string to free.
            CommandExecuteCallback callback = args =>
            {
                name = TakeString(Module1.mr(args));
                isChecked = Module1.ms(args);
            };
            var bridge = (CCommandExecuteEventHandler*)Marshal.AllocHGlobal(16);
            try
            {
                Module1.lq(bridge);
                std.CommandExecuteCallbackPtr callbackPtr;
                callbackPtr.@base.function = Marshal.GetFunctionPointerForDelegate(callback).ToPointer();
                Module1.mb((CommandExecuteEventBridge*)bridge, &callbackPtr);
                CCommandExecuteEventHandlerProxy handlerProxy;
                Module1.mc((CommandExecuteEventBridge*)bridge, &handlerProxy);

                var handler = (EventHandler<CommandExecuteEventArgs>)Target(&handlerProxy);
                handler(this, new CommandExecuteEventArgs("btnOpenPDF") { IsChecked = true });

                Assert.Equal("btnOpenPDF", name);
                Assert.True(isChecked);
                Module1.pv((CManagedObjectProxy*)&handlerProxy);
                Module1.lr(bridge);
            }
            finally
            {
                Marshal.FreeHGlobal(new IntPtr(bridge));
                GC.KeepAlive(callback);
            }
        }

        [Fact]
        public void GotFocusEventReachesTheHostCallback()
        {
            IntPtr lostFocus = IntPtr.Zero;
            // The value read in the callback is compared with the IntPtr given to
            // GotFocusEventArgs, which must arrive unchanged.
            GotFocusCallback callback = args => lostFocus = new IntPtr(Module1.oe(args));
            var bridge = (CGotFocusEventHandler*)Marshal.AllocHGlobal(16);
            try
            {
                Module1.ny(bridge);
                std.GotFocusCallbackPtr callbackPtr;
                callbackPtr.@base.function = Marshal.GetFunctionPointerForDelegate(callback).ToPointer();
                Module1.og((GotFocusEventBridge*)bridge, &callbackPtr);
                CGotFocusEventHandlerProxy handlerProxy;
                Module1.oh((GotFocusEventBridge*)bridge, &handlerProxy);

                var handler = (EventHandler<GotFocusEventArgs>)Target(&handlerProxy);
                handler(this, new GotFocusEventArgs(new IntPtr(0x1234)));

                Assert.Equal(new IntPtr(0x1234), lostFocus);
                Module1.pv((CManagedObjectProxy*)&handlerProxy);
                Module1.nz(bridge);
            }
            finally
            {
                Marshal.FreeHGlobal(new IntPtr(bridge));
                GC.KeepAlive(callback);
            }
        }

        [Fact]
        public void BridgeWithoutCallbackDropsTheEvent()
        {
            // No callback is set and there is no assertion: the test passes as long as raising the
            // event and tearing down don't throw.
            var bridge = (CWPFControlEventHandler*)Marshal.AllocHGlobal(16);
            try
            {
                Module1.jw(bridge);
                CWPFControlEventHandlerProxy handlerProxy;
                Module1.kq((WPFControlEventBridge*)bridge, &handlerProxy);
                var handler = (EventHandler<WPFControlEventArgs>)Target(&handlerProxy);

                handler(this, new WPFControlEventArgs("PageChanged"));

                Module1.pv((CManagedObjectProxy*)&handlerProxy);
                Module1.jx(bridge);
            }
            finally
            {
                Marshal.FreeHGlobal(new IntPtr(bridge));
            }
        }

        [Fact]
        public void CopyGetsANewHandleAndAssignmentRetargetsTheOldOne()
        {
            // The proxies are built by hand, each with a fresh GCHandle stored in the first int32,
            // the same slot Target reads.
            object first = new object(), second = new object();
            CManagedObjectProxy a, b, copy, empty;
            *(int*)&a = (int)(IntPtr)GCHandle.Alloc(first);
            *(int*)&b = (int)(IntPtr)GCHandle.Alloc(second);
            Module1.pu(&copy, &a);
            Module1.pu(&empty);
            try
            {
                // copy holds a different handle from a but the same target, while b has another
                // target altogether. The checks below rely on this to tell handle identity apart
                // from target identity.
                Assert.NotEqual(*(int*)&a, *(int*)&copy);
                Assert.Same(first, Target(&copy));
                Assert.True(Module1.py(&a, &copy));
                Assert.False(Module1.jn(&a, &copy));
                Assert.True(Module1.jn(&a, &b));

                // The test expects assignment to keep copy's existing handle and point it at b's
                // object, leaving a untouched.
                int handleBefore = *(int*)&copy;
                Module1.pw(&copy, &b);
                Assert.Equal(handleBefore, *(int*)&copy);
                Assert.Same(second, Target(&copy));
                Assert.Same(first, Target(&a));

                Assert.True(Module1.qb(&empty));
                Assert.True(Module1.jp(&empty));
                Assert.False(Module1.jo(&empty));
                Assert.True(Module1.jo(&a));
            }
            finally
            {
                Module1.pv(&a);
                Module1.pv(&b);
                Module1.pv(&copy);
                Module1.pv(&empty);
            }
            // Checked after the finally block: once released, copy's handle slot is expected to
            // read 0.
            Assert.Equal(0, *(int*)&copy);
        }

        [Fact]
        public void BridgeAssignmentCopiesTheCallback()
        {
            var source = (CWPFControlEventHandler*)Marshal.AllocHGlobal(16);
            var target = (CWPFControlEventHandler*)Marshal.AllocHGlobal(16);
            try
            {
                // The pointer then written at offset 8 of source is only compared, never called,
                // so any non-null value serves.
                Module1.jw(source);
                Module1.jw(target);
                ((std.WPFControlEventCallbackPtrBase*)((byte*)source + 8))->function = (void*)0x5678;

                Module1.jy(target, source);

                // After the assignment, target is expected to carry source's callback pointer and
                // a handle to the same managed object.
                Assert.True(((std.WPFControlEventCallbackPtrBase*)((byte*)target + 8))->function == (void*)0x5678);
                Assert.Same(Target(source), Target(target));
                Module1.kx((std.WPFControlEventCallbackPtrBase*)((byte*)source + 8));
                Module1.kx((std.WPFControlEventCallbackPtrBase*)((byte*)target + 8));
                Module1.jx(source);
                Module1.jx(target);
            }
            finally
            {
                Marshal.FreeHGlobal(new IntPtr(source));
                Marshal.FreeHGlobal(new IntPtr(target));
            }
        }
    }
}
