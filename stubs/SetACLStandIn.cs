// Plain stand-in for the registered COM component behind SetACL, for machines without COM. It also
// plays the part of the runtime's COM interop for the component's events. It calls no system API
// and changes no permissions: Run only reports, through MessageEvent, what it was asked to do.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace setacl_int {
    /// <summary>
    /// Stands in for the component by holding every setting in fields until Run, which needs
    /// SetObject to have succeeded first and otherwise returns RTN_ERR_OBJECT_NOT_SET. It is its
    /// own single connection point, found only under the _DSetACLEvents GUID. Advise files sinks
    /// under cookies counting up from 1 in a sorted dictionary, so delivery follows advise order,
    /// and Unadvise of an unknown cookie throws CONNECT_E_NOCONNECTION. Recursion, filters, list
    /// options, log and backup files, ignore-errors and object flags are accepted and dropped with
    /// a success result. GetLastAPIError gives 0, and GetResourceString gives the RETCODES member
    /// name.
    /// </summary>
    public sealed class SetACLStandIn : SetACL, IConnectionPointContainer, IConnectionPoint {
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private readonly SortedDictionary<int, object> sinks = new SortedDictionary<int, object>();
        private readonly List<string> changes = new List<string>();
        private int lastCookie;
        private _DSetACLEvents_Event provider;
        private string objectPath;
        private int objectType;
        private int action;
        private string owner;
        private string group;

        /// <summary>
        /// As the runtime does for SetACLClass: handlers go to the provider that the
        /// ComEventInterface attribute of _DSetACLEvents_Event names, created on first use.
        /// </summary>
        public event _DSetACLEvents_MessageEventEventHandler MessageEvent {
            add { this.Provider().MessageEvent += value; }
            remove { this.Provider().MessageEvent -= value; }
        }

        private _DSetACLEvents_Event Provider() {
            if (this.provider == null) {
                Type type = typeof(_DSetACLEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
                this.provider = (_DSetACLEvents_Event)Activator.CreateInstance(type, this);
            }

            return this.provider;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) {
            if (riid != typeof(_DSetACLEvents).GUID) {
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            }

            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie) {
            pdwCookie = ++this.lastCookie;
            this.sinks.Add(pdwCookie, pUnkSink);
        }

        public void Unadvise(int dwCookie) {
            if (!this.sinks.Remove(dwCookie)) {
                throw new COMException("No sink advised under cookie " + dwCookie, CONNECT_E_NOCONNECTION);
            }
        }

        public int SetObject(string sObjectPath, int nObjectType) {
            if (string.IsNullOrEmpty(sObjectPath) || !Enum.IsDefined(typeof(SE_OBJECT_TYPE), nObjectType)) {
                return (int)RETCODES.RTN_ERR_PARAMS;
            }

            this.objectPath = sObjectPath;
            this.objectType = nObjectType;
            return (int)RETCODES.RTN_OK;
        }

        public int SetAction(int nAction) {
            this.action = nAction;
            return (int)RETCODES.RTN_OK;
        }

        public int AddAction(int nAction) {
            this.action |= nAction;
            return (int)RETCODES.RTN_OK;
        }

        public int AddACE(string sTrustee, bool fTrusteeIsSID, string sPermission, int nInheritance, bool fInhSpecified,
            int nAccessMode, int nACLType) {
            this.changes.Add("ACE: " + (ACCESS_MODE)nAccessMode + " " + sPermission + " to " + sTrustee + " in " +
                (SDINFO)nACLType + (fInhSpecified ? ", inheritance " + (INHERITANCE)nInheritance : ""));
            return (int)RETCODES.RTN_OK;
        }

        public int AddTrustee(string sTrustee, string sNewTrustee, bool fTrusteeIsSID, bool fNewTrusteeIsSID, int nAction,
            bool fDACL, bool fSACL) {
            this.changes.Add("Trustee: " + (ACTIONS)nAction + " " + sTrustee + " -> " + sNewTrustee);
            return (int)RETCODES.RTN_OK;
        }

        public int AddDomain(string sDomain, string sNewDomain, int nAction, bool fDACL, bool fSACL) {
            this.changes.Add("Domain: " + (ACTIONS)nAction + " " + sDomain + " -> " + sNewDomain);
            return (int)RETCODES.RTN_OK;
        }

        public int SetOwner(string sTrustee, bool fTrusteeIsSID) {
            this.owner = sTrustee;
            return (int)RETCODES.RTN_OK;
        }

        public int SetPrimaryGroup(string sTrustee, bool fTrusteeIsSID) {
            this.group = sTrustee;
            return (int)RETCODES.RTN_OK;
        }

        /// <summary>
        /// Reports the object and each recorded change to every advised sink, in the order they
        /// were advised.
        /// </summary>
        public int Run() {
            if (this.objectPath == null) {
                return (int)RETCODES.RTN_ERR_OBJECT_NOT_SET;
            }

            List<string> messages = new List<string> {
                "Object: " + this.objectPath + " (" + (SE_OBJECT_TYPE)this.objectType + "), action " + (ACTIONS)this.action
            };
            messages.AddRange(this.changes);
            if (this.owner != null) {
                messages.Add("Owner: " + this.owner);
            }

            if (this.group != null) {
                messages.Add("Primary group: " + this.group);
            }

            List<object> advised = new List<object>(this.sinks.Values);
            foreach (string message in messages) {
                foreach (object sink in advised) {
                    ((_DSetACLEvents)sink).MessageEvent(message);
                }
            }

            return (int)RETCODES.RTN_OK;
        }

        public string GetResourceString(int nID) { return ((RETCODES)nID).ToString(); }
        public string GetLastAPIErrorMessage() { return ""; }
        public int GetLastAPIError() { return 0; }
        public bool SetIgnoreErrors(bool fIgnoreErrors) { return true; }
        public int SetRecursion(int nRecursionType) { return (int)RETCODES.RTN_OK; }
        public int SetObjectFlags(int nDACLProtected, int nSACLProtected, bool fDACLResetChildObjects, bool fSACLResetChildObjects) { return (int)RETCODES.RTN_OK; }
        public int SetBackupRestoreFile(string sBackupRestoreFile) { return (int)RETCODES.RTN_OK; }
        public void AddObjectFilter(string sKeyword) { }
        public int SetListOptions(int nListFormat, int nListWhat, bool fListInherited, int nListNameSID) { return (int)RETCODES.RTN_OK; }
        public int SetLogFile(string sLogFile) { return (int)RETCODES.RTN_OK; }
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
        public void GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
        public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }
    }
}
