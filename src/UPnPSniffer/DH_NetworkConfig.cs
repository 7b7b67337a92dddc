using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

namespace UPnPSniffer
{
    /// <summary>
    /// Reads and writes the network block of a single device, each call doing its own SDK init,
    /// login and cleanup.
    /// </summary>
    class DH_NetworkConfig
    {
        //Variaveis globais
        private const byte ENABLE_DHCP = 0x02;
        /// <summary>
        /// Bit masks for bValid: ENABLE_DHCP sets bit 1, DISABLE_DHCP clears bit 1.
        /// </summary>
        private const byte DISABLE_DHCP = 0xFD;

        //Variaveis globais privadas
        private SDK.fDisConnect g_cbDisconnectEvent;
        /// <summary>
        /// Receives the shared console from the constructor and is the only place disconnect
        /// messages go.
        /// </summary>
        private ClassConsole g_console;
        private IntPtr g_userData = IntPtr.Zero;



        //construtor
        public DH_NetworkConfig(ref ClassConsole prConsoleReference)
        {
            //Vincula instancia da classe para realizar chamadas nas outras classes
            g_console = prConsoleReference;
        }


        /// <summary>
        /// Obtem dados de rede do device passado.
        /// </summary>
        public void GetDeviceNetworkConfig(ref SDK.DHDEV_NET_CFG prNetworkData, string prUser, string prPass, string prDevIp, UInt16 prTcpPort)
        {
            // g_userData is always IntPtr.Zero here, so the SDK hands zero back as dwUser in the
            // disconnect callback.
            DH_SDKControl sdkControl = new DH_SDKControl(this.g_userData);

            SDK.NET_DEVICEINFO deviceInfo = new SDK.NET_DEVICEINFO();
            IntPtr lpNetConfig = IntPtr.Zero;
            uint nOutNetBufferSize = 0;
            uint lpBytesReturned = 0;
            int error = 0;
            int nLoginId = 0;
            bool bResult = false;

            // Kept in a field so the delegate stays reachable while native code may still call it;
            // a local could be collected mid-session.
            this.g_cbDisconnectEvent = new SDK.fDisConnect(CallBackDisconnectDevice);

            bResult = sdkControl.InitSDK(this.g_cbDisconnectEvent);
            if (bResult)
            {
                //Faz login para pegar a id e fazer chamadas de handles
                nLoginId = SDK.CLIENT_Login(prDevIp, prTcpPort, prUser, prPass, out deviceInfo, out error);
                // A login ID of zero means failure; prNetworkData is then left as the caller
                // passed it, as it is when the read below fails.
                if (nLoginId != 0)
                {
                    //Aloca informação para receber buffer da configuração de rede
                    lpNetConfig = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SDK.DHDEV_NET_CFG)));
                    // The size handed to the SDK must equal the marshalled size of DHDEV_NET_CFG,
                    // or the native side would write past or short of the buffer.
                    nOutNetBufferSize = (uint)Marshal.SizeOf(typeof(SDK.DHDEV_NET_CFG));

                    //Obtem buffer para dados de rede
                    bResult = SDK.CLIENT_GetDevConfig(nLoginId, (uint)SDK.CONFIG_COMMAND.DH_DEV_NETCFG, 0, lpNetConfig, nOutNetBufferSize, ref lpBytesReturned, 1500);

