/*
 * Declares add and remove methods for four converter events: progress, termination, custom hook
 * and preview picture. Each event has its own handler delegate type. Every method is extern and
 * marked InternalCall, so it has no C# body and the runtime supplies its implementation. A handler
 * passed to an add method is detached through the matching remove method.
 */
namespace CAVEditLib {

    /// <summary>
    /// The event part of the converter class. The runtime hands these calls to
    /// ICAVConverterEvents_EventProvider, as ICAVConverterEvents_Event names it.
    /// </summary>
    public partial class CAVConverterClass {
        /// <summary>
        /// Each accessor is virtual, so a derived class can override it; the add and remove of one
        /// event take the same handler type and work as a pair.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnProgressInfo(ICAVConverterEvents_OnProgressInfoEventHandler handler);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnProgressInfo(ICAVConverterEvents_OnProgressInfoEventHandler handler);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnTerminateInfo(ICAVConverterEvents_OnTerminateInfoEventHandler handler);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnTerminateInfo(ICAVConverterEvents_OnTerminateInfoEventHandler handler);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnCustomHookInfo(ICAVConverterEvents_OnCustomHookInfoEventHandler handler);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnCustomHookInfo(ICAVConverterEvents_OnCustomHookInfoEventHandler handler);

        /// <summary>
        /// Because each event has a distinct handler type, a handler built for one event cannot be
        /// passed to another event's add or remove method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void add_OnPreviewPicture(ICAVConverterEvents_OnPreviewPictureEventHandler handler);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void remove_OnPreviewPicture(ICAVConverterEvents_OnPreviewPictureEventHandler handler);
    }
}
