// Stand-in for the C++/CLI start-up support (<msclr> mstartup) that a mixed-mode module links
// in: the load-progress states, the per-module language support record, the module marker and the
// uninitializer that runs the module's handlers when the domain unloads or the process exits.
using System;
using System.Collections.Generic;

namespace ModuleSupport
{
    internal static class Progress
    {
        internal enum State
        {
            NotStarted,
            Started,
            Finished
        }
    }

    /// <summary>Holds, in a gcroot, the message that reports the stage being initialized.</summary>
    internal struct LanguageSupport
    {
        internal msclr.gcroot_auto errorMessage;
    }

    internal sealed class ThisModule
    {
    }

    internal sealed class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private readonly Stack<EventHandler> _handlers = new Stack<EventHandler>();

        private ModuleUninitializer()
        {
            AppDomain.CurrentDomain.DomainUnload += Uninitialize;
            AppDomain.CurrentDomain.ProcessExit += Uninitialize;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (_handlers)
            {
                _handlers.Push(handler);
            }
        }

        /// <summary>Runs the handlers once each, the last added first.</summary>
        private void Uninitialize(object source, EventArgs arguments)
        {
            lock (_handlers)
            {
                while (_handlers.Count > 0)
                {
                    _handlers.Pop()(source, arguments);
                }
            }
        }
    }

    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message) : base(message)
        {
        }

        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    internal sealed class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        internal Exception NestedException { get; }
    }
}
