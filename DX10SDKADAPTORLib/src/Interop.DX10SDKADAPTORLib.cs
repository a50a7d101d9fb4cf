/*
 * Declares the managed side of a COM component: a dual interface and a creatable class whose
 * extern methods are dispatched to the COM object by DispId, the status enums they report through,
 * and a dispatch-only event interface. _IMeltazoDX10Events_EventProvider bridges that event
 * interface's connection point to .NET delegates. Adding a handler finds the connection point on
 * first use, wraps the handler in its own _IMeltazoDX10Events_SinkHelper and advises it. COM then
 * calls every advised helper, and each helper forwards only to the delegate it holds. Removing a
 * handler unadvises its helper, and removing the last helper releases the connection point. The
 * provider's connection point and helper list are shared by all ten add/remove methods and are
 * guarded by a monitor on the provider instance.
 */
namespace DX10SDKADAPTORLib {
    /// <summary>
    /// Instances are passed to Advise and receive the COM callbacks. ClassInterfaceType.None means
    /// COM sees only the _IMeltazoDX10Events methods. The provider sets exactly one delegate per
    /// instance and the others stay null.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IMeltazoDX10Events_SinkHelper : _IMeltazoDX10Events {
        
        /// <summary>
        /// Set only by add_DX10StatusChanged. remove_DX10StatusChanged finds the helper by calling
        /// Delegate.Equals on this field, so the field must hold the exact delegate the caller
        /// passed in.
        /// </summary>
        public _IMeltazoDX10Events_DX10StatusChangedEventHandler m_DX10StatusChangedDelegate;
        
        /// <summary>
        /// Filled by add_EC10StatusChanged and matched by remove_EC10StatusChanged in the same way
        /// as the DX10 field.
        /// </summary>
        public _IMeltazoDX10Events_EC10StatusChangedEventHandler m_EC10StatusChangedDelegate;
        
        /// <summary>
        /// Filled by add_ML10StatusChanged; a helper created by any other add_ method leaves this
        /// null and ignores ML10StatusChanged calls.
        /// </summary>
        public _IMeltazoDX10Events_ML10StatusChangedEventHandler m_ML10StatusChangedDelegate;
        
        /// <summary>
        /// Filled by add_EC10Updated; compared with Delegate.Equals when that handler is removed.
        /// </summary>
        public _IMeltazoDX10Events_EC10UpdatedEventHandler m_EC10UpdatedDelegate;
        
        /// <summary>
        /// Filled by add_ML10Updated; compared with Delegate.Equals when that handler is removed.
        /// </summary>
        public _IMeltazoDX10Events_ML10UpdatedEventHandler m_ML10UpdatedDelegate;
        
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this helper. The remove_ methods pass it
        /// to Unadvise, so it is stored before the helper is added to the provider's list. It is 0
        /// until Advise returns.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// COM makes this call with DispId 1 on every advised helper, not only on the one created
        /// for this event, because each Advise registers the whole sink. With three helpers of
        /// different kinds, all three receive the call, and only a helper whose DX10 delegate is
        /// non-null forwards it.
        /// </summary>
        public void DX10StatusChanged(object obj, DX10_STATUS_CODES newVal) {
            if ((this.m_DX10StatusChangedDelegate != null)) {
                this.m_DX10StatusChangedDelegate(obj, newVal);
                return;
            }
        }
        
        /// <summary>
        /// DispId 2. A null delegate means this helper was advised for a different event, so the
        /// call is dropped.
        /// </summary>
        public void EC10StatusChanged(object obj, EC10_STATUS_CODES newVal) {
            if ((this.m_EC10StatusChangedDelegate != null)) {
                this.m_EC10StatusChangedDelegate(obj, newVal);
                return;
            }
        }
        
        /// <summary>
        /// DispId 3, using the same filter: only a helper built by add_ML10StatusChanged forwards
        /// this call.
        /// </summary>
        public void ML10StatusChanged(object obj, ML10_STATUS_CODES newVal) {
            if ((this.m_ML10StatusChangedDelegate != null)) {
                this.m_ML10StatusChangedDelegate(obj, newVal);
                return;
            }
        }
        
