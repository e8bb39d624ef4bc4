using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace setacl_int {
    /// <summary>
    /// Coclass interface that callers create: CoClass turns new SetACL() into new SetACLClass().
    /// </summary>
    [ComImport]
    [Guid("85869435-0EE3-440B-BF69-6C52C6638073")]
    [CoClass(typeof(SetACLClass))]
    public interface SetACL : _DSetACL, _DSetACLEvents_Event {
    }

    /// <summary>
    /// .NET side of the component's event source. ComEventInterface makes the runtime route
    /// MessageEvent handlers through _DSetACLEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_DSetACLEvents), typeof(_DSetACLEvents_EventProvider))]
    [ComVisible(false)]
    public interface _DSetACLEvents_Event {
        event _DSetACLEvents_MessageEventEventHandler MessageEvent;
    }

    internal sealed partial class _DSetACLEvents_EventProvider {
        event _DSetACLEvents_MessageEventEventHandler _DSetACLEvents_Event.MessageEvent {
            add { this.add_MessageEvent(value); }
            remove { this.remove_MessageEvent(value); }
        }

        /// <summary>
        /// Unadvises every sink still in the list, then releases the connection point. Called by
        /// Dispose; as finalization, it lets no exception out.
        /// </summary>
        private void Finalize() {
            Monitor.Enter(this);
            try {
                if (this.m_ConnectionPoint != null) {
                    foreach (_DSetACLEvents_SinkHelper sink in this.m_aEventSinkHelpers) {
                        this.m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                    }

                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            } catch (Exception) {
            } finally {
                Monitor.Exit(this);
            }
        }
    }
}
