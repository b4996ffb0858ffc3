/*
 * Wraps a native COM media component for .NET. It covers a converter class that queues and
 * controls conversion tasks, a probe class that opens a file, reports its streams and steps
 * through decoded frames, an input-options class, and enums for pixel format, log level and video
 * norm. Every class member is an extern COM call dispatched by DispId, so its behaviour lives on
 * the native side. Converter events flow through a COM connection point, which the event provider
 * looks up on the first subscription. The provider advises one sink helper per handler, and the
 * native side calls back into those helpers, which forward to the one delegate each holds. When
 * the last handler is removed, the connection point is released and the next subscription looks it
 * up again.
 */
namespace CAVEditLib {

    /// <summary>
    /// The native converter calls this sink for every event. As created by the provider, each
    /// instance holds exactly one non-null delegate, so it forwards one kind of event and drops the
    /// other three. It has no class interface and is hidden in the type library, so COM sees only
    /// the event interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class ICAVConverterEvents_SinkHelper : ICAVConverterEvents {
        /// <summary>
        /// Set by add_OnProgressInfo after Advise succeeds. remove_OnProgressInfo compares it with
        /// Equals to pick the helper to detach.
        /// </summary>
        public ICAVConverterEvents_OnProgressInfoEventHandler m_OnProgressInfoDelegate;

        public ICAVConverterEvents_OnTerminateInfoEventHandler m_OnTerminateInfoDelegate;

        public ICAVConverterEvents_OnCustomHookInfoEventHandler m_OnCustomHookInfoDelegate;

        public ICAVConverterEvents_OnPreviewPictureEventHandler m_OnPreviewPictureDelegate;

        /// <summary>
        /// The cookie that IConnectionPoint.Advise returned for this helper. Every remove method
        /// passes it to Unadvise, so it must stay unchanged while the helper is advised. It is zero
        /// until the provider stores the real value.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The native converter calls this for every progress report. A null delegate means this
        /// helper was advised for another event, so the call is ignored.
        /// </summary>
        public void OnProgressInfo(CProgressInfo info) {
            if (!(this.m_OnProgressInfoDelegate == null)) {
                this.m_OnProgressInfoDelegate(info);
                return;
            }
        }

        /// <summary>
        /// Same forwarding rule as OnProgressInfo, for the terminate delegate only.
        /// </summary>
        public void OnTerminateInfo(CTerminateInfo info) {
            if (!(this.m_OnTerminateInfoDelegate == null)) {
                this.m_OnTerminateInfoDelegate(info);
                return;
            }
        }

        /// <summary>
        /// Same forwarding rule, for the custom-hook delegate only.
        /// </summary>
        public void OnCustomHookInfo(CCustomHookInfo info) {
            if (!(this.m_OnCustomHookInfoDelegate == null)) {
                this.m_OnCustomHookInfoDelegate(info);
                return;
            }
        }

        /// <summary>
        /// Carries no payload, so the stored delegate is invoked with no arguments.
        /// </summary>
        public void OnPreviewPicture() {
            if (!(this.m_OnPreviewPictureDelegate == null)) {
                this.m_OnPreviewPictureDelegate();
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create helpers. The cookie and all four
        /// delegates start empty until the provider advises the helper and fills in one delegate.
        /// </summary>
        internal ICAVConverterEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnProgressInfoDelegate = null;
            this.m_OnTerminateInfoDelegate = null;
            this.m_OnCustomHookInfoDelegate = null;
            this.m_OnPreviewPictureDelegate = null;
        }
    }