        /// <summary>
        /// DispId 4. This event has no status argument, so the delegate receives only the sender
        /// object.
        /// </summary>
        public void EC10Updated(object obj) {
            if ((this.m_EC10UpdatedDelegate != null)) {
                this.m_EC10UpdatedDelegate(obj);
                return;
            }
        }
        
        /// <summary>
        /// DispId 5 on the event interface, which is separate from DispId 5 on IMeltazoDX10.
        /// </summary>
        public void ML10Updated(object obj) {
            if ((this.m_ML10UpdatedDelegate != null)) {
                this.m_ML10UpdatedDelegate(obj);
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only this assembly creates helpers, and the provider creates one for each
        /// added handler. Every delegate starts null, and the callbacks rely on that to ignore
        /// events this helper was not created for.
        /// </summary>
        internal _IMeltazoDX10Events_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_DX10StatusChangedDelegate = null;
            this.m_EC10StatusChangedDelegate = null;
            this.m_ML10StatusChangedDelegate = null;
            this.m_EC10UpdatedDelegate = null;
            this.m_ML10UpdatedDelegate = null;
        }
    }

    internal sealed partial class _IMeltazoDX10Events_EventProvider : _IMeltazoDX10Events_Event, global::System.IDisposable {
        
        /// <summary>
        /// Event source taken from the constructor argument. Init asks it for the connection point.
        /// </summary>
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one helper per added handler, in the order they were added. It is null before the
        /// first add and again after the last remove. The remove_ methods do nothing while it is
        /// null, and the add_ methods rebuild it through Init.
        /// </summary>
        private global::System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null also means "not initialised". Every add_ method calls Init while it is null, and a
        /// remove_ method sets it back to null after releasing it when the last helper goes.
        /// </summary>
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty helper list.
        /// The add_ methods call it only while holding the provider's monitor and only when
        /// m_ConnectionPoint is null, so two threads adding handlers at once cannot both run it. If
        /// FindConnectionPoint throws, neither field is assigned and the next add tries again.
        /// </summary>
        private void Init() {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // These 16 bytes form the interface ID passed to FindConnectionPoint. The Guid(byte[])
            // constructor reads them in a fixed layout, so their order matters, and an ID the
            // source does not expose makes the lookup fail.
            global::System.Guid eventsGuid = new global::System.Guid(new byte[] {
                        171,
                        173,
                        188,
                        85,
                        12,
                        153,
                        201,
                        79,
                        163,
                        29,
                        86,
                        212,
                        230,
                        129,
                        163,
                        184});
            // eventsGuid is passed by ref only because the interop signature requires it. The out
            // value is the connection point for that interface.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);
            this.m_ConnectionPoint = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPoint)(connectionPoint));
            // A new list is created on each Init, so helpers from an earlier connection point,
            // which have already been unadvised, never mix with new ones.
            this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes a handler by giving it its own sink helper and its own Advise cookie. Adding
        /// the same handler twice gives two helpers and two invocations per event, and each one
        /// needs its own remove. The lock object is the provider instance.
        /// </summary>
        public void add_DX10StatusChanged(_IMeltazoDX10Events_DX10StatusChangedEventHandler handler) {
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            int cookie;
            // lockTaken lets the finally block exit the monitor only if Enter actually acquired
            // it, even when Enter is interrupted by an exception.
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                // Runs on the first subscription, or on the first one after all handlers were
                // removed.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _IMeltazoDX10Events_SinkHelper();
                cookie = 0;
                // Registers the helper with the COM source, after which it can receive callbacks.
                // If Advise throws, the helper is never added to the list, and the finally block
                // still releases the lock.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie and delegate are set after Advise. A callback that arrives in between
                // finds a null delegate and is skipped by the helper's null check.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_DX10StatusChangedDelegate = handler;
                // Recorded so that remove can find the helper by its delegate and unadvise it with
                // its cookie.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes only the first helper whose DX10 delegate equals the handler, meaning the
        /// same method and target. It unadvises that helper with its stored cookie. A handler that
        /// was never added, or a call made before any add, changes nothing.
        /// </summary>
        public void remove_DX10StatusChanged(_IMeltazoDX10Events_DX10StatusChangedEventHandler handler) {
            int count;
            int index;
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                // The list is null before the first add and after the last remove, so there is
                // nothing to search then.
                if ((this.m_aEventSinkHelpers != null)) {
                    // count is read once, before the loop. Every match path breaks right after
                    // RemoveAt, so the shrinking list is never indexed past its end.
                    count = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < count); index = (index + 1)) {
                        sinkHelper = ((_IMeltazoDX10Events_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only helpers built by add_DX10StatusChanged have a non-null DX10
                        // delegate, so helpers of the other four kinds are skipped.
                        if (((sinkHelper.m_DX10StatusChangedDelegate != null) 
                                    && sinkHelper.m_DX10StatusChangedDelegate.Equals(handler))) {
                            // Drops both the list entry and the COM registration, using the cookie
                            // stored at add time.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // count is the size before this removal, so count > 1 means helpers of
                            // any event kind remain and the shared connection point must stay. For
                            // example, with one DX10 helper and one ML10 helper, count is 2, so
                            // removing the DX10 helper keeps the connection point alive for ML10.
                            if ((count > 1)) {
                                break;
                            }
                            // The last helper is gone. This releases the runtime wrapper of the
                            // connection point and clears both fields, so the next add_ call runs
                            // Init again.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same flow as add_DX10StatusChanged, but the handler goes into the helper's EC10 status
        /// field. Helpers from every add_ method share this one list and connection point.
        /// </summary>
        public void add_EC10StatusChanged(_IMeltazoDX10Events_EC10StatusChangedEventHandler handler) {
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _IMeltazoDX10Events_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EC10StatusChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same search as remove_DX10StatusChanged, matched on the EC10 status delegate.
        /// </summary>
        public void remove_EC10StatusChanged(_IMeltazoDX10Events_EC10StatusChangedEventHandler handler) {
            int count;
            int index;
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < count); index = (index + 1)) {
                        sinkHelper = ((_IMeltazoDX10Events_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_EC10StatusChangedDelegate != null) 
                                    && sinkHelper.m_EC10StatusChangedDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // The last-helper test counts helpers of every kind. For example, a
                            // lone EC10 status helper gives count 1, so the code falls through and
                            // releases the connection point.
                            if ((count > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same flow as add_DX10StatusChanged, but the handler goes into the helper's ML10 status
        /// field.
        /// </summary>
        public void add_ML10StatusChanged(_IMeltazoDX10Events_ML10StatusChangedEventHandler handler) {
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _IMeltazoDX10Events_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ML10StatusChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Matches on the ML10 status delegate. An ML10 helper and a DX10 helper added with
        /// different handlers are never confused, because each compares only its own field.
        /// </summary>
        public void remove_ML10StatusChanged(_IMeltazoDX10Events_ML10StatusChangedEventHandler handler) {
            int count;
            int index;
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < count); index = (index + 1)) {
                        sinkHelper = ((_IMeltazoDX10Events_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_ML10StatusChangedDelegate != null) 
                                    && sinkHelper.m_ML10StatusChangedDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // The connection point stays while any other subscription exists,
                            // including ones for other events.
                            if ((count > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same flow as add_DX10StatusChanged, but the handler goes into the helper's EC10 update
        /// field.
        /// </summary>
        public void add_EC10Updated(_IMeltazoDX10Events_EC10UpdatedEventHandler handler) {
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _IMeltazoDX10Events_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_EC10UpdatedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Matches on the EC10 update delegate and removes at most one helper per call.
        /// </summary>
        public void remove_EC10Updated(_IMeltazoDX10Events_EC10UpdatedEventHandler handler) {
            int count;
            int index;
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < count); index = (index + 1)) {
                        sinkHelper = ((_IMeltazoDX10Events_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_EC10UpdatedDelegate != null) 
                                    && sinkHelper.m_EC10UpdatedDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Breaking here keeps the connection point and list for the remaining
                            // helpers.
                            if ((count > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same flow as add_DX10StatusChanged, but the handler goes into the helper's ML10 update
        /// field.
        /// </summary>
        public void add_ML10Updated(_IMeltazoDX10Events_ML10UpdatedEventHandler handler) {
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            int cookie;
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _IMeltazoDX10Events_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ML10UpdatedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Matches on the ML10 update delegate. Removing a handler that was added twice takes two
        /// calls.
        /// </summary>
        public void remove_ML10Updated(_IMeltazoDX10Events_ML10UpdatedEventHandler handler) {
            int count;
            int index;
            _IMeltazoDX10Events_SinkHelper sinkHelper;
            bool lockTaken = default(bool);
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < count); index = (index + 1)) {
                        sinkHelper = ((_IMeltazoDX10Events_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_ML10UpdatedDelegate != null) 
                                    && sinkHelper.m_ML10UpdatedDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            // Reached only when this was the sole helper, so no other subscription
                            // loses its callbacks.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Only stores the source; nothing is contacted until the first add_ call. The cast throws
        /// InvalidCastException if the source does not implement IConnectionPointContainer.
        /// </summary>
        public _IMeltazoDX10Events_EventProvider(object source) {
            this.m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(source));
        }
        
        /// <summary>
        /// Runs the class's Finalize cleanup directly, then tells the GC not to run it again, so
        /// the finalizer does not repeat the cleanup.
        /// </summary>
        public void Dispose() {
            this.Finalize();
            global::System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Plain int values, not declared as flags. AUTO_COMPENSATION_OFF is 0, and no member has the
    /// value 2.
    /// </summary>
    public enum AUTO_COMPENSATION_MODES : int {
        
        AUTO_COMPENSATION_OFF = 0,
        
        AUTO_COMPENSATION_AIR = 1,
        
        /// <summary>
        /// FULL is 3, which shares bit 0 with AIR (1). So (mode &amp; AUTO_COMPENSATION_AIR) != 0
        /// is true for both AIR and FULL; compare with == to tell them apart.
        /// </summary>
        AUTO_COMPENSATION_FULL = 3,
    }

    /// <summary>
    /// Reported through GetLaserMeasurement's out parameter. The non-zero members are distinct
    /// powers of two, so they can be tested as bits. Without a Flags attribute, a combined value
    /// such as 6 (TPIN occurred plus datumed) prints as the number 6 rather than as names.
    /// </summary>
    public enum COUNT_STATUS_CODES : int {
        
        /// <summary>
        /// COUNT_OK is 0, so masking with it always gives 0; test for it with ==.
        /// </summary>
        COUNT_OK = 0,
        
        COUNT_ERROR = 1,
        
        COUNT_TPIN_OCCURRED = 2,
        
        COUNT_DATUMED = 4,
    }

    /// <summary>
    /// COM class that can be created (FCanCreate). Each extern method is routed by the runtime to
    /// the COM object, so its DispId and signature must match IMeltazoDX10.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.GuidAttribute("8AE529B4-38B4-46B4-90BC-52148C094793")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("DX10SDKADAPTORLib._IMeltazoDX10Events\0\0")]
    public partial class DX10AdaptorClass : IMeltazoDX10, DX10Adaptor, _IMeltazoDX10Events_Event {
        
        /// <summary>
        /// DX10AdaptorClass is ComImport with its CLSID in the Guid attribute, so new
        /// DX10AdaptorClass() asks COM to create the object. pbstrSerNum is in/out and marshalled
        /// as a BSTR: the caller's string is sent, and whatever the COM object writes back replaces
        /// the caller's variable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern bool Connect([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pbstrSerNum);

        /// <summary>
        /// None of these class methods is marked PreserveSig, so a failing HRESULT from the COM
        /// object surfaces as an exception instead of a return value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void Disconnect();

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void ResetDatalink();

        /// <summary>
        /// nIndex is a 16-bit short. The reading comes back as the return value, and a
        /// SENSOR_STATUS_CODES value comes back through pStatus in the same call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        public virtual extern double GetMatTemp([global::System.Runtime.InteropServices.InAttribute()] short nIndex, out SENSOR_STATUS_CODES pStatus);

        /// <summary>
        /// Like the other sensor getters, this returns a double and reports a SENSOR_STATUS_CODES
        /// value through its out parameter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        public virtual extern double GetAirTemp(out SENSOR_STATUS_CODES pStatus);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        public virtual extern double GetPressure(out SENSOR_STATUS_CODES pStatus);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern double GetHumidity(out SENSOR_STATUS_CODES pStatus);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        public virtual extern void UpdateAirComp();

        /// <summary>
        /// The arguments are positional and all three are double, so swapping them sends values to
        /// the wrong COM parameter without any compile-time or marshalling error.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        public virtual extern void UpdateAirComp2([global::System.Runtime.InteropServices.InAttribute()] double dAirTemp, [global::System.Runtime.InteropServices.InAttribute()] double dPressure, [global::System.Runtime.InteropServices.InAttribute()] double dHumidity);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern void UpdateMatComp();

        /// <summary>
        /// Takes a single double and returns nothing, so any failure arrives as an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        public virtual extern void UpdateMatComp2([global::System.Runtime.InteropServices.InAttribute()] double dMatTemp);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        public virtual extern void ResetCompensation();

        /// <summary>
        /// Status comes back as COUNT_STATUS_CODES, unlike the sensor getters, which use
        /// SENSOR_STATUS_CODES.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(28)]
        public virtual extern double GetLaserMeasurement(out COUNT_STATUS_CODES pStatus);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(29)]
        public virtual extern void Datum();

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(30)]
        public virtual extern void ClearErrors();

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(31)]
        public virtual extern void ToggleAveraging();

        /// <summary>
        /// SetSlowAveraging, SetFastAveraging and ToggleAveraging each have their own DispId (32,
        /// 33 and 31) and take no arguments.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(32)]
        public virtual extern void SetSlowAveraging();

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(33)]
        public virtual extern void SetFastAveraging();

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(34)]
        public virtual extern void CancelPreheat();

        /// <summary>
        /// SetTPIN and ClearTPIN are separate entries, DispIds 35 and 36, rather than one method
        /// with a flag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(35)]
        public virtual extern void SetTPIN();

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(36)]
        public virtual extern void ClearTPIN();
    }

    /// <summary>
    /// DX10_CONNECTED and DX10_NO_ERROR are both 0, so a received 0 cannot tell them apart, and
    /// Enum.ToString may print either name. Compare values with == rather than by name.
    /// </summary>
    public enum DX10_STATUS_CODES : int {
        
        DX10_CONNECTED = 0,
        
        DX10_NO_ERROR = 0,
        
        DX10_NOT_RESPONDING = 1,
    }

    /// <summary>
    /// EC10_NOT_RESPONDING is 65536 (bit 16), the same value ML10_STATUS_CODES uses for its
    /// NOT_RESPONDING members. An int value other than 0 or 65536 still passes through
    /// EC10StatusChanged but has no name here.
    /// </summary>
    public enum EC10_STATUS_CODES : int {
        
        EC10_CONNECTED = 0,
        
        EC10_NOT_RESPONDING = 65536,
    }

    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("BF79BDE2-A2D9-42EB-8BA0-26E6FAC383FA")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public partial interface IMeltazoDX10 {
        
        /// <summary>
        /// With no InterfaceType attribute, the default dual layout applies. Early-bound calls use
        /// vtable slots in declaration order, and late-bound calls use DispIds, so members must not
        /// be reordered, inserted or removed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        bool Connect([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pbstrSerNum);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        void Disconnect();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        void ResetDatalink();
        
        /// <summary>
        /// Same signature and DispId as DX10AdaptorClass.GetMatTemp; the class implements this
        /// interface member by member.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        double GetMatTemp([global::System.Runtime.InteropServices.InAttribute()] short nIndex, out SENSOR_STATUS_CODES pStatus);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        double GetAirTemp(out SENSOR_STATUS_CODES pStatus);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        double GetPressure(out SENSOR_STATUS_CODES pStatus);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        double GetHumidity(out SENSOR_STATUS_CODES pStatus);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        void UpdateAirComp();
        
        /// <summary>
        /// The three doubles are positional here as well, matching the class declaration.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        void UpdateAirComp2([global::System.Runtime.InteropServices.InAttribute()] double dAirTemp, [global::System.Runtime.InteropServices.InAttribute()] double dPressure, [global::System.Runtime.InteropServices.InAttribute()] double dHumidity);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        void UpdateMatComp();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        void UpdateMatComp2([global::System.Runtime.InteropServices.InAttribute()] double dMatTemp);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        void ResetCompensation();
        
        /// <summary>
        /// The only interface member that reports COUNT_STATUS_CODES.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(28)]
        double GetLaserMeasurement(out COUNT_STATUS_CODES pStatus);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(29)]
        void Datum();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(30)]
        void ClearErrors();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(31)]
        void ToggleAveraging();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(32)]
        void SetSlowAveraging();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(33)]
        void SetFastAveraging();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(34)]
        void CancelPreheat();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(35)]
        void SetTPIN();
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(36)]
        void ClearTPIN();
    }

    /// <summary>
    /// A plain sequence, not bit flags: 0 to 7 are distinct codes. Combining them gives another
    /// member, for example 1 | 2 = 3 = MEASUREMENT_ANGULAR, so compare with ==.
    /// </summary>
    public enum MEASUREMENT_MODES : int {
        
        MEASUREMENT_INDETERMINATE = 0,
        
        MEASUREMENT_LINEAR_PLANE = 1,
        
        MEASUREMENT_LINEAR_RETRO = 2,
        
        MEASUREMENT_ANGULAR = 3,
        
        MEASUREMENT_STRAIGHTNESS_SHORT = 4,
        
        MEASUREMENT_STRAIGHTNESS_LONG = 5,
        
        MEASUREMENT_VELOCITY_RETRO = 6,
        
        MODE_CONTINUOUS = 7,
    }

    /// <summary>
    /// Bit values without a Flags attribute: each member is a single bit (1, 4, 64 up to 16777216)
    /// except ML10_MEASUREMENT_MODE. Test a status with (value &amp; member) != 0 rather than ==.
    /// </summary>
    public enum ML10_STATUS_CODES : int {
        
        ML10_AVERAGING_ON = 1,
        
        ML10_TPIN_SELECTED = 4,
        
        /// <summary>
        /// 64 is bit 6; ML10_LASER_BEAM_WARNING below reuses the same value.
        /// </summary>
        ML10_BEAM_LOW = 64,
        
        ML10_BEAM_LOSS = 128,
        
        ML10_STABILITY_LOSS = 256,
        
        ML10_PREHEAT = 2048,
        
        ML10_LASER_TOO_COLD = 4096,
        
        ML10_LASER_TOO_HOT = 8192,
        
        ML10_LASER_UNSTABLE = 16384,
        
        ML10_LASER_FAIL = 32768,
        
        /// <summary>
        /// 65536 is bit 16, the same value as EC10_NOT_RESPONDING and ML10_LASER_NORESPONSE.
        /// </summary>
        ML10_NOT_RESPONDING = 65536,
        
        ML10_LONG_TERM_AVERAGING_ON = 524288,
        
        /// <summary>
        /// 7340032 is 7 &lt;&lt; 20, a three-bit mask over bits 20 to 22. (value &amp;
        /// ML10_MEASUREMENT_MODE) &gt;&gt; 20 gives a number from 0 to 7, and testing the mask with
        /// != 0 only says that some bit in the field is set.
        /// </summary>
        ML10_MEASUREMENT_MODE = 7340032,
        
        /// <summary>
        /// 8388608 is bit 23, directly above the three-bit mask, and ML10_DYNAMIC_SELECTED is bit
        /// 24.
        /// </summary>
        ML10_HIGH_SPEED_ERROR = 8388608,
        
        ML10_DYNAMIC_SELECTED = 16777216,
        
        /// <summary>
        /// From here down, every member reuses a value above: 64, 128, 256, 2048, 4096, 8192,
        /// 16384, 65536 and 8388608. Aliases compare equal, and Enum.ToString or Enum.GetName may
        /// return either name for them.
        /// </summary>
        ML10_LASER_BEAM_WARNING = 64,
        
        ML10_LASER_BEAM_ERROR = 128,
        
        ML10_LASER_BEAM_INSTABILITY = 256,
        
        ML10_LASER_WARMERR_PREHEAT = 2048,
        
        ML10_LASER_WARMERR_TEMPLOW = 4096,
        
        ML10_LASER_WARMERR_TEMPHIGH = 8192,
        
        ML10_LASER_WARMERR_UNSTABLE = 16384,
        
        ML10_LASER_NORESPONSE = 65536,
        
        ML10_LASER_HSERR = 8388608,
    }

    /// <summary>
    /// SENSOR_OK is 0, and the other members are the single bits 1, 2 and 4, so success is checked
    /// with == SENSOR_OK and failures can be tested as bits.
    /// </summary>
    public enum SENSOR_STATUS_CODES : int {
        
        SENSOR_OK = 0,
        
        SENSOR_BAD_READING = 1,
        
        SENSOR_FAILED = 2,
        
        SENSOR_NOT_CONNECTED = 4,
    }

    /// <summary>
    /// Dispatch-only event interface: COM calls the sink through IDispatch::Invoke with DispIds 1
    /// to 5, and the runtime routes each DispId to the matching method the sink helper implements.
    /// The helper's method signatures must keep these parameter types.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.GuidAttribute("55BCADAB-990C-4FC9-A31D-56D4E681A3B8")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IMeltazoDX10Events {
        
        /// <summary>
        /// obj is marshalled as IDispatch. newVal arrives as the enum's underlying int, so values
        /// outside the named members still reach the handler unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        void DX10StatusChanged([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj, [global::System.Runtime.InteropServices.InAttribute()] DX10_STATUS_CODES newVal);
        
        /// <summary>
        /// Same shape as DX10StatusChanged, but carries EC10_STATUS_CODES.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        void EC10StatusChanged([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj, [global::System.Runtime.InteropServices.InAttribute()] EC10_STATUS_CODES newVal);
        
        /// <summary>
        /// newVal may combine several ML10_STATUS_CODES bits, so handlers should mask it rather
        /// than compare it against single members.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        void ML10StatusChanged([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj, [global::System.Runtime.InteropServices.InAttribute()] ML10_STATUS_CODES newVal);
        
        /// <summary>
        /// Has only the sender parameter, so it pairs with the one-argument
        /// _IMeltazoDX10Events_EC10UpdatedEventHandler.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        void EC10Updated([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj);
        
        /// <summary>
        /// DispId numbering is per interface, so this 5 is unrelated to Connect's DispId 5 on
        /// IMeltazoDX10.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        void ML10Updated([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj);
    }
    
    /// <summary>
    /// ComVisible(false) keeps the delegate type out of what COM sees. Its parameter attributes
    /// mirror the event method so that SinkHelper can pass its arguments straight through.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IMeltazoDX10Events_DX10StatusChangedEventHandler([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj, [global::System.Runtime.InteropServices.InAttribute()] DX10_STATUS_CODES newVal);
    
    /// <summary>
    /// Matches EC10StatusChanged's parameters; stored in m_EC10StatusChangedDelegate.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IMeltazoDX10Events_EC10StatusChangedEventHandler([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj, [global::System.Runtime.InteropServices.InAttribute()] EC10_STATUS_CODES newVal);
    
    /// <summary>
    /// Single-parameter signature used by the EC10Updated callback.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IMeltazoDX10Events_EC10UpdatedEventHandler([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj);
    
    /// <summary>
    /// Matches ML10StatusChanged's parameters; newVal may combine several bits.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IMeltazoDX10Events_ML10StatusChangedEventHandler([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj, [global::System.Runtime.InteropServices.InAttribute()] ML10_STATUS_CODES newVal);
}
