/*
 * Declares the managed view of a COM media library for probing and converting files. A converter
 * holds a queue of tasks, each pairing input files with an output file, and runs them on worker
 * threads. A probe object opens one file, reports its streams and metadata, seeks, and decodes or
 * saves frames. Separate option objects hold input and output settings, and an event sink reports
 * progress, termination, custom hooks and previews. Objects are created through the interfaces
 * tagged with CoClass, members are called through the dual interfaces, and events are attached
 * through the delegate-based event interface. Nothing here has a managed body: every call crosses
 * into the registered native component, so all behaviour comes from that component.
 */
namespace CAVEditLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Event sink that the COM source calls back into. It is IDispatch-only, so the source invokes
    /// each member by its DispId, not by its position. The ids 0xc9 to 0xcc must therefore stay
    /// exactly as they are, while member order and names can change without breaking delivery.
    /// Managed code normally attaches through ICAVConverterEvents_Event rather than implementing
    /// this interface itself.
    /// </summary>
    [ComImport()]
    [TypeLibType(0x1000)]
    [Guid("89130742-B355-4FC7-9654-92C60E6F988F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICAVConverterEvents
    {
        
        /// <summary>
        /// The argument exposes only TaskIndex and CurrentDuration. With Start running more than
        /// one thread, callbacks for different tasks can interleave, so a handler must use
        /// TaskIndex to tell which queued task has advanced before updating any per-task state.
        /// </summary>
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnProgressInfo([In, MarshalAs(UnmanagedType.Interface)] CProgressInfo AProgressInfo);
        
        /// <summary>
        /// Fired when a task ends. Errored separates failure from normal completion, and
        /// ErrorMessage holds the text. The same kind of object can also be fetched later by task
        /// index through ICAVConverter.get_TerminateInfo, so a handler that misses the event can
        /// still read the outcome.
        /// </summary>
        [DispId(0xca)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnTerminateInfo([In, MarshalAs(UnmanagedType.Interface)] CTerminateInfo ATerminateInfo);
        
        /// <summary>
        /// CCustomHookInfo declares no members, so a handler can only hold the reference, compare
        /// it, or hand it back, for example to set_CustomHookInfo on the converter. It cannot read
        /// any data from it through this binding.
        /// </summary>
        [DispId(0xcb)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnCustomHookInfo([In, MarshalAs(UnmanagedType.Interface)] CCustomHookInfo ACustomHookInfo);
        
        /// <summary>
        /// Carries no argument, so a handler gets neither a task index nor picture data from the
        /// event itself and must query the converter for whatever it needs.
        /// </summary>
        [DispId(0xcc)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnPreviewPicture();
    }
    
    /// <summary>
    /// The four handler delegates mirror the sink methods one to one, including the interface
    /// marshaling of their arguments. ComVisible(false) keeps them out of anything exported to COM,
    /// because they exist only for managed subscribers.
    /// </summary>
    [ComVisible(false)]
    public delegate void ICAVConverterEvents_OnCustomHookInfoEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCustomHookInfo ACustomHookInfo);
    
    [ComVisible(false)]
    public delegate void ICAVConverterEvents_OnPreviewPictureEventHandler();
    
    [ComVisible(false)]
    public delegate void ICAVConverterEvents_OnProgressInfoEventHandler([In, MarshalAs(UnmanagedType.Interface)] CProgressInfo AProgressInfo);
    
    [ComVisible(false)]
    public delegate void ICAVConverterEvents_OnTerminateInfoEventHandler([In, MarshalAs(UnmanagedType.Interface)] CTerminateInfo ATerminateInfo);
    
    /// <summary>
    /// Sample formats are numbered from 0 upward, with -1 reserved for no format. A
    /// default-initialised variable of this type holds 0, which is CSAMPLE_FMT_U8, not
    /// CSAMPLE_FMT_NONE. Code that needs an explicit unset value must assign CSAMPLE_FMT_NONE
    /// itself.
    /// </summary>
    [Guid("6F752498-6928-4838-B608-32E0523A2717")]
    public enum CSampleFormat
    {
        
        /// <summary>
        /// The only negative member. Range checks such as value &gt;= 0 &amp;&amp; value &lt;
        /// CSAMPLE_FMT_NB exclude it along with any out-of-range number.
        /// </summary>
        CSAMPLE_FMT_NONE = -1,
        
        CSAMPLE_FMT_U8 = 0,
        
        CSAMPLE_FMT_S16 = 1,
        
        CSAMPLE_FMT_S32 = 2,
        
        CSAMPLE_FMT_FLT = 3,
        
        CSAMPLE_FMT_DBL = 4,
        
        /// <summary>
        /// One past the last real format: U8 through DBL are 0 to 4, so NB equals 5, the count of
        /// real formats. It can bound a loop or array over the formats, but it is not itself a
        /// format.
        /// </summary>
        CSAMPLE_FMT_NB = 5,
    }
    
    /// <summary>
    /// Picture type codes numbered 0 to 7. Because cptUnknown is 0, default(CPictureType) and any
    /// uninitialised field of this type read as cptUnknown.
    /// </summary>
    [Guid("CFEED040-B655-4ED0-933C-486278AB80D0")]
    public enum CPictureType
    {
        
        cptUnknown = 0,
        
        cptI = 1,
        
        cptP = 2,
        
        cptB = 3,
        
        cptS = 4,
        
        cptSI = 5,
        
        cptSP = 6,
        
        cptBI = 7,
    }
    
    /// <summary>
    /// Priority steps run from 0 to 6 in the order listed, so ordering comparisons between members
    /// follow that sequence. The value is passed to and read from ICAVConverter.ThreadPriority.
    /// </summary>
    [Guid("31B762F3-D0EF-4F7D-9FF9-602229232B65")]
    public enum CThreadPriority
    {
        
        ctpIdle = 0,
        
        ctpLowest = 1,
        
        ctpLower = 2,
        
        ctpNormal = 3,
        
        ctpHigher = 4,
        
        ctpHighest = 5,
        
        ctpTimeCritical = 6,
    }
    
    /// <summary>
    /// Runtime-callable wrapper class for the output options object. ClassInterface None means it
    /// exposes no generated class interface of its own; every member is extern and is routed to the
    /// native object through the interfaces it implements. Writing new COutputOptions() lands here
    /// through the CoClass attribute on COutputOptions. Each DispId matches the one on the same
    /// member of ICOutputOptions, and the two must be kept equal when either is edited.
    /// </summary>
    [ComImport()]
    [TypeLibType(2)]
    [Guid("E9D247A1-A8BE-4EA5-B9C7-32D1BF76FE79")]
    [ClassInterface(ClassInterfaceType.None)]
    public class COutputOptionsClass : ICOutputOptions, COutputOptions
    {
        
        /// <summary>
        /// Without PreserveSig, a failing HRESULT from the native Init surfaces as a COMException
        /// rather than as a return value. Its DispId 0x103 sits outside the 201 to 229 block that
        /// the properties use.
        /// </summary>
        [DispId(0x103)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Init();
        
        /// <summary>
        /// String properties travel as BSTRs in both directions. A null managed string becomes a
        /// null BSTR, and the native side decides how to treat it.
        /// </summary>
        [DispId(201)]
        public virtual extern string FileName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(202)]
        public virtual extern string FileExt
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(203)]
        public virtual extern string FileFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(204)]
        public virtual extern string ExtOptions
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(205)]
        public virtual extern string VideoCodec
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(206)]
        public virtual extern string VideoPreset
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        /// <summary>
        /// Bitrate, padding, channel, sample-rate and volume properties are plain 32-bit ints with
        /// no range enforced on the managed side. Any checking of negative or oversized values
        /// happens, if at all, in the native object.
        /// </summary>
        [DispId(207)]
        public virtual extern int VideoBitrate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(208)]
        public virtual extern string FrameRate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(209)]
        public virtual extern string FrameSize
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(210)]
        public virtual extern string FrameAspectRatio
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(211)]
        public virtual extern int PadTop
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(212)]
        public virtual extern int PadLeft
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(213)]
        public virtual extern int PadBottom
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(214)]
        public virtual extern int PadRight
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        /// <summary>
        /// Takes a COptionTargetType. Leaving it at cttIgnore, value 0, is what a
        /// default-initialised enum field would hold.
        /// </summary>
        [DispId(215)]
        public virtual extern COptionTargetType TargetType
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(216)]
        public virtual extern string AudioCodec
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(217)]
        public virtual extern int AudioBitrate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(218)]
        public virtual extern int AudioChannels
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(219)]
        public virtual extern int AudioSampleRate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(220)]
        public virtual extern int AudioVolume
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(221)]
        public virtual extern string AudioLanguage
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(222)]
        public virtual extern string SubtitleLanguage
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        /// <summary>
        /// TimeStart and TimeLength are 64-bit values passed unchanged to the native side. No unit
        /// conversion happens in this binding, so callers must supply whatever scale the component
        /// expects.
        /// </summary>
        [DispId(223)]
        public virtual extern long TimeStart
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(224)]
        public virtual extern long TimeLength
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        /// <summary>
        /// The Disable flags are independent booleans. Setting all three is not rejected here;
        /// whether the native side accepts an output with no streams is up to the component.
        /// </summary>
        [DispId(225)]
        public virtual extern bool CopyTimestamp
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(226)]
        public virtual extern bool DisableAudio
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(227)]
        public virtual extern bool DisableVideo
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(228)]
        public virtual extern bool DisableSubtitle
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        /// <summary>
        /// Read-only: the metadata object cannot be replaced, only edited in place through the
        /// setters that CMetadataInfo itself exposes.
        /// </summary>
        [DispId(229)]
        public virtual extern CMetadataInfo Info
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }
    }
    
    /// <summary>
    /// Dual interface for the output options. Because no InterfaceType attribute is given, the
    /// runtime binds calls through the vtable, so the declaration order of members here must match
    /// the native slot order. Reordering or inserting members would call the wrong native function
    /// even though the DispIds still line up.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("D7E176A2-9197-46BB-BBE5-AFE126500417")]
    public interface ICOutputOptions
    {
        
        /// <summary>
        /// Same DispId 0x103 as on the class. The two are bound to the same native member and must
        /// stay matched.
        /// </summary>
        [DispId(0x103)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init();
        
        [DispId(201)]
        string FileName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(202)]
        string FileExt
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(203)]
        string FileFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(204)]
        string ExtOptions
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(205)]
        string VideoCodec
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(206)]
        string VideoPreset
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(207)]
        int VideoBitrate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(208)]
        string FrameRate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(209)]
        string FrameSize
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(210)]
        string FrameAspectRatio
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(211)]
        int PadTop
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(212)]
        int PadLeft
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(213)]
        int PadBottom
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(214)]
        int PadRight
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        /// <summary>
        /// Enum parameters marshal as their underlying 32-bit integer. A cast number outside 0 to 3
        /// would still be passed through unchecked.
        /// </summary>
        [DispId(215)]
        COptionTargetType TargetType
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(216)]
        string AudioCodec
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(217)]
        int AudioBitrate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(218)]
        int AudioChannels
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(219)]
        int AudioSampleRate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(220)]
        int AudioVolume
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(221)]
        string AudioLanguage
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(222)]
        string SubtitleLanguage
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(223)]
        long TimeStart
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(224)]
        long TimeLength
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(225)]
        bool CopyTimestamp
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(226)]
        bool DisableAudio
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(227)]
        bool DisableVideo
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(228)]
        bool DisableSubtitle
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        /// <summary>
        /// Returns an interface reference rather than a copy of the metadata. Writing through it
        /// edits the metadata held by this options object.
        /// </summary>
        [DispId(229)]
        CMetadataInfo Info
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }
    }
    
    /// <summary>
    /// Seek flag values 0 to 4. The enum is not marked [Flags], yet csfBackward | csfByte evaluates
    /// to 1 | 2 = 3, the same number as csfAny. A combined value therefore cannot be told apart
    /// from csfAny by the receiver.
    /// </summary>
    [Guid("E34C6E73-2ED3-4B93-9586-47BE6BC71520")]
    public enum CSeekFlag
    {
        
        csfNone = 0,
        
        csfBackward = 1,
        
        csfByte = 2,
        
        csfAny = 3,
        
        csfFrame = 4,
    }
    
    /// <summary>
    /// Output target presets numbered 0 to 3. cttIgnore is 0, so it is also the default value of an
    /// unset field.
    /// </summary>
    [Guid("09DF6890-B6A4-4015-8E1B-ACE20D78DE7F")]
    public enum COptionTargetType
    {
        
        cttIgnore = 0,
        
        cttVCD = 1,
        
        cttSVCD = 2,
        
        cttDVD = 3,
    }
    
    /// <summary>
    /// Dual interface for the file probe. Member order defines the vtable slots and must not
    /// change. DispIds are not ascending in declaration order (240 for SaveCurrentFrame comes
    /// before 202 for FileName), so order cannot be rebuilt by sorting on DispId. The
    /// bool-returning methods use PreserveSig, so their result comes straight from native code and
    /// a failure shows up as false rather than as an exception.
    /// </summary>
    [ComImport()]
    [Guid("1984D882-8BAD-40CF-ABB4-E6E85A51EEC4")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ICAVPrope
    {
        
        /// <summary>
        /// Takes a file name and a format name as BSTRs and reports success as a bool. Because of
        /// PreserveSig, a false result is the only signal of failure; no COMException is raised for
        /// it.
        /// </summary>
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool LoadFile([In, MarshalAs(UnmanagedType.BStr)] string AFileName, [In, MarshalAs(UnmanagedType.BStr)] string AFormatName);
        
        /// <summary>
        /// Lets a caller test whether the native codec library is present before calling LoadFile
        /// or the decode methods, instead of finding out through a failed call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xcf)]
        bool AVLibLoaded();
        
        /// <summary>
        /// Returns false instead of throwing when the path cannot be loaded, so the bool must be
        /// checked.
        /// </summary>
        [DispId(0xd0)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool LoadAVLib([In, MarshalAs(UnmanagedType.BStr)] string APath);
        
        /// <summary>
        /// Not PreserveSig, so a failing HRESULT here raises a COMException.
        /// </summary>
        [DispId(0xd1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnloadAVLib();
        
        [DispId(210)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CloseFile();
        
        /// <summary>
        /// The three Is*Stream checks take an int stream index. Any bounds check happens in native
        /// code, so indexes outside the counts reported below should not be relied on to return
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xd3)]
        bool IsAudioStream([In] int AStreamIndex);
        
        [DispId(0xd4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsVideoStream([In] int AStreamIndex);
        
        [DispId(0xd5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsSubtitleStream([In] int AStreamIndex);
        
        /// <summary>
        /// The argument order here is key, integer seed, hex flag. ICAVConverter.SetLicenseKey
        /// takes a string seed first and then the key, so code moving between the two must reorder
        /// its arguments.
        /// </summary>
        [DispId(0xd6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetLicenseKey([In, MarshalAs(UnmanagedType.BStr)] string AKey, [In] int ASeed, [In] bool AHex);
        
        /// <summary>
        /// An indexed property in the type library, exposed as a get_ and set_ pair sharing DispId
        /// 0xde because C# cannot declare named indexed properties on an interface. The index is a
        /// plain int and is not checked here.
        /// </summary>
        [DispId(0xde)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CVideoStreamInfo get_VideoStreamInfos([In] int Index);
        
        [DispId(0xde)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_VideoStreamInfos([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] CVideoStreamInfo Value);
        
        /// <summary>
        /// Same pattern as the video pair, sharing DispId 0xdf. Audio stream infos further down
        /// have only a getter.
        /// </summary>
        [DispId(0xdf)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CSubtitleStreamInfo get_SubtitleStreamInfos([In] int Index);
        
        [DispId(0xdf)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SubtitleStreamInfos([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] CSubtitleStreamInfo Value);
        
        /// <summary>
        /// Seeks to a 64-bit position using one CSeekFlag value. The result is a bool through
        /// PreserveSig, so a failed seek returns false and leaves no exception to catch.
        /// </summary>
        [DispId(0xe8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Seek([In] long APTS, [In] CSeekFlag ASeekFlags);
        
        /// <summary>
        /// The four decode methods each carry a default stream index of -1 in their metadata, share
        /// the bool-through-PreserveSig convention, and return false rather than throwing when
        /// nothing is decoded.
        /// </summary>
        [DispId(0xe9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Decode([In, DefaultParameterValue(-1)] int AStreamIndex);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xea)]
        bool DecodeNextKeyFrame([In, DefaultParameterValue(-1)] int AStreamIndex);
        
        [DispId(0xeb)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool DecodePreviousFrame([In, DefaultParameterValue(-1)] int AStreamIndex);
        
        [DispId(0xec)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool DecodePreviousKeyFrame([In, DefaultParameterValue(-1)] int AStreamIndex);
        
        /// <summary>
        /// Writes the most recently decoded frame to the given file name. Without PreserveSig, a
        /// native failure surfaces as a COMException, so callers should wrap it rather than test a
        /// return value.
        /// </summary>
        [DispId(240)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCurrentFrame([In, MarshalAs(UnmanagedType.BStr)] string AFileName);
        
        /// <summary>
        /// FileName and ForceFormat have getters only, so they can be read back after a file is
        /// opened but cannot be assigned through this interface.
        /// </summary>
        [DispId(202)]
        string FileName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        
        [DispId(203)]
        string ForceFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        
        /// <summary>
        /// Returns whole-file information: duration plus the read-only title, author and related
        /// fields.
        /// </summary>
        [DispId(215)]
        CFileStreamInfo FileStreamInfo
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }
        
        /// <summary>
        /// The First*StreamIndex values are plain ints that can feed the index parameters of the
        /// Is*Stream, decode and stream-info methods.
        /// </summary>
        [DispId(216)]
        int FirstVideoStreamIndex
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(217)]
        int FirstAudioStreamIndex
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        /// <summary>
        /// The per-kind stream counts are separate from the index values above. A count of 0 means
        /// there are no streams of that kind to ask about.
        /// </summary>
        [DispId(218)]
        int VideoStreamCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(219)]
        int AudioStreamCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(220)]
        int SubtitleStreamCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        /// <summary>
        /// Shortcuts that return the first video and first audio stream info objects without the
        /// caller having to look up an index first.
        /// </summary>
        [DispId(221)]
        CVideoStreamInfo FirstVideoStreamInfo
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }
        
        [DispId(224)]
        CAudioStreamInfo FirstAudioStreamInfo
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }
        
        /// <summary>
        /// Audio stream infos expose only a getter, unlike the video and subtitle pairs, which also
        /// have setters.
        /// </summary>
        [DispId(225)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CAudioStreamInfo get_AudioStreamInfos([In] int Index);
    }
    
    /// <summary>
    /// Dual interface for the converter. Member order is the vtable order and must be preserved.
    /// Tasks are addressed by an int index throughout, TasksCount reports how many are queued, and
    /// the per-task get_ methods take the same index. The options and probe objects are reached
    /// through read-only properties, so callers change their settings rather than swap the objects
    /// themselves.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("59C19DEF-02ED-44CD-BFD8-2FD09DBDC9F9")]
    public interface ICAVConverter
    {
        
        /// <summary>
        /// PreserveSig, so this returns the native bool directly, letting a caller check readiness
        /// without catching exceptions.
        /// </summary>
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AVLibLoaded();
        
        [DispId(0xca)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool LoadAVLib([In, MarshalAs(UnmanagedType.BStr)] string APath);
        
        [DispId(0xcb)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnloadAVLib();
        
        /// <summary>
        /// Queues a task from an input file name and an output file name and returns an int
        /// straight from native code through PreserveSig. No HRESULT is translated into an
        /// exception, so the caller must inspect the returned number.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xcc)]
        int AddTask([In, MarshalAs(UnmanagedType.BStr)] string AIFileName, [In, MarshalAs(UnmanagedType.BStr)] string AOFileName);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(210)]
        void ClearTasks();
        
        /// <summary>
        /// Swaps two tasks by index. Not PreserveSig, so a native failure, for example on a bad
        /// index if the component reports one, surfaces as a COMException.
        /// </summary>
        [DispId(0xd3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Exchange([In] int ATaskIndex1, [In] int ATaskIndex2);
        
        /// <summary>
        /// Removing a task can change the positions of tasks after it if the native queue is kept
        /// in order, so indexes saved before this call should be re-read from the queue afterwards.
        /// </summary>
        [DispId(0xd4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveTask([In] int ATaskIndex);
        
        /// <summary>
        /// AThreadCount carries a default value of 1 in the metadata. Values above 1 allow several
        /// tasks to report progress concurrently, which is why the event arguments carry a task
        /// index.
        /// </summary>
        [DispId(0xd5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Start([In, DefaultParameterValue(1)] int AThreadCount);
        
        [DispId(0xd6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Pause();
        
        [DispId(0xd7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Resume();
        
        /// <summary>
        /// The bool chooses whether the call waits; with false the caller cannot assume tasks have
        /// finished when Stop returns.
        /// </summary>
        [DispId(0xd8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Stop([In] bool AWaitFor);
        
        /// <summary>
        /// Takes an int wait time whose unit is set by the native component. Like the other void
        /// members here, failures come back as exceptions.
        /// </summary>
        [DispId(220)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Wait([In] int WaitTime);
        
        /// <summary>
        /// Takes no thread count, so it cannot choose the degree of parallelism the way Start can.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xe4)]
        void StartAndWait();
        
        /// <summary>
        /// Both this and SetOutputFile return bools through PreserveSig and take a task index
        /// first. A false result is the only failure signal.
        /// </summary>
        [DispId(230)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AddInputFile([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AFileName);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xe7)]
        bool SetOutputFile([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AFileName);
        
        /// <summary>
        /// Seed comes first, then the key, and both are strings, so swapped arguments still
        /// compile. The probe interface orders its key and seed the other way round.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xce)]
        void SetLicenseKey([In, MarshalAs(UnmanagedType.BStr)] string ASeed, [In, MarshalAs(UnmanagedType.BStr)] string ALiscenseKey);
        
        /// <summary>
        /// A get_ and set_ pair sharing DispId 0xe5, modelling a property indexed by task. The
        /// getter lets code read a task's outcome without having caught the OnTerminateInfo event.
        /// </summary>
        [DispId(0xe5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CTerminateInfo get_TerminateInfo([In] int ATaskIndex);
        
        [DispId(0xe5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_TerminateInfo([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.Interface)] CTerminateInfo Value);
        
        /// <summary>
        /// Custom hook info is stored per task under DispId 0xed. Since CCustomHookInfo has no
        /// members, what flows through here is only an opaque reference.
        /// </summary>
        [DispId(0xed)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CCustomHookInfo get_CustomHookInfo([In] int ATaskIndex);
        
        [DispId(0xed)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_CustomHookInfo([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.Interface)] CCustomHookInfo Value);
        
        /// <summary>
        /// The converter's own probe object, with the full ICAVPrope surface.
        /// </summary>
        [DispId(217)]
        CAVPrope AVPrope
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }
        
        [DispId(218)]
        CInputOptions InputOptions
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }
        
        [DispId(219)]
        COutputOptions OutputOptions
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;
        }
        
        /// <summary>
        /// Read and write, taking a CThreadPriority value from 0 to 6. Enum values marshal as plain
        /// ints, so a cast number outside that range is not rejected here.
        /// </summary>
        [DispId(221)]
        CThreadPriority ThreadPriority
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(222)]
        string LogPath
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        /// <summary>
        /// Logging destination and level are configured on the converter itself rather than per
        /// task.
        /// </summary>
        [DispId(223)]
        CLogLevel LogLevel
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        /// <summary>
        /// Read-only. It is the upper bound, exclusive, for the task index passed to the per-task
        /// methods.
        /// </summary>
        [DispId(224)]
        int TasksCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        /// <summary>
        /// Progress is readable by polling with this getter, in addition to the OnProgressInfo
        /// event.
        /// </summary>
        [DispId(225)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CProgressInfo get_ProgressInfo([In] int ATaskIndex);
    }
    
    /// <summary>
    /// Dual interface for input options, so member order is the vtable order. It has no Info
    /// property and no CoClass of its own type; instances come through CInputOptions or
    /// ICAVConverter.InputOptions.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("D8A0EE79-4838-4638-8731-34D8606EA647")]
    [ComImport()]
    public interface ICInputOptions
    {
        
        /// <summary>
        /// Its DispId is 0xce, not the 0x103 used by the output options Init. Late-bound callers
        /// must use the id of the specific interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xce)]
        void Init();
        
        [DispId(201)]
        string FileName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(202)]
        string FileFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(203)]
        long TimeStart
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
    }
    
    /// <summary>
    /// Shares ICAVConverter's GUID, and CoClass lets new CAVConverter() create the
    /// CAVConverterClass coclass and return it typed as this interface. The other three CoClass
    /// interfaces below follow the same pattern.
    /// </summary>
    [ComImport()]
    [Guid("59C19DEF-02ED-44CD-BFD8-2FD09DBDC9F9")]
    [CoClass(typeof(CAVConverterClass))]
    public interface CAVConverter : ICAVConverter
    {
    }
    
    [ComImport()]
    [Guid("1984D882-8BAD-40CF-ABB4-E6E85A51EEC4")]
    [CoClass(typeof(CAVPropeClass))]
    public interface CAVPrope : ICAVPrope
    {
    }
    
    [ComImport()]
    [Guid("D8A0EE79-4838-4638-8731-34D8606EA647")]
    [CoClass(typeof(CInputOptionsClass))]
    public interface CInputOptions : ICInputOptions
    {
    }
    
    [ComImport()]
    [Guid("D7E176A2-9197-46BB-BBE5-AFE126500417")]
    [CoClass(typeof(COutputOptionsClass))]
    public interface COutputOptions : ICOutputOptions
    {
    }
    
    /// <summary>
    /// Managed event surface for the sink interface. ComEventInterface ties it to
    /// ICAVConverterEvents and to an event provider type that manages the native connection. C#
    /// cannot use += on these because they are declared as methods, so callers invoke add_ and
    /// remove_ directly on the converter cast to this interface. remove_ detaches only the same
    /// delegate instance that was passed to add_, so handlers should be kept in a field.
    /// </summary>
    [ComEventInterface(typeof(ICAVConverterEvents), typeof(ICAVConverterEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface ICAVConverterEvents_Event
    {
        
        void add_OnProgressInfo(ICAVConverterEvents_OnProgressInfoEventHandler handler);
        
        void remove_OnProgressInfo(ICAVConverterEvents_OnProgressInfoEventHandler handler);
        
        void add_OnTerminateInfo(ICAVConverterEvents_OnTerminateInfoEventHandler handler);
        
        void remove_OnTerminateInfo(ICAVConverterEvents_OnTerminateInfoEventHandler handler);
        
        void add_OnCustomHookInfo(ICAVConverterEvents_OnCustomHookInfoEventHandler handler);
        
        void remove_OnCustomHookInfo(ICAVConverterEvents_OnCustomHookInfoEventHandler handler);
        
        void add_OnPreviewPicture(ICAVConverterEvents_OnPreviewPictureEventHandler handler);
        
        void remove_OnPreviewPicture(ICAVConverterEvents_OnPreviewPictureEventHandler handler);
    }
    
    /// <summary>
    /// Dual interface with read-only progress data: which task, and how far it has gone as a 64-bit
    /// duration.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("664E6E2A-D6D7-40F4-9854-4A6C81BBBD40")]
    public interface ICProgressInfo
    {
        
        [DispId(201)]
        int TaskIndex
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(202)]
        long CurrentDuration
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
    }
    
    /// <summary>
    /// Shares ICProgressInfo's GUID but has no CoClass, so it cannot be created with new; instances
    /// only arrive from events or from get_ProgressInfo. CTerminateInfo below works the same way.
    /// </summary>
    [ComImport()]
    [Guid("664E6E2A-D6D7-40F4-9854-4A6C81BBBD40")]
    public interface CProgressInfo : ICProgressInfo
    {
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("D55D45CA-06A0-4434-A95C-C95A83AB0DDF")]
    public interface ICTerminateInfo
    {
        
        [DispId(201)]
        int TaskIndex
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(202)]
        bool Errored
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        /// <summary>
        /// Returned as a BSTR. On a normal finish, Errored is false, and the text may be empty or
        /// null depending on the native side.
        /// </summary>
        [DispId(203)]
        string ErrorMessage
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
    }
    
    [ComImport()]
    [Guid("D55D45CA-06A0-4434-A95C-C95A83AB0DDF")]
    public interface CTerminateInfo : ICTerminateInfo
    {
    }
    
    /// <summary>
    /// Declares no members at all, so through this binding it can only be passed around as an
    /// opaque interface reference.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("3925283B-4776-486F-96A5-0169BFCB2485")]
    public interface CCustomHookInfo
    {
    }
    
    /// <summary>
    /// Read-only file-level information. Its DispIds differ from CMetadataInfo's (Duration takes
    /// 201 here, so Title is 202), so the two interfaces are not interchangeable for late-bound
    /// calls even though most property names match.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("0F6537EF-3A67-41CF-BDD1-DA0378E3B676")]
    public interface CFileStreamInfo
    {
        
        [DispId(201)]
        long Duration
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(202)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        
        [DispId(203)]
        string Author
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        
        [DispId(204)]
        string Copyright
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        
        [DispId(205)]
        string Comment
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        
        [DispId(206)]
        string Album
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        
        [DispId(207)]
        int Year
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(208)]
        int Track
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
    }
    
    /// <summary>
    /// Fraction held as two 32-bit ints: num over den. Pack=4 with two ints gives an 8-byte layout
    /// with num at offset 0 and den at offset 4. Field order must not change or the native layout
    /// breaks. Converting to a number means (double)num / den, for example 30000 / 1001 ≈ 29.97.
    /// With den equal to 0, the division yields infinity or NaN, so den should be checked first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct CAVRational
    {
        public int num;
        
        public int den;
    }
    
    /// <summary>
    /// Per-stream video data. Every property is read-only through this interface, and FrameRate is
    /// returned by value as a CAVRational.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("5CFBA8F5-D95B-438E-9274-70982BFDB7E2")]
    public interface CVideoStreamInfo
    {
        
        /// <summary>
        /// The struct is copied out. Changing its fields afterwards does not affect the stream.
        /// </summary>
        [DispId(201)]
        CAVRational FrameRate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        /// <summary>
        /// A 64-bit duration whose scale is defined by the native component, unlike the unscaled
        /// Duration on CFileStreamInfo.
        /// </summary>
        [DispId(202)]
        long DurationScaled
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(203)]
        int BitRate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(204)]
        int Width
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(205)]
        int Height
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(206)]
        string CodecName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
    }
    
    /// <summary>
    /// Read-only audio stream data. SampleRate, Channels and BitRate are plain ints with no unit
    /// conversion applied in this binding.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("38FE425E-A31B-4C28-ACB5-3C5D54A7D084")]
    public interface CAudioStreamInfo
    {
        
        [DispId(201)]
        int SampleRate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(202)]
        int Channels
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(203)]
        int BitRate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
        }
        
        [DispId(204)]
        string Language
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        
        [DispId(205)]
        string CodecName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
    }
    
    /// <summary>
    /// Read-only, exposing only the language of the subtitle stream as a BSTR.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("902FF634-6295-4E60-869F-30A4BF6452EF")]
    public interface CSubtitleStreamInfo
    {
        
        [DispId(201)]
        string Language
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
    }
    
    /// <summary>
    /// Editable metadata reached through COutputOptions.Info. Unlike CFileStreamInfo, every
    /// property has a setter, and the DispIds start Title at 201 rather than Duration.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("DE653AEE-115A-4926-B151-FB56397FA774")]
    public interface CMetadataInfo
    {
        
        [DispId(201)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(202)]
        string Author
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(203)]
        string Copyright
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(204)]
        string Comment
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(205)]
        string Album
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        [DispId(206)]
        int Year
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        [DispId(207)]
        int Track
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
        
        /// <summary>
        /// DateTime maps to the OLE DATE type in COM interop, so values round-trip as OLE
        /// Automation dates rather than as raw ticks.
        /// </summary>
        [DispId(208)]
        DateTime TimeStamp
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set;
        }
    }
}