                    //Converte dados recevidos para a estrutura informada
                    if (bResult)
                        prNetworkData = (SDK.DHDEV_NET_CFG)Marshal.PtrToStructure(lpNetConfig, typeof(SDK.DHDEV_NET_CFG));
                    Marshal.FreeHGlobal(lpNetConfig);
                }
                // Cleanup runs whether or not login succeeded, but only when init succeeded.
                sdkControl.ExitSDK();
            }
        }

        /// <summary>
        /// Logs in at the address and TCP port stored in prNetworkData, so pass the current config
        /// from GetDeviceNetworkConfig, not an edited one. Only the first Ethernet entry is
        /// changed. Returns false if init, login or the set call fails.
        /// </summary>
        public bool SetDeviceNetworkConfig(SDK.DHDEV_NET_CFG prNetworkData, string prNewDevIp, string prNewDevMask, string prNewDevGate, byte prNewDhcpMode, string prUser, string prPass)
        {
            DH_SDKControl sdkControl = new DH_SDKControl(g_userData);

            SDK.NET_DEVICEINFO deviceInfo = new SDK.NET_DEVICEINFO();
            SDK.DHDEV_NET_CFG newNetCfg = new SDK.DHDEV_NET_CFG();
            // Also kept in the field, for the same reason as in GetDeviceNetworkConfig.
            SDK.fDisConnect callBackHandle = this.g_cbDisconnectEvent = new SDK.fDisConnect(CallBackDisconnectDevice);

            IntPtr newCfg = IntPtr.Zero;
            uint nOutNetBufferSize = 0;
            ushort nServerPort = 0;
            byte[] byteDevIpAd;
            byte[] byteDevIpMask;
            byte[] byteDevGate;

            int nLoginId = 0;
            int error = 0;
            bool result = false;
            bool retValue = false;
            string serverAdd = null;

            result = sdkControl.InitSDK(callBackHandle);
            if (result)
            {
                // Login targets the device's current address, since the new one is not active
                // until the set succeeds.
                serverAdd = Common.ByteArrayToString(prNetworkData.stEtherNet[0].sDevIPAddr);

                nServerPort = prNetworkData.wTcpPort;

                //Faz login para pegar a id e fazer chamadas de handles
                nLoginId = SDK.CLIENT_Login(serverAdd, nServerPort, prUser, prPass, out deviceInfo, out error);
                if (nLoginId != 0)
                {
                    // Each new string is sized to its existing field, 16 bytes, to match the
                    // ByValArray SizeConst; a different length would fail when marshalled.
                    byteDevIpAd = Common.StringToByteArray(prNewDevIp, prNetworkData.stEtherNet[0].sDevIPAddr.Length);
                    byteDevIpMask = Common.StringToByteArray(prNewDevMask, prNetworkData.stEtherNet[0].sDevIPMask.Length);
                    byteDevGate = Common.StringToByteArray(prNewDevGate, prNetworkData.stEtherNet[0].sGatewayIP.Length);

                    // Struct copy, so every field not changed below keeps the value read from the
                    // device.
                    newNetCfg = prNetworkData;

                    newNetCfg.stEtherNet[0].sDevIPAddr = byteDevIpAd;
                    newNetCfg.stEtherNet[0].sDevIPMask = byteDevIpMask;
                    newNetCfg.stEtherNet[0].sGatewayIP = byteDevGate;

                    // A mode of 1 sets bit 1 of bValid; any other value clears it. Other bits are
                    // kept, e.g. 0x05 with mode 1 gives 0x07, and 0x07 otherwise gives 0x05.
                    if (prNewDhcpMode == 1)
                    {
                        prNewDhcpMode = (byte)(prNetworkData.stEtherNet[0].bValid | ENABLE_DHCP);
                    }
                    else
                    {
                        prNewDhcpMode = (byte)(prNetworkData.stEtherNet[0].bValid & DISABLE_DHCP);
                    }

                    newNetCfg.stEtherNet[0].bValid = prNewDhcpMode;

                    // Sized from the new struct; this equals the size passed to the SDK on
                    // the next lines, since both are DHDEV_NET_CFG.
                    newCfg = Marshal.AllocHGlobal(Marshal.SizeOf(newNetCfg));
                    try
                    {
                        // fDeleteOld is true on a buffer AllocHGlobal just returned.
                        Marshal.StructureToPtr(newNetCfg, newCfg, true);
                        nOutNetBufferSize = (uint)Marshal.SizeOf(typeof(SDK.DHDEV_NET_CFG));

                        retValue = SDK.CLIENT_SetDevConfig(nLoginId, (uint)SDK.CONFIG_COMMAND.DH_DEV_NETCFG, 0, newCfg, nOutNetBufferSize, 1500);
                    }
                    catch (Exception e)
                    {
                        g_console.WriteInConsole(e.ToString());
                    }
                    Marshal.FreeHGlobal(newCfg);
                }
                // Short pause before cleanup, giving the SDK time after the set call.
                Thread.Sleep(100);
                sdkControl.ExitSDK();
            }
            return retValue;
        }

        //Funcao de callback para desconexao do SDK
        private void CallBackDisconnectDevice(int lLoginID, StringBuilder pchDVRIP, int nDVRPort, IntPtr dwUser)
        {
            // Runs on an SDK thread, not necessarily the UI thread.
            this.g_console.WriteInConsole("====================\r\nDesconectado do SDK!\r\n====================");
        }
    }
}
