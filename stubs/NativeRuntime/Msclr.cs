// Stand-in for the msclr (C++/CLI support library) types that the bridge's native half uses: a
// gcroot_auto is a GCHandle stored in its first int32, a marshal_context_ptr a native pointer.
namespace msclr
{
    internal struct gcroot_auto
    {
        internal int handle;
    }

    namespace interop.details
    {
        internal struct marshal_context_ptr
        {
            internal int context;
        }
    }
}
