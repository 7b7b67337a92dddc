/*
 * Declares the entry points of dhnetsdk.dll and the managed copies of its structures and
 * callbacks, so the other classes can call the native SDK through platform invoke. The callers
 * follow a fixed order: CLIENT_Init with a disconnect callback, then CLIENT_Login for a login ID,
 * then CLIENT_GetDevConfig or CLIENT_SetDevConfig with that ID and a CONFIG_COMMAND value, then
 * CLIENT_Cleanup. The order of the struct fields and each SizeConst set the byte layout that
 * Marshal.SizeOf and the marshaller use, so changing either one changes the buffer size that is
 * passed to the SDK.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace UPnPSniffer
{
    public class SDK
    {
        //Funcoes importadas do SDK
        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_Init")]
        public static extern bool CLIENT_Init(fDisConnect cbDisConnect, IntPtr dwUser);

        /// <summary>
        /// Paired with CLIENT_Init. DH_SDKControl.ExitSDK calls it, and DH_NetworkConfig reaches it
        /// only when Init returned true, after the login work is done.
        /// </summary>
        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_Cleanup")]
        public static extern void CLIENT_Cleanup();

        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_GetSDKVersion")]
        public static extern uint CLIENT_GetSDKVersion();

        /// <summary>
        /// The int it returns is the handle that CLIENT_StopSearchDevices takes. The string
        /// parameters use the default DllImport marshalling, which is ANSI.
        /// </summary>
        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_StartSearchDevices")]
        public static extern int CLIENT_StartSearchDevices(fSearchDevicesCB cbSearchDevices, IntPtr pUserData, string szLocalIp);

        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_StopSearchDevices")]
        public static extern bool CLIENT_StopSearchDevices(int lSearchHandle);

        /// <summary>
        /// The caller owns szBuf and gives its size in nBufLen. pRetLen is passed by reference so
        /// the native side can write a value back into it.
        /// </summary>
        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_SearchDevices")]
        public static extern bool CLIENT_SearchDevices(IntPtr szBuf, int nBufLen, ref int pRetLen, uint dwSearchTime, string szLocalIp);

        /// <summary>
        /// The search info is taken as a raw pointer, so the caller must lay out the unmanaged
        /// memory. Found devices are reported through fSearchDevicesCB.
        /// </summary>
        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_SearchDevicesByIPs")]
        public static extern bool CLIENT_SearchDevicesByIPs(IntPtr pIpSearchInfo, fSearchDevicesCB cbSearchDevices, IntPtr dwUserData, string szLocalIp, uint dwWaitTime);

        /// <summary>
        /// Callers treat a returned ID of zero as a failed login. Any nonzero ID is the handle that
        /// the config calls expect.
        /// </summary>
        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_Login")]
        public static extern int CLIENT_Login(string pchDVRIP, ushort wDVRPort, string pchUserName, string pchPassword, out NET_DEVICEINFO lpDeviceInfo, out int error);

        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_LoginEx")]
        public static extern int CLIENT_LoginEx(string pchDVRIP, ushort wDVRPort, string pchUserName, string pchPassword, int nSpecCap, IntPtr pCapParam, out NET_DEVICEINFO lpDeviceInfo, out int error);

        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_Logout")]
        public static extern bool CLIENT_Logout(int lLoginID);

        /// <summary>
        /// The caller allocates lpOutBuffer and gives its size in dwOutBufferSize. DH_NetworkConfig
        /// passes channel 0 and a waittime of 1500.
        /// </summary>
        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_GetDevConfig")]
        public static extern bool CLIENT_GetDevConfig(int lLoginID, uint dwCommand, int lChannel, IntPtr lpOutBuffer, uint dwOutBufferSize, ref uint lpBytesReturned, int waittime);

        /// <summary>
        /// Same shape as CLIENT_GetDevConfig, except that the buffer carries input to the device
        /// and no byte count comes back.
        /// </summary>
        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_SetDevConfig")]
        public static extern bool CLIENT_SetDevConfig(int lLoginID, uint dwCommand, int lChannel, IntPtr lpInBuffer, uint dwInBufferSize, int waittime);

        [DllImport("dhnetsdk.dll", EntryPoint = "CLIENT_ModifyDevice")]
        public static extern bool CLIENT_ModifyDevice(IntPtr pDevNetInfo, uint dwWaitTime, IntPtr iError, string szLocalIp, IntPtr reserved);

        //Comandos de configuracao
        public enum CONFIG_COMMAND : int
        {
            /// <summary>
            /// Only the number reaches the native call, after a cast to uint. The values are not
            /// contiguous at the end, so each one has to stay exactly as written.
            /// </summary>
            DH_DEV_DEVICECFG = 1,
            /// <summary>
            /// Both reading and writing the network configuration use this command.
            /// </summary>
            DH_DEV_NETCFG = 2,
            DH_DEV_CHANNELCFG = 3,
            DH_DEV_PREVIEWCFG = 4,
            DH_DEV_RECORDCFG = 5,
            DH_DEV_COMMCFG = 6,
            DH_DEV_ALARMCFG = 7,
            DH_DEV_TIMECFG = 8,
            DH_DEV_TALKCFG = 9,
            DH_DEV_AUTOMTCFG = 10,
            DH_DEV_VEDIO_MARTIX = 11,
            DH_DEV_MULTI_DDNS = 12,
            DH_DEV_SNAP_CFG = 13,
            DH_DEV_WEB_URL_CFG = 14,
            DH_DEV_FTP_PROTO_CFG = 15,
            DH_DEV_INTERVIDEO_CFG = 16,
            DH_DEV_IPFILTER_CFG_EX = 86,
            DH_DEV_MACIPFILTER_CFG = 116,
            DH_DEV_STREAM_ENCRYPT_CFG = 85,
            DH_DEV_LOCALALARM_CFG = 57,
        }

        public struct DEVICE_IP_SEARCH_INFO
        {
            public int dwSize;
            public int nIpNum;
            // The IP strings one after another; flat, since a byte[,] can't be marshalled by value
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
            public byte[] s;
        }

        /// <summary>
        /// The text fields are fixed-width byte buffers, not strings. They are turned into strings
        /// with helpers such as Common.ByteArrayToString.
        /// </summary>
        public struct DEVICE_NET_INFO
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] szIP;
            public int nPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] szSubmask;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] szGateway;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            public byte[] szMac;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] szDeviceType;
            public byte byManuFactory;
            public byte byIPVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public byte[] bReserved;
        }

        /// <summary>
        /// The SDK fills this struct and passes it by ref to fSearchDevicesCB.
        /// </summary>
        public struct DEVICE_NET_INFO_EX
        {
            public int iIPVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] szIP;
            public int nPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] szSubmask;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] szGateway;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            public byte[] szMac;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] szDeviceType;
            public byte byManuFactory;
            public byte byDefinition;
            public byte bDhcpEn;
            public byte byReserved1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 88)]
            public byte[] verifyData;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
            public byte[] szSerialNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] szDevSoftVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] szDetailType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] szVendor;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] szDevName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] szUserName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] szPassWord;
            public ushort nHttpPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
            public byte[] cReserved;
            /// <summary>
            /// As a struct field, a bool is marshalled by default as a 4-byte Win32 BOOL, and that
            /// size counts toward the struct layout.
            /// </summary>
            public bool outOfRange;
        }

        /// <summary>
        /// GetDeviceNetworkConfig fills this struct with Marshal.PtrToStructure, and
        /// SetDeviceNetworkConfig edits a copy of it and writes it back with
        /// Marshal.StructureToPtr. Its size comes from Marshal.SizeOf.
        /// </summary>
        public struct DHDEV_NET_CFG
        {
            public uint dwSize;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sDevName;
            public ushort wTcpMaxConnectNum;
            /// <summary>
            /// SetDeviceNetworkConfig logs in on this port, and on the address in stEtherNet[0].
            /// </summary>
            public ushort wTcpPort;
            public ushort wUdpPort;
            public ushort wHttpPort;
            public ushort wHttpsPort;
            public ushort wSslPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public DH_ETHERNET[] stEtherNet;
            public DH_REMOTE_HOST struAlarmHost;
            public DH_REMOTE_HOST struLogHost;
            public DH_REMOTE_HOST struSmtpHost;
            public DH_REMOTE_HOST struMultiCast;
            public DH_REMOTE_HOST struNfs;
            public DH_REMOTE_HOST struPppoe;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sPppoeIP;
            public DH_REMOTE_HOST struDdns;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] sDdnsHostName;
            public DH_REMOTE_HOST struDns;
            public DH_MAIL_CFG struMail;
        }

        /// <summary>
        /// Each of the three address fields is 16 bytes. Common.StringToByteArray is given that
        /// .Length as its size when a new address is encoded.
        /// </summary>
        public struct DH_ETHERNET
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sDevIPAddr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sDevIPMask;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sGatewayIP;
            public byte dwNetInterface;
            public byte bTranMedia;
            /// <summary>
            /// SetDeviceNetworkConfig uses bit 1 (0x02) as the DHCP flag and keeps the other bits
            /// as they are.
            /// </summary>
            public byte bValid;
            public byte bDefaultEth;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            public byte[] byMACAddr;
        }

        /// <summary>
        /// The last member of DHDEV_NET_CFG, so its size adds straight onto the end of that buffer.
        /// </summary>
        public struct DH_MAIL_CFG
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sMailIPAddr;
            public ushort wMailPort;
            public ushort wReserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] sSenderAddr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sUserName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sUserPsw;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] sDestAddr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] sCcAddr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] sBccAddr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] sSubject;
        }

        /// <summary>
        /// DHDEV_NET_CFG reuses this layout for eight separate hosts. The two bytes before the
        /// ushort put wHostPort at offset 2, so it is aligned without padding.
        /// </summary>
        public struct DH_REMOTE_HOST
        {
            public byte byEnable;
            public byte byAssistant;
            public ushort wHostPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] sHostIPAddr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] sHostUser;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] sHostPassword;
        }

        /// <summary>
        /// CLIENT_Login fills this through its out parameter. The parameter has to be supplied even
        /// when the caller does not use the result.
        /// </summary>
        public struct NET_DEVICEINFO
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
            public byte[] sSerialNumber;
            public byte byAlarmInPortNum;
            public byte byAlarmOutPortNum;
            public byte byDiskNum;
            public byte byDVRType;
            public byte byChanNum;
        }

        //Callbacks do SDK
        public delegate void fDisConnect(int lLoginID, StringBuilder pchDVRIP, int nDVRPort, IntPtr dwUser);

        /// <summary>
        /// A delegate handed to native code must stay referenced for as long as the SDK may call
        /// it, or the garbage collector can reclaim it. DH_NetworkConfig keeps its fDisConnect in a
        /// field for this reason.
        /// </summary>
        public delegate void fSearchDevicesCB(ref DEVICE_NET_INFO_EX pDevNetInfo, IntPtr pUserData);
    }
}