    /// <summary>
    /// Implements add and remove for the four converter events on top of a COM connection point.
    /// Each subscription gets its own sink helper and Advise cookie, kept in m_aEventSinkHelpers.
    /// Init creates the connection point and the list together, and the last removal drops them
    /// together. All add and remove methods lock on this instance, so subscriptions from different
    /// threads are serialized.
    /// </summary>
    internal sealed class ICAVConverterEvents_EventProvider : ICAVConverterEvents_Event, System.IDisposable {
        /// <summary>
        /// The event source given to the constructor. It is kept for the provider's lifetime so
        /// Init can look up the connection point again after the last handler released it.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one entry per active subscription across all four events. It is null before the
        /// first add and after the last remove, which is why every remove checks it before looping.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not connected; every add tests it to decide whether Init must run first.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Asks the container for the connection point whose interface id is built from the byte
        /// table below, then starts a fresh, empty helper list. It only runs while
        /// m_ConnectionPoint is null, which in this class happens only when the list is also null,
        /// so replacing the list loses no helpers.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            System.Guid eventsGuid = new System.Guid(new byte[] {
                        66,
                        7,
                        19,
                        137,
                        85,
                        179,
                        199,
                        79,
                        150,
                        84,
                        146,
                        198,
                        14,
                        111,
                        152,
                        143});
            // The ComTypes declaration turns a failing HRESULT into an exception. If the lookup
            // fails, m_ConnectionPoint stays null, the calling add fails without touching the
            // list, and a later add retries.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each call advises a new helper, even for a delegate that is already subscribed. Adding
        /// the same handler twice therefore makes the native side call two sinks, and the handler
        /// runs twice per report. Example: the first add on a fresh provider runs Init, Advise
        /// returns a cookie such as 1, and the helper holding that cookie becomes entry 0.
        /// </summary>
        public void add_OnProgressInfo(ICAVConverterEvents_OnProgressInfoEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ICAVConverterEvents_SinkHelper sinkHelper = new ICAVConverterEvents_SinkHelper();
                int cookie = 0;
                // Advise runs before the delegate is assigned. A callback arriving in between
                // reaches a helper whose delegate is still null and is dropped by its null check.
                // If Advise throws, the helper is never added to the list.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnProgressInfoDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Unadvises and removes the first helper whose progress delegate equals handler; any later
        /// duplicates stay subscribed until further calls remove them. Delegate Equals compares
        /// target and method, so a new delegate built from the same method and instance still
        /// matches. Removing a handler that was never added, or removing while the list is null,
        /// changes nothing.
        /// </summary>
        public void remove_OnProgressInfo(ICAVConverterEvents_OnProgressInfoEventHandler handler) {
            lock (this) {
                int count;
                if ((this.m_aEventSinkHelpers != null)) {
                    // count is taken before removal, so it includes the helper about to be
                    // removed. The loop always breaks right after RemoveAt, so the shifted indexes
                    // never matter.
                    count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        ICAVConverterEvents_SinkHelper sinkHelper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((!(sinkHelper.m_OnProgressInfoDelegate == null)) 
                                    && sinkHelper.m_OnProgressInfoDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // count > 1 means other helpers, for any of the four events, remain
                            // and still need the connection point. Example: with two helpers,
                            // count is 2 and only this helper is unadvised. With one helper, count
                            // is 1, so the code below releases the connection point and nulls both
                            // fields.
                            if ((count > 1)) {
                                break;
                            }
                            // Releasing the runtime callable wrapper lets go of the native
                            // connection point. Nulling both fields restores the initial state, so
                            // the next add calls Init again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as add_OnProgressInfo, except the handler goes into the terminate slot of
        /// its new helper.
        /// </summary>
        public void add_OnTerminateInfo(ICAVConverterEvents_OnTerminateInfoEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ICAVConverterEvents_SinkHelper sinkHelper = new ICAVConverterEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnTerminateInfoDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matches only helpers whose terminate delegate equals handler; the count rule and the
        /// release of the last connection behave as in remove_OnProgressInfo.
        /// </summary>
        public void remove_OnTerminateInfo(ICAVConverterEvents_OnTerminateInfoEventHandler handler) {
            lock (this) {
                int count;
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        ICAVConverterEvents_SinkHelper sinkHelper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((!(sinkHelper.m_OnTerminateInfoDelegate == null)) 
                                    && sinkHelper.m_OnTerminateInfoDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the other adds, storing the handler in the custom-hook slot.
        /// </summary>
        public void add_OnCustomHookInfo(ICAVConverterEvents_OnCustomHookInfoEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ICAVConverterEvents_SinkHelper sinkHelper = new ICAVConverterEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnCustomHookInfoDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removes the first helper holding this custom-hook handler, using the same
        /// count-before-removal rule to decide whether the connection point is released.
        /// </summary>
        public void remove_OnCustomHookInfo(ICAVConverterEvents_OnCustomHookInfoEventHandler handler) {
            lock (this) {
                int count;
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        ICAVConverterEvents_SinkHelper sinkHelper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((!(sinkHelper.m_OnCustomHookInfoDelegate == null)) 
                                    && sinkHelper.m_OnCustomHookInfoDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the other adds, storing the handler in the preview slot.
        /// </summary>
        public void add_OnPreviewPicture(ICAVConverterEvents_OnPreviewPictureEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                ICAVConverterEvents_SinkHelper sinkHelper = new ICAVConverterEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnPreviewPictureDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Same removal rule as the other removes, matching on the preview delegate.
        /// </summary>
        public void remove_OnPreviewPicture(ICAVConverterEvents_OnPreviewPictureEventHandler handler) {
            lock (this) {
                int count;
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        ICAVConverterEvents_SinkHelper sinkHelper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((!(sinkHelper.m_OnPreviewPictureDelegate == null)) 
                                    && sinkHelper.m_OnPreviewPictureDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast queries the source for IConnectionPointContainer at once. An object that lacks
        /// it fails here with an InvalidCastException rather than at the first subscription. No
        /// connection is made until the first add.
        /// </summary>
        public ICAVConverterEvents_EventProvider(object eventSource) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(eventSource));
        }

        /// <summary>
        /// Unadvises every helper still advised and releases the connection point, as the last
        /// remove does.
        /// </summary>
        public void Dispose() {
            lock (this) {
                if ((this.m_ConnectionPoint != null)) {
                    foreach (ICAVConverterEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            System.GC.SuppressFinalize(this);
        }
    }

    [System.Runtime.InteropServices.Guid("7EEE21A8-9221-4F83-B4AD-102F35ED7483")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("CAVEditLib.ICAVConverterEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImport()]
    public partial class CAVConverterClass : ICAVConverter, CAVConverter, ICAVConverterEvents_Event {
        /// <summary>
        /// This class is ComImport with FCanCreate, so constructing it creates the native object
        /// registered under its Guid, and it lists ICAVConverterEvents as its event source. No
        /// member has a managed body: each call goes to the native method with the given DispId.
        /// With PreserveSig, the native boolean comes back directly as the return value rather than
        /// through HRESULT-to-exception conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispId(201)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool AVLibLoaded();

        /// <summary>
        /// APath is marshaled as a BSTR. The result is whatever boolean the native side returns, so
        /// a failed load shows up only in the return value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(202)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool LoadAVLib([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string APath);

        /// <summary>
        /// Without PreserveSig, a failing HRESULT from the native side surfaces as an exception, as
        /// for every other void member here.
        /// </summary>
        [System.Runtime.InteropServices.DispId(203)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void UnloadAVLib();

        /// <summary>
        /// Both file names go out as BSTRs, and the int result is returned exactly as the native
        /// side produces it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(204)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern int AddTask(
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AIFileName, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AOFileName);

        /// <summary>
        /// Takes no arguments and returns nothing; any failure arrives as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispId(210)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearTasks();

        /// <summary>
        /// No managed code checks the two indexes, so range handling is entirely up to the native
        /// side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(211)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Exchange(
            [System.Runtime.InteropServices.In()] int ATaskIndex1, 
            [System.Runtime.InteropServices.In()] int ATaskIndex2);

        [System.Runtime.InteropServices.DispId(212)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveTask([System.Runtime.InteropServices.In()] int ATaskIndex);

        /// <summary>
        /// DefaultParameterValue records 1 as the default AThreadCount in metadata.
        /// </summary>
        [System.Runtime.InteropServices.DispId(213)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Start([System.Runtime.InteropServices.DefaultParameterValueAttribute(1)] [System.Runtime.InteropServices.In()] int AThreadCount);

        [System.Runtime.InteropServices.DispId(214)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Pause();

        [System.Runtime.InteropServices.DispId(215)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Resume();

        [System.Runtime.InteropServices.DispId(216)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Stop([System.Runtime.InteropServices.In()] bool AWaitFor);

        /// <summary>
        /// WaitTime is passed through unchanged as a plain int.
        /// </summary>
        [System.Runtime.InteropServices.DispId(220)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Wait([System.Runtime.InteropServices.In()] int WaitTime);

        [System.Runtime.InteropServices.DispId(228)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StartAndWait();

        /// <summary>
        /// Like SetOutputFile below, this returns the native boolean directly and sends the file
        /// name as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(230)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool AddInputFile(
            [System.Runtime.InteropServices.In()] int ATaskIndex, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AFileName);

        [System.Runtime.InteropServices.DispId(231)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool SetOutputFile(
            [System.Runtime.InteropServices.In()] int ATaskIndex, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AFileName);

        /// <summary>
        /// The converter's variant takes two strings. The probe class's SetLicenseKey instead takes
        /// a string, an int and a bool, so the two must be called with different argument shapes.
        /// </summary>
        [System.Runtime.InteropServices.DispId(206)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetLicenseKey(
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ASeed, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ALiscenseKey);

        /// <summary>
        /// get_TerminateInfo and set_TerminateInfo share DispId 229 because they are the accessors
        /// of one indexed property. The value crosses as a COM interface pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispId(229)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CTerminateInfo get_TerminateInfo([System.Runtime.InteropServices.In()] int ATaskIndex);

        [System.Runtime.InteropServices.DispId(229)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_TerminateInfo(
            [System.Runtime.InteropServices.In()] int ATaskIndex, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.In()] CTerminateInfo Value);

        /// <summary>
        /// Getter and setter of a second indexed property share DispId 237, and the value again
        /// crosses as an interface pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispId(237)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CCustomHookInfo get_CustomHookInfo([System.Runtime.InteropServices.In()] int ATaskIndex);

        [System.Runtime.InteropServices.DispId(237)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_CustomHookInfo(
            [System.Runtime.InteropServices.In()] int ATaskIndex, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] [System.Runtime.InteropServices.In()] CCustomHookInfo Value);

        [System.Runtime.InteropServices.DispId(217)]
        public virtual extern CAVPrope AVPrope {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        [System.Runtime.InteropServices.DispId(218)]
        public virtual extern CInputOptions InputOptions {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        [System.Runtime.InteropServices.DispId(219)]
        public virtual extern COutputOptions OutputOptions {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        [System.Runtime.InteropServices.DispId(221)]
        public virtual extern CThreadPriority ThreadPriority {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(222)]
        public virtual extern string LogPath {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        [System.Runtime.InteropServices.DispId(223)]
        public virtual extern CLogLevel LogLevel {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(224)]
        public virtual extern int TasksCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(225)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CProgressInfo get_ProgressInfo([System.Runtime.InteropServices.In()] int ATaskIndex);
    }

    /// <summary>
    /// Every member carries an explicit integer, running without gaps from -1 to 62. CPIX_FMT_NONE
    /// sits below the numbered formats. None of the members shown here take this enum, so the
    /// values matter only where they cross into native code.
    /// </summary>
    [System.Runtime.InteropServices.Guid("11006A39-C81E-4B24-9D3F-C212459F6644")]
    public enum CAVPixelFormat {

        CPIX_FMT_NONE = -1,

        CPIX_FMT_YUV420P = 0,

        CPIX_FMT_YUYV422 = 1,

        CPIX_FMT_RGB24 = 2,

        CPIX_FMT_BGR24 = 3,

        CPIX_FMT_YUV422P = 4,

        CPIX_FMT_YUV444P = 5,

        CPIX_FMT_YUV410P = 6,

        CPIX_FMT_YUV411P = 7,

        CPIX_FMT_GRAY8 = 8,

        CPIX_FMT_MONOWHITE = 9,

        CPIX_FMT_MONOBLACK = 10,

        CPIX_FMT_PAL8 = 11,

        CPIX_FMT_YUVJ420P = 12,

        CPIX_FMT_YUVJ422P = 13,

        CPIX_FMT_YUVJ444P = 14,

        CPIX_FMT_XVMC_MPEG2_MC = 15,

        CPIX_FMT_XVMC_MPEG2_IDCT = 16,

        CPIX_FMT_UYVY422 = 17,

        CPIX_FMT_UYYVYY411 = 18,

        CPIX_FMT_BGR8 = 19,

        CPIX_FMT_BGR4 = 20,

        CPIX_FMT_BGR4_BYTE = 21,

        CPIX_FMT_RGB8 = 22,

        CPIX_FMT_RGB4 = 23,

        CPIX_FMT_RGB4_BYTE = 24,

        CPIX_FMT_NV12 = 25,

        CPIX_FMT_NV21 = 26,

        CPIX_FMT_ARGB = 27,

        CPIX_FMT_RGBA = 28,

        CPIX_FMT_ABGR = 29,

        CPIX_FMT_BGRA = 30,

        CPIX_FMT_GRAY16BE = 31,

        CPIX_FMT_GRAY16LE = 32,

        CPIX_FMT_YUV440P = 33,

        CPIX_FMT_YUVJ440P = 34,

        CPIX_FMT_YUVA420P = 35,

        CPIX_FMT_VDPAU_H264 = 36,

        CPIX_FMT_VDPAU_MPEG1 = 37,

        CPIX_FMT_VDPAU_MPEG2 = 38,

        CPIX_FMT_VDPAU_WMV3 = 39,

        CPIX_FMT_VDPAU_VC1 = 40,

        CPIX_FMT_RGB48BE = 41,

        CPIX_FMT_RGB48LE = 42,

        CPIX_FMT_RGB565BE = 43,

        CPIX_FMT_RGB565LE = 44,

        CPIX_FMT_RGB555BE = 45,

        CPIX_FMT_RGB555LE = 46,

        CPIX_FMT_BGR565BE = 47,

        CPIX_FMT_BGR565LE = 48,

        CPIX_FMT_BGR555BE = 49,

        CPIX_FMT_BGR555LE = 50,

        CPIX_FMT_VAAPI_MOCO = 51,

        CPIX_FMT_VAAPI_IDCT = 52,

        CPIX_FMT_VAAPI_VLD = 53,

        CPIX_FMT_YUV420P16LE = 54,

        CPIX_FMT_YUV420P16BE = 55,

        CPIX_FMT_YUV422P16LE = 56,

        CPIX_FMT_YUV422P16BE = 57,

        CPIX_FMT_YUV444P16LE = 58,

        CPIX_FMT_YUV444P16BE = 59,

        CPIX_FMT_VDPAU_MPEG4 = 60,

        CPIX_FMT_DXVA2_VLD = 61,

        /// <summary>
        /// 62 is one past the last numbered format, 61, and equals the number of members from 0
        /// through 61.
        /// </summary>
        CPIX_FMT_NB = 62,
    }

    /// <summary>
    /// CAVPropeClass is ComImport with FCanCreate, so constructing it creates the native object
    /// registered under this Guid. Like the converter, it has no managed bodies; each member is
    /// dispatched by its DispId.
    /// </summary>
    [System.Runtime.InteropServices.Guid("1D3B5DAD-61E6-4C85-9294-91DADC43157C")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImport()]
    public class CAVPropeClass : ICAVPrope, CAVPrope {
        /// <summary>
        /// Both the file name and the format name go out as BSTRs. Success or failure is read only
        /// from the returned bool.
        /// </summary>
        [System.Runtime.InteropServices.DispId(201)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool LoadFile(
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AFileName, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AFormatName);

        /// <summary>
        /// Same name as the converter's AVLibLoaded but a different DispId (207 versus 201), so
        /// each class must keep its own numbers.
        /// </summary>
        [System.Runtime.InteropServices.DispId(207)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool AVLibLoaded();

        [System.Runtime.InteropServices.DispId(208)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool LoadAVLib([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string APath);

        /// <summary>
        /// A void call without PreserveSig, so any native failure becomes an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispId(209)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void UnloadAVLib();

        [System.Runtime.InteropServices.DispId(210)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CloseFile();

        /// <summary>
        /// Each of the three stream checks takes a stream index and, through PreserveSig, returns
        /// the native bool directly. No index checking happens in managed code.
        /// </summary>
        [System.Runtime.InteropServices.DispId(211)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool IsAudioStream([System.Runtime.InteropServices.In()] int AStreamIndex);

        [System.Runtime.InteropServices.DispId(212)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool IsVideoStream([System.Runtime.InteropServices.In()] int AStreamIndex);

        [System.Runtime.InteropServices.DispId(213)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool IsSubtitleStream([System.Runtime.InteropServices.In()] int AStreamIndex);

        [System.Runtime.InteropServices.DispId(214)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetLicenseKey(
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AKey, 
            [System.Runtime.InteropServices.In()] int ASeed, 
            [System.Runtime.InteropServices.In()] bool AHex);

        /// <summary>
        /// Getter and setter of the indexed VideoStreamInfos property, sharing DispId 222. Values
        /// cross as interface pointers.
        /// </summary>
        [System.Runtime.InteropServices.DispId(222)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CVideoStreamInfo get_VideoStreamInfos([System.Runtime.InteropServices.In()] int Index);

        [System.Runtime.InteropServices.DispId(222)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_VideoStreamInfos(
            [System.Runtime.InteropServices.In()] int Index, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CVideoStreamInfo Value);

        /// <summary>
        /// Indexed SubtitleStreamInfos property, with DispId 223 shared by both accessors.
        /// </summary>
        [System.Runtime.InteropServices.DispId(223)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CSubtitleStreamInfo get_SubtitleStreamInfos([System.Runtime.InteropServices.In()] int Index);

        [System.Runtime.InteropServices.DispId(223)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_SubtitleStreamInfos(
            [System.Runtime.InteropServices.In()] int Index, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CSubtitleStreamInfo Value);

        /// <summary>
        /// APTS crosses as a 64-bit integer and ASeekFlags by value. The native result comes back
        /// as a plain bool.
        /// </summary>
        [System.Runtime.InteropServices.DispId(232)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool Seek(
            [System.Runtime.InteropServices.In()] long APTS, 
            [System.Runtime.InteropServices.In()] CSeekFlag ASeekFlags);

        /// <summary>
        /// Each of the four decode calls records -1 as the default AStreamIndex in metadata and
        /// returns the native boolean unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(233)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool Decode([System.Runtime.InteropServices.DefaultParameterValueAttribute(- 1)] [System.Runtime.InteropServices.In()] int AStreamIndex);

        [System.Runtime.InteropServices.DispId(234)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool DecodeNextKeyFrame([System.Runtime.InteropServices.DefaultParameterValueAttribute(- 1)] [System.Runtime.InteropServices.In()] int AStreamIndex);

        [System.Runtime.InteropServices.DispId(235)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool DecodePreviousFrame([System.Runtime.InteropServices.DefaultParameterValueAttribute(- 1)] [System.Runtime.InteropServices.In()] int AStreamIndex);

        [System.Runtime.InteropServices.DispId(236)]
        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions.InternalCall | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig))]
        public virtual extern bool DecodePreviousKeyFrame([System.Runtime.InteropServices.DefaultParameterValueAttribute(- 1)] [System.Runtime.InteropServices.In()] int AStreamIndex);

        /// <summary>
        /// A void call without PreserveSig, so a native failure arrives as an exception rather than
        /// a return value. The file name is marshaled as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(240)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveCurrentFrame([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string AFileName);

        [System.Runtime.InteropServices.DispId(202)]
        public virtual extern string FileName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(203)]
        public virtual extern string ForceFormat {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(215)]
        public virtual extern CFileStreamInfo FileStreamInfo {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        [System.Runtime.InteropServices.DispId(216)]
        public virtual extern int FirstVideoStreamIndex {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(217)]
        public virtual extern int FirstAudioStreamIndex {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(218)]
        public virtual extern int VideoStreamCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(219)]
        public virtual extern int AudioStreamCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(220)]
        public virtual extern int SubtitleStreamCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(221)]
        public virtual extern CVideoStreamInfo FirstVideoStreamInfo {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        [System.Runtime.InteropServices.DispId(224)]
        public virtual extern CAudioStreamInfo FirstAudioStreamInfo {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        [System.Runtime.InteropServices.DispId(225)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CAudioStreamInfo get_AudioStreamInfos([System.Runtime.InteropServices.In()] int Index);
    }

    /// <summary>
    /// Another creatable ComImport class. Its Init is dispatched by DispId 206 and reports
    /// failures as exceptions.
    /// </summary>
    [System.Runtime.InteropServices.Guid("E8B94999-20E9-4393-886C-341371C73E16")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImport()]
    public class CInputOptionsClass : ICInputOptions, CInputOptions {
        [System.Runtime.InteropServices.DispId(206)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Init();

        [System.Runtime.InteropServices.DispId(201)]
        public virtual extern string FileName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        [System.Runtime.InteropServices.DispId(202)]
        public virtual extern string FileFormat {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        [System.Runtime.InteropServices.DispId(203)]
        public virtual extern long TimeStart {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }

    /// <summary>
    /// Eight levels with values rising from cllQuiet at 0 to cllDebug at 7. Nothing here compares
    /// them, so any threshold meaning belongs to the native side.
    /// </summary>
    [System.Runtime.InteropServices.Guid("39CE7A65-A538-4D6F-A5EE-F25AF7C5ADEC")]
    public enum CLogLevel {

        cllQuiet = 0,

        cllPanic = 1,

        cllFatal = 2,

        cllError = 3,

        cllWarning = 4,

        cllInfo = 5,

        cllVerbose = 6,

        cllDebug = 7,
    }

    /// <summary>
    /// Three explicit values starting at cntAuto = 0, with cntPAL and cntNTSC following in order.
    /// </summary>
    [System.Runtime.InteropServices.Guid("0411C20F-8CA4-4487-B2EF-D0E192A45B0F")]
    public enum COptionNormType {

        cntAuto = 0,

        cntPAL = 1,

        cntNTSC = 2,
    }
}
