/*
 * Declares the managed side of a COM adaptor: the dispatch properties of IMeltazoDX10, the coclass
 * interface DX10Adaptor, five events and the provider that connects them. Members of
 * DX10AdaptorClass are extern and have no managed body, so every property read, property write and
 * event subscription is carried to the COM object. An event subscription goes through
 * _IMeltazoDX10Events_Event to the provider's explicit event members. The provider keeps a
 * connection point and a list of sink helpers, and its Finalize unadvises every sink under a lock
 * on the provider before dropping both.
 */
namespace DX10SDKADAPTORLib {
    
    /// <summary>
    /// Properties of the adaptor. They are read through IDispatch like the methods, so each keeps
    /// its DispId.
    /// </summary>
    public partial interface IMeltazoDX10 {
        
        /// <summary>
        /// The DispId is the number the COM object is called with and must match its type library,
        /// so changing it breaks the property; the value arrives as a BSTR and is marshalled to a
        /// managed string.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        string DX10SerialNumber {
            // InternalCall marks the accessor as having no managed body; the runtime performs the
            // call on the COM object.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        EC10_STATUS_CODES EC10Status {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is the only one of the four properties with a setter; a write goes to the COM
        /// object under DispId 3, just like a read.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        MEASUREMENT_MODES MeasurementMode {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Signal strength of the laser beam, 0 to 31.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        short SignalStrength {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// The coclass interface: code declares DX10Adaptor and the runtime creates DX10AdaptorClass.
    /// It carries the methods of IMeltazoDX10 and the events of _IMeltazoDX10Events.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("BF79BDE2-A2D9-42EB-8BA0-26E6FAC383FA")]
    [global::System.Runtime.InteropServices.CoClassAttribute(typeof(DX10AdaptorClass))]
    public interface DX10Adaptor : IMeltazoDX10, _IMeltazoDX10Events_Event {
    }
    
    /// <summary>
    /// Events of the source interface _IMeltazoDX10Events. A subscription goes to
    /// _IMeltazoDX10Events_EventProvider, which advises one sink per handler.
    /// </summary>
    [global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_IMeltazoDX10Events), typeof(_IMeltazoDX10Events_EventProvider))]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface _IMeltazoDX10Events_Event {
        
        /// <summary>
        /// Each event type is a delegate; a handler added here is passed to the provider named in
        /// ComEventInterfaceAttribute and is not kept by the interface.
        /// </summary>
        event _IMeltazoDX10Events_DX10StatusChangedEventHandler DX10StatusChanged;
        
        event _IMeltazoDX10Events_EC10StatusChangedEventHandler EC10StatusChanged;
        
        event _IMeltazoDX10Events_ML10StatusChangedEventHandler ML10StatusChanged;
        
        event _IMeltazoDX10Events_EC10UpdatedEventHandler EC10Updated;
        
        event _IMeltazoDX10Events_ML10UpdatedEventHandler ML10Updated;
    }
    
    /// <summary>
    /// The argument is marshalled as IDispatch, so a handler receives a COM object typed as object
    /// and reads its members late-bound or by casting to a COM interface.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IMeltazoDX10Events_ML10UpdatedEventHandler([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object obj);
    
    /// <summary>
    /// The event interface is served by the add and remove methods of the provider.
    /// </summary>
    internal sealed partial class _IMeltazoDX10Events_EventProvider {
        
        /// <summary>
        /// A subscription through _IMeltazoDX10Events_Event reaches these explicit accessors, which
        /// only forward the delegate to the provider's add_ and remove_ methods; removing a handler
        /// that was never added is passed on the same way.
        /// </summary>
        event _IMeltazoDX10Events_DX10StatusChangedEventHandler _IMeltazoDX10Events_Event.DX10StatusChanged {
            add { this.add_DX10StatusChanged(value); }
            remove { this.remove_DX10StatusChanged(value); }
        }
        
        event _IMeltazoDX10Events_EC10StatusChangedEventHandler _IMeltazoDX10Events_Event.EC10StatusChanged {
            add { this.add_EC10StatusChanged(value); }
            remove { this.remove_EC10StatusChanged(value); }
        }
        
        event _IMeltazoDX10Events_ML10StatusChangedEventHandler _IMeltazoDX10Events_Event.ML10StatusChanged {
            add { this.add_ML10StatusChanged(value); }
            remove { this.remove_ML10StatusChanged(value); }
        }
        
        event _IMeltazoDX10Events_EC10UpdatedEventHandler _IMeltazoDX10Events_Event.EC10Updated {
            add { this.add_EC10Updated(value); }
            remove { this.remove_EC10Updated(value); }
        }
        
        event _IMeltazoDX10Events_ML10UpdatedEventHandler _IMeltazoDX10Events_Event.ML10Updated {
            add { this.add_ML10Updated(value); }
            remove { this.remove_ML10Updated(value); }
        }
        
        /// <summary>
        /// Called by Dispose: unadvises every sink still in the list and releases the connection
        /// point, so the source stops calling this provider.
        /// </summary>
        private void Finalize() {
            // Monitor.Enter sets lockTaken only once the lock is held, so the finally block exits
            // the monitor only if it was entered, even when Enter itself throws.
            bool lockTaken = default(bool);
            // Any exception during teardown is caught and dropped, so the caller never sees a
            // failed Unadvise or release.
            try {
                global::System.Threading.Monitor.Enter(this, ref lockTaken);
                // With no connection point there is nothing to unadvise; because the fields are
                // nulled below, a second call finds null here and does nothing.
                if ((this.m_ConnectionPoint != null)) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        foreach (_IMeltazoDX10Events_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
                            // Each sink helper holds the cookie its advise returned, and Unadvise
                            // needs that cookie to cut exactly that sink's connection.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        }
                    }
                    // The connection point is released only after every sink is unadvised, because
                    // Unadvise needs the live connection point.
                    global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (global::System.Exception) {
            }
            finally {
                if (lockTaken) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
    
    /// <summary>
    /// Properties and events of the COM class; like its methods they are routed to the COM object.
    /// </summary>
    public partial class DX10AdaptorClass {
        
        /// <summary>
        /// These members carry the same DispIds as in IMeltazoDX10, so a read through the class or
        /// through the interface reaches the same COM member.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern string DX10SerialNumber {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern EC10_STATUS_CODES EC10Status {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern MEASUREMENT_MODES MeasurementMode {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern short SignalStrength {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Extern events have no managed add or remove; the runtime supplies them and hands each
        /// subscription on to the COM event machinery.
        /// </summary>
        public virtual extern event _IMeltazoDX10Events_DX10StatusChangedEventHandler DX10StatusChanged;
        
        public virtual extern event _IMeltazoDX10Events_EC10StatusChangedEventHandler EC10StatusChanged;
        
        public virtual extern event _IMeltazoDX10Events_ML10StatusChangedEventHandler ML10StatusChanged;
        
        public virtual extern event _IMeltazoDX10Events_EC10UpdatedEventHandler EC10Updated;
        
        public virtual extern event _IMeltazoDX10Events_ML10UpdatedEventHandler ML10Updated;
    }
}
