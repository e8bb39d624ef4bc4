/*
 * Declares managed COM interop bindings for a control that has numbered dispatch methods and one
 * MessageEvent callback, plus enums of named integer constants. Calls on SetACLClass go to the COM
 * object through the runtime. Events flow the other way. Each handler added through
 * _DSetACLEvents_EventProvider gets its own sink object, which is advised on the component's
 * connection point, and the COM object then calls MessageEvent on that sink, which invokes the
 * stored delegate. The provider's connection point and sink list are shared state, guarded by a
 * lock on the provider instance. The connection point is looked up lazily on the first add and
 * released again when the last sink is removed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace setacl_int {
    /// <summary>
    /// With no class interface generated, COM sees this sink only through _DSetACLEvents, the
    /// interface the connection point calls into.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DSetACLEvents_SinkHelper : _DSetACLEvents {
        /// <summary>
        /// Written by the provider right after Advise succeeds, so it stays null for any callback
        /// that arrives before then.
        /// </summary>
        public _DSetACLEvents_MessageEventEventHandler m_MessageEventDelegate;
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink. The provider passes it back to
        /// Unadvise to detach exactly this sink.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Called by the COM object when it raises the event. The null check drops messages that
        /// arrive before a delegate has been assigned.
        /// </summary>
        public void MessageEvent(string sMessage) {
            if (this.m_MessageEventDelegate != null) {
                this.m_MessageEventDelegate(sMessage);
            }
        }

        /// <summary>
        /// Only the provider in this assembly creates sinks, one per added handler.
        /// </summary>
        internal _DSetACLEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_MessageEventDelegate = null;
        }
    }

    internal sealed partial class _DSetACLEvents_EventProvider : _DSetACLEvents_Event, IDisposable {
        /// <summary>
        /// Set once by the constructor and used only to look up the connection point in Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One entry per successful add, in add order. It is null before the first add and again
        /// after the last sink is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null doubles as the "not connected" flag: add_MessageEvent calls Init whenever it is
        /// null.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the event interface and starts a fresh, empty sink
        /// list. Any list left from an earlier connection is replaced.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The event interface IID is built from a 16-byte array in Guid's byte-array layout.
            Guid iid_ISetACLEvent = new Guid(new byte[]
            {
                99,
                131,
                193,
                137,
                245,
                8,
                247,
                79,
                156,
                130,
                254,
                117,
                121,
                47,
                76,
                63
            });
            // With the ComTypes interface, a failed lookup surfaces as an exception, so
            // m_ConnectionPoint stays null and the next add retries Init.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref iid_ISetACLEvent, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Adds one handler by creating a dedicated sink, so the same delegate added twice yields
        /// two sinks and two cookies.
        /// </summary>
        public void add_MessageEvent(_DSetACLEvents_MessageEventEventHandler _MessageEventDelegate) {
            // Locking the provider instance keeps concurrent add and remove calls from racing on
            // Init, the connection point and the list.
            Monitor.Enter(this);
            try {
                // True on the first add and again after the last handler was removed, because
                // removal nulls the connection point.
                if (this.m_ConnectionPoint == null) {
                    this.Init();
                }
                _DSetACLEvents_SinkHelper sinkHelper = new _DSetACLEvents_SinkHelper();
                // If Advise throws, the sink is never stored and the list is unchanged. On
                // success, the cookie lands directly in the sink's field.
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_MessageEventDelegate = _MessageEventDelegate;
                // The list keeps each sink reachable and lets remove_MessageEvent find its cookie
                // later.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one handler by scanning the sinks in add order and detaching the first one whose
        /// delegate is equal to the argument.
        /// </summary>
        public void remove_MessageEvent(_DSetACLEvents_MessageEventEventHandler _MessageEventDelegate) {
            Monitor.Enter(this);
            try {
                // The count is read before the loop; with no list yet, or none after the last
                // removal, it is 0 and the call is ignored. At most one entry is removed, right
                // before the loop breaks, so the index never goes past the shortened list.
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count) {
                    do {
                        _DSetACLEvents_SinkHelper sinkHelper = (_DSetACLEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Delegate equality compares target and method. So if handler H was added
                        // twice, one call removes only the earlier sink and the later one keeps
                        // receiving events.
                        if (sinkHelper.m_MessageEventDelegate != null &&
                            sinkHelper.m_MessageEventDelegate.Equals(_MessageEventDelegate)) {
                            // Removed from the list before Unadvise, so if Unadvise throws the
                            // sink is already gone from the list.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // count is the size before this removal. Example: with one sink, count
                            // is 1 and the list is now empty, so everything is torn down. With
                            // three sinks, two remain and the connection point is kept.
                            if (count <= 1) {
                                // Drops the runtime wrapper's reference to the connection point.
                                // The next add_MessageEvent runs Init to get a new one.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }

                        index++;
                    } while (index < count);
                }
            } finally {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException unless the object implements
        /// IConnectionPointContainer. No connection is made here; that waits for the first add.
        /// </summary>
        public _DSetACLEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// GC.SuppressFinalize after the explicit Finalize call keeps the finalizer from running a
        /// second time for this instance.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Starts at 1, so the later members are 2 through 6 in declaration order.
    /// </summary>
    public enum ACCESS_MODE {
        GRANT_ACCESS = 1,
        SET_ACCESS,
        DENY_ACCESS,
        REVOKE_ACCESS,
        SET_AUDIT_SUCCESS,
        SET_AUDIT_FAILURE
    }

    /// <summary>
    /// Most values are distinct bits, so several actions can be combined with bitwise OR. For
    /// example, ACTN_LIST | ACTN_SETOWNER gives 6.
    /// </summary>
    public enum ACTIONS {
        ACTN_ADDACE = 1,
        ACTN_LIST = 2,
        ACTN_SETOWNER = 4,
        ACTN_SETGROUP = 8,
        ACTN_CLEARDACL = 16,
        ACTN_CLEARSACL = 32,
        ACTN_SETINHFROMPAR = 64,
        ACTN_RESETCHILDPERMS = 128,
        ACTN_REPLACETRUSTEE = 256,
        ACTN_REMOVETRUSTEE = 512,
        ACTN_COPYTRUSTEE = 1024,
        /// <summary>
        /// The three domain members reuse the values of the trustee members above. For example,
        /// ACTN_REPLACEDOMAIN and ACTN_REPLACETRUSTEE are both 256, so the number alone cannot tell
        /// them apart.
        /// </summary>
        ACTN_REPLACEDOMAIN = 256,
        ACTN_REMOVEDOMAIN = 512,
        ACTN_COPYDOMAIN = 1024,
        ACTN_RESTORE = 2048,
        ACTN_TRUSTEE = 4096,
        ACTN_DOMAIN = 8192
    }

    /// <summary>
    /// Zero is its own member, not a combination of the other values, which are bits 1, 2 and 4.
    /// </summary>
    public enum INHERITANCE {
        INHPARNOCHANGE = 0,
        INHPARYES = 1,
        INHPARCOPY = 2,
        INHPARNOCOPY = 4
    }

    /// <summary>
    /// No explicit values, so these members are 0, 1 and 2.
    /// </summary>
    public enum LISTFORMATS {
        LIST_SDDL,
        LIST_CSV,
        LIST_TAB
    }

    /// <summary>
    /// Numbered 1 to 3 in declaration order.
    /// </summary>
    public enum LISTNAMES {
        LIST_NAME = 1,
        LIST_SID,
        LIST_NAME_SID
    }

    /// <summary>
    /// RECURSE_CONT_OBJ is the OR of RECURSE_CONT and RECURSE_OBJ: 2 | 4 = 6.
    /// </summary>
    public enum RECURSION {
        RECURSE_NO = 1,
        RECURSE_CONT = 2,
        RECURSE_OBJ = 4,
        RECURSE_CONT_OBJ = 6
    }

    /// <summary>
    /// Numbered consecutively, from zero for RTN_OK up to 46.
    /// </summary>
    public enum RETCODES {
        RTN_OK = 0,
        RTN_USAGE = 1,
        RTN_ERR_GENERAL = 2,
        RTN_ERR_PARAMS = 3,
        RTN_ERR_OBJECT_NOT_SET = 4,
        RTN_ERR_GETSECINFO = 5,
        RTN_ERR_LOOKUP_SID = 6,
        RTN_ERR_INV_DIR_PERMS = 7,
        RTN_ERR_INV_PRN_PERMS = 8,
        RTN_ERR_INV_REG_PERMS = 9,
        RTN_ERR_INV_SVC_PERMS = 10,
        RTN_ERR_INV_SHR_PERMS = 11,
        RTN_ERR_EN_PRIV = 12,
        RTN_ERR_DIS_PRIV = 13,
        RTN_ERR_NO_NOTIFY = 14,
        RTN_ERR_LIST_FAIL = 15,
        RTN_ERR_FINDFILE = 16,
        RTN_ERR_GET_SD_CONTROL = 17,
        RTN_ERR_INTERNAL = 18,
        RTN_ERR_SETENTRIESINACL = 19,
        RTN_ERR_REG_PATH = 20,
        RTN_ERR_REG_CONNECT = 21,
        RTN_ERR_REG_OPEN = 22,
        RTN_ERR_REG_ENUM = 23,
        RTN_ERR_PREPARE = 24,
        RTN_ERR_SETSECINFO = 25,
        RTN_ERR_LIST_OPTIONS = 26,
        RTN_ERR_CONVERT_SD = 27,
        RTN_ERR_LIST_ACL = 28,
        RTN_ERR_LOOP_ACL = 29,
        RTN_ERR_DEL_ACE = 30,
        RTN_ERR_COPY_ACL = 31,
        RTN_ERR_ADD_ACE = 32,
        RTN_ERR_NO_LOGFILE = 33,
        RTN_ERR_OPEN_LOGFILE = 34,
        RTN_ERR_READ_LOGFILE = 35,
        RTN_ERR_WRITE_LOGFILE = 36,
        RTN_ERR_OS_NOT_SUPPORTED = 37,
        RTN_ERR_INVALID_SD = 38,
        RTN_ERR_SET_SD_DACL = 39,
        RTN_ERR_SET_SD_SACL = 40,
        RTN_ERR_SET_SD_OWNER = 41,
        RTN_ERR_SET_SD_GROUP = 42,
        RTN_ERR_INV_DOMAIN = 43,
        RTN_ERR_IGNORED = 44,
        RTN_ERR_CREATE_SD = 45,
        RTN_ERR_OUT_OF_MEMORY = 46
    }

    /// <summary>
    /// Each member is a single bit. For example, ACL_DACL | SD_OWNER = 5 selects both parts.
    /// </summary>
    [Guid("195DB491-1BA5-4857-9BD0-B6A92064C978")]
    public enum SDINFO {
        ACL_DACL = 1,
        ACL_SACL = 2,
        SD_OWNER = 4,
        SD_GROUP = 8
    }

    /// <summary>
    /// Starts at 1, so SE_LMSHARE is 5.
    /// </summary>
    public enum SE_OBJECT_TYPE {
        SE_FILE_OBJECT = 1,
        SE_SERVICE,
        SE_PRINTER,
        SE_REGISTRY_KEY,
        SE_LMSHARE
    }

    /// <summary>
    /// Creating this class creates the COM object registered under the given CLSID. The extern
    /// members have no managed body and are dispatched by the runtime to that object.
    /// </summary>
    [ComImport]
    [Guid("17738736-8831-4197-ACA5-A740A050B4CF")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("setacl_int._DSetACLEvents\0\0")]
    public class SetACLClass : _DSetACL, SetACL, _DSetACLEvents_Event {
        /// <summary>
        /// Dispatch ID 1. Each DispId on this class matches the one on the same-named member of
        /// _DSetACL.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern bool SetIgnoreErrors(bool fIgnoreErrors);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(2)]
        public virtual extern int SetObject([MarshalAs(UnmanagedType.BStr)] string sObjectPath, int nObjectType);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(3)]
        public virtual extern int AddAction(int nAction);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(4)]
        public virtual extern int SetRecursion(int nRecursionType);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(5)]
        public virtual extern int SetObjectFlags(int nDACLProtected, int nSACLProtected, bool fDACLResetChildObjects,
            bool fSACLResetChildObjects);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(6)]
        public virtual extern int SetBackupRestoreFile([MarshalAs(UnmanagedType.BStr)] string sBackupRestoreFile);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(7)]
        public virtual extern void AddObjectFilter([MarshalAs(UnmanagedType.BStr)] string sKeyword);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(8)]
        public virtual extern int AddACE([MarshalAs(UnmanagedType.BStr)] string sTrustee, bool fTrusteeIsSID,
            [MarshalAs(UnmanagedType.BStr)] string sPermission, int nInheritance, bool fInhSpecified, int nAccessMode,
            int nACLType);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(9)]
        public virtual extern int AddTrustee([MarshalAs(UnmanagedType.BStr)] string sTrustee,
            [MarshalAs(UnmanagedType.BStr)] string sNewTrustee, bool fTrusteeIsSID, bool fNewTrusteeIsSID, int nAction,
            bool fDACL, bool fSACL);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(10)]
        public virtual extern int AddDomain([MarshalAs(UnmanagedType.BStr)] string sDomain,
            [MarshalAs(UnmanagedType.BStr)] string sNewDomain, int nAction, bool fDACL, bool fSACL);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(11)]
        public virtual extern int SetOwner([MarshalAs(UnmanagedType.BStr)] string sTrustee, bool fTrusteeIsSID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(12)]
        public virtual extern int SetPrimaryGroup([MarshalAs(UnmanagedType.BStr)] string sTrustee, bool fTrusteeIsSID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(13)]
        public virtual extern int SetListOptions(int nListFormat, int nListWhat, bool fListInherited, int nListNameSID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(14)]
        public virtual extern int SetAction(int nAction);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(15)]
        public virtual extern int SetLogFile([MarshalAs(UnmanagedType.BStr)] string sLogFile);

        /// <summary>
        /// Takes no arguments. It is the only zero-argument member that returns int and whose name
        /// is not GetLastAPIError.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(16)]
        public virtual extern int Run();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(17)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetResourceString(int nID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(18)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetLastAPIErrorMessage();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(19)]
        public virtual extern int GetLastAPIError();

        /// <summary>
        /// The add and remove accessors are supplied by the runtime rather than written in C#.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _DSetACLEvents_MessageEventEventHandler MessageEvent;
    }

    /// <summary>
    /// Pure IDispatch interface: calls are made by DispId, so the numbers must stay as declared.
    /// </summary>
    [ComImport]
    [Guid("85869435-0EE3-440B-BF69-6C52C6638073")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DSetACL {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        bool SetIgnoreErrors(bool fIgnoreErrors);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(2)]
        int SetObject([MarshalAs(UnmanagedType.BStr)] string sObjectPath, int nObjectType);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(3)]
        int AddAction(int nAction);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(4)]
        int SetRecursion(int nRecursionType);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(5)]
        int SetObjectFlags(int nDACLProtected, int nSACLProtected, bool fDACLResetChildObjects,
            bool fSACLResetChildObjects);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(6)]
        int SetBackupRestoreFile([MarshalAs(UnmanagedType.BStr)] string sBackupRestoreFile);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(7)]
        void AddObjectFilter([MarshalAs(UnmanagedType.BStr)] string sKeyword);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(8)]
        int AddACE([MarshalAs(UnmanagedType.BStr)] string sTrustee, bool fTrusteeIsSID,
            [MarshalAs(UnmanagedType.BStr)] string sPermission, int nInheritance, bool fInhSpecified, int nAccessMode,
            int nACLType);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(9)]
        int AddTrustee([MarshalAs(UnmanagedType.BStr)] string sTrustee, [MarshalAs(UnmanagedType.BStr)] string sNewTrustee,
            bool fTrusteeIsSID, bool fNewTrusteeIsSID, int nAction, bool fDACL, bool fSACL);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(10)]
        int AddDomain([MarshalAs(UnmanagedType.BStr)] string sDomain, [MarshalAs(UnmanagedType.BStr)] string sNewDomain,
            int nAction, bool fDACL, bool fSACL);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(11)]
        int SetOwner([MarshalAs(UnmanagedType.BStr)] string sTrustee, bool fTrusteeIsSID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(12)]
        int SetPrimaryGroup([MarshalAs(UnmanagedType.BStr)] string sTrustee, bool fTrusteeIsSID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(13)]
        int SetListOptions(int nListFormat, int nListWhat, bool fListInherited, int nListNameSID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(14)]
        int SetAction(int nAction);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(15)]
        int SetLogFile([MarshalAs(UnmanagedType.BStr)] string sLogFile);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(16)]
        int Run();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(17)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetResourceString(int nID);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(18)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastAPIErrorMessage();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(19)]
        int GetLastAPIError();
    }

    /// <summary>
    /// Not exposed to COM. The message arrives as a BSTR and is marshaled to a managed string.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DSetACLEvents_MessageEventEventHandler([MarshalAs(UnmanagedType.BStr)] string sMessage);

    /// <summary>
    /// The outgoing interface that the sink implements. MessageEvent is reached through dispatch ID
    /// 1.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("89C18363-08F5-4FF7-9C82-FE75792F4C3F")]
    public interface _DSetACLEvents {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void MessageEvent([MarshalAs(UnmanagedType.BStr)] string sMessage);
    }
}
