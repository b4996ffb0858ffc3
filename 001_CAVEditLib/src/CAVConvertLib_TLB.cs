namespace CAVEditLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(0x1000)]
    [Guid("89130742-B355-4FC7-9654-92C60E6F988F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICAVConverterEvents
    {
        
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnProgressInfo([In, MarshalAs(UnmanagedType.Interface)] CProgressInfo AProgressInfo);
        
        [DispId(0xca)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnTerminateInfo([In, MarshalAs(UnmanagedType.Interface)] CTerminateInfo ATerminateInfo);
        
        [DispId(0xcb)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnCustomHookInfo([In, MarshalAs(UnmanagedType.Interface)] CCustomHookInfo ACustomHookInfo);
        
        [DispId(0xcc)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnPreviewPicture();
    }
    
    [ComVisible(false)]
    public delegate void ICAVConverterEvents_OnCustomHookInfoEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCustomHookInfo ACustomHookInfo);
    
    [ComVisible(false)]
    public delegate void ICAVConverterEvents_OnPreviewPictureEventHandler();
    
    [ComVisible(false)]
    public delegate void ICAVConverterEvents_OnProgressInfoEventHandler([In, MarshalAs(UnmanagedType.Interface)] CProgressInfo AProgressInfo);
    
    [ComVisible(false)]
    public delegate void ICAVConverterEvents_OnTerminateInfoEventHandler([In, MarshalAs(UnmanagedType.Interface)] CTerminateInfo ATerminateInfo);
    
    [Guid("6F752498-6928-4838-B608-32E0523A2717")]
    public enum CSampleFormat
    {
        
        CSAMPLE_FMT_NONE = -1,
        
        CSAMPLE_FMT_U8 = 0,
        
        CSAMPLE_FMT_S16 = 1,
        
        CSAMPLE_FMT_S32 = 2,
        
        CSAMPLE_FMT_FLT = 3,
        
        CSAMPLE_FMT_DBL = 4,
        
        CSAMPLE_FMT_NB = 5,
    }
    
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
    
    [ComImport()]
    [TypeLibType(2)]
    [Guid("E9D247A1-A8BE-4EA5-B9C7-32D1BF76FE79")]
    [ClassInterface(ClassInterfaceType.None)]
    public class COutputOptionsClass : ICOutputOptions, COutputOptions
    {
        
        [DispId(0x103)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Init();
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("D7E176A2-9197-46BB-BBE5-AFE126500417")]
    public interface ICOutputOptions
    {
        
        [DispId(0x103)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Init();
    }
    
    [Guid("E34C6E73-2ED3-4B93-9586-47BE6BC71520")]
    public enum CSeekFlag
    {
        
        csfNone = 0,
        
        csfBackward = 1,
        
        csfByte = 2,
        
        csfAny = 3,
        
        csfFrame = 4,
    }
    
    [Guid("09DF6890-B6A4-4015-8E1B-ACE20D78DE7F")]
    public enum COptionTargetType
    {
        
        cttIgnore = 0,
        
        cttVCD = 1,
        
        cttSVCD = 2,
        
        cttDVD = 3,
    }
    
    [ComImport()]
    [Guid("1984D882-8BAD-40CF-ABB4-E6E85A51EEC4")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ICAVPrope
    {
        
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool LoadFile([In, MarshalAs(UnmanagedType.BStr)] string AFileName, [In, MarshalAs(UnmanagedType.BStr)] string AFormatName);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xcf)]
        bool AVLibLoaded();
        
        [DispId(0xd0)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool LoadAVLib([In, MarshalAs(UnmanagedType.BStr)] string APath);
        
        [DispId(0xd1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnloadAVLib();
        
        [DispId(210)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CloseFile();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xd3)]
        bool IsAudioStream([In] int AStreamIndex);
        
        [DispId(0xd4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsVideoStream([In] int AStreamIndex);
        
        [DispId(0xd5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsSubtitleStream([In] int AStreamIndex);
        
        [DispId(0xd6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetLicenseKey([In, MarshalAs(UnmanagedType.BStr)] string AKey, [In] int ASeed, [In] bool AHex);
        
        [DispId(0xde)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CVideoStreamInfo get_VideoStreamInfos([In] int Index);
        
        [DispId(0xde)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_VideoStreamInfos([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] CVideoStreamInfo Value);
        
        [DispId(0xdf)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CSubtitleStreamInfo get_SubtitleStreamInfos([In] int Index);
        
        [DispId(0xdf)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SubtitleStreamInfos([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] CSubtitleStreamInfo Value);
        
        [DispId(0xe8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Seek([In] long APTS, [In] CSeekFlag ASeekFlags);
        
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
        
        [DispId(240)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveCurrentFrame([In, MarshalAs(UnmanagedType.BStr)] string AFileName);
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("59C19DEF-02ED-44CD-BFD8-2FD09DBDC9F9")]
    public interface ICAVConverter
    {
        
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AVLibLoaded();
        
        [DispId(0xca)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool LoadAVLib([In, MarshalAs(UnmanagedType.BStr)] string APath);
        
        [DispId(0xcb)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnloadAVLib();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xcc)]
        int AddTask([In, MarshalAs(UnmanagedType.BStr)] string AIFileName, [In, MarshalAs(UnmanagedType.BStr)] string AOFileName);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(210)]
        void ClearTasks();
        
        [DispId(0xd3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Exchange([In] int ATaskIndex1, [In] int ATaskIndex2);
        
        [DispId(0xd4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveTask([In] int ATaskIndex);
        
        [DispId(0xd5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Start([In, DefaultParameterValue(1)] int AThreadCount);
        
        [DispId(0xd6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Pause();
        
        [DispId(0xd7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Resume();
        
        [DispId(0xd8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Stop([In] bool AWaitFor);
        
        [DispId(220)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Wait([In] int WaitTime);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xe4)]
        void StartAndWait();
        
        [DispId(230)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AddInputFile([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AFileName);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xe7)]
        bool SetOutputFile([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AFileName);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xce)]
        void SetLicenseKey([In, MarshalAs(UnmanagedType.BStr)] string ASeed, [In, MarshalAs(UnmanagedType.BStr)] string ALiscenseKey);
        
        [DispId(0xe5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CTerminateInfo get_TerminateInfo([In] int ATaskIndex);
        
        [DispId(0xe5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_TerminateInfo([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.Interface)] CTerminateInfo Value);
        
        [DispId(0xed)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CCustomHookInfo get_CustomHookInfo([In] int ATaskIndex);
        
        [DispId(0xed)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_CustomHookInfo([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.Interface)] CCustomHookInfo Value);
    }
    
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("D8A0EE79-4838-4638-8731-34D8606EA647")]
    [ComImport()]
    public interface ICInputOptions
    {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xce)]
        void Init();
    }
}
