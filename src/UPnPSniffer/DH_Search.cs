/*
 * Runs a device discovery through a native SDK and returns the devices found, each flagged as
 * inside or outside the caller's IPv4 subnet. BeginSearch initializes the SDK with a disconnect
 * callback and starts a search whose per-device callback appends IPv4 results to a shared list. It
 * then runs the search call, stops the search and shuts the SDK down. After a successful search
 * the shared list is deduplicated by MAC, and each entry's outOfRange flag is set by comparing
 * network prefixes. The shared list field is both the callback's target and the value handed back
 * through the out parameter, so it must exist before the search starts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace UPnPSniffer
{
   public class DH_Search
    {
        #region Constants
        private const int SEARCH_TIME = 7000;
        /// <summary>
        /// 0xFD is the bitwise complement of 0x2 within a byte, so OR with ENABLE_DHCP sets that
        /// one bit and AND with DISABLE_DHCP clears it.
        /// </summary>
        private const byte ENABLE_DHCP = 0x2;
        private const byte DISABLE_DHCP = 0xFD;
        #endregion /Constants

        #region Class Variables
        /// <summary>
        /// The delegates are held in fields so this object keeps them referenced after the call
        /// that passes them to native code returns.
        /// </summary>
        private SDK.fSearchDevicesCB cbSearchDevices;
        private SDK.fDisConnect cbDisConnect;
        /// <summary>
        /// Filled by CallBackSearchDevice during a search, then deduplicated and flagged in place;
        /// a new list replaces it each time InitSDK succeeds.
        /// </summary>
        private List<SDK.DEVICE_NET_INFO_EX> g_deviceList;
        private ClassConsole g_console = new ClassConsole();

        private IntPtr g_userData = IntPtr.Zero;
        #endregion /Class Variables

        #region CONSTRUCTOR / DESTRUCTOR
        public DH_Search(ref ClassConsole prConsoleReference)
        {
            g_console = prConsoleReference;
        }
        #endregion /CONSTRUCTOR / DESTRUCTOR

        /// <summary>
        /// prMyIp is also the local address the search is bound to. If InitSDK fails, no new list
        /// is created, so prDeviceList receives whatever g_deviceList already held, or null on the
        /// first call. Filtering runs only when the search call reports success; otherwise the raw
        /// callback results are returned.
        /// </summary>
        public void BeginSearch(string prMyIp, string prMyMask, out List<SDK.DEVICE_NET_INFO_EX> prDeviceList)
        {
            DH_SDKControl sdkControl = new DH_SDKControl(g_userData);

            bool bRetVal, bSearchSuccess;
            bRetVal = bSearchSuccess = false;

            cbDisConnect = CallBackDisconnectEvent;
            cbSearchDevices = CallBackSearchDevice;

            bRetVal = sdkControl.InitSDK(cbDisConnect);
            if (bRetVal)
            {
                // Must exist before the search starts because the callback appends to it as soon
                // as devices are reported.
                g_deviceList = new List<SDK.DEVICE_NET_INFO_EX>();
                bSearchSuccess = DahuaSearchDevices(cbSearchDevices, g_userData, SEARCH_TIME, prMyIp);
                if (bSearchSuccess)
                {
                    RemoveDuplicates(ref g_deviceList);
                    FindOutOfRange(prMyIp, prMyMask, ref g_deviceList);
                }
                // Runs whether or not the search succeeded, as long as InitSDK returned true.
                sdkControl.ExitSDK();
                g_console.WriteInConsole("ExitSDK() Date:" + DateTime.UtcNow.Millisecond);
            }
            else
                g_console.WriteInConsole("===============================\r\nNão foi possível iniciar o SDK!\r\n===============================");

            prDeviceList = g_deviceList;
        }


        #region WRAPPER FUNCTIONS

          /// <summary>
          /// Starts the callback-driven search, runs CLIENT_SearchDevices with a buffer sized for
          /// one DEVICE_NET_INFO_EX, then stops the search using the handle from the start call.
          /// The result comes from CLIENT_SearchDevices alone; devices reach the list through the
          /// callback, not through this buffer. On an exception it logs the error and returns
          /// whatever bRetVal held at that point.
          /// </summary>
          private bool DahuaSearchDevices(SDK.fSearchDevicesCB prCallBackSearchFx, IntPtr prPUserData, uint prDwSearchTime, string prSzLocalIp)
        {
            IntPtr pSzBuf = IntPtr.Zero;
            bool bRetVal = false;
            int iPRetLen = 0, iNBufLen = 0, iLSearchHandle = 0;

            try
            {
                pSzBuf = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SDK.DEVICE_NET_INFO_EX)));
                iNBufLen = Marshal.SizeOf(typeof(SDK.DEVICE_NET_INFO_EX));

                iLSearchHandle = DahuaStartSearchDevicesSDK(prCallBackSearchFx, prPUserData, prSzLocalIp);
                bRetVal = DahuaSearchDevices(pSzBuf, iNBufLen, ref iPRetLen, prDwSearchTime, prSzLocalIp);
                DahuaStopSearchDevices(iLSearchHandle);
            }
            catch (Exception ex)
            {
                g_console.WriteInConsole(ex.ToString());
            }
            finally
            {
                // Releases the unmanaged buffer even when one of the SDK calls throws.
                if (pSzBuf != IntPtr.Zero)
                    Marshal.FreeHGlobal(pSzBuf);
            }

            return bRetVal;
        }

        private int DahuaStartSearchDevicesSDK(SDK.fSearchDevicesCB prCallBackSearchFx, IntPtr prPUserData, string prSzLocalIp)
        {
             return SDK.CLIENT_StartSearchDevices(prCallBackSearchFx, prPUserData, prSzLocalIp);
        }

        private bool DahuaSearchDevices(IntPtr prSzBuf, int prNBufLen, ref int prPRetLen, uint prDwSearchTime, string prSzLocalIp)
        {
            return SDK.CLIENT_SearchDevices(prSzBuf, prNBufLen, ref prPRetLen, prDwSearchTime, prSzLocalIp);
        }

        private bool DahuaStopSearchDevices(int prLSearchHandle)
        {
            return SDK.CLIENT_StopSearchDevices(prLSearchHandle);
        }
        #endregion /WRAPPER FUNCTIONS

        #region Class FUNCTIONS
        /// <summary>
        /// Keeps the first entry for each MAC, comparing MAC bytes as strings. For each index k it
        /// collects later indices with the same MAC, then removes them from highest to lowest so
        /// the pending indices stay valid. listLength is reread after every pass because removals
        /// shrink the list. Example: MACs A, B, A, A; at k = 0 indices 2 and 3 are collected, 3
        /// then 2 are removed, leaving A, B. An empty or one-element list skips the loop.
        /// </summary>
        private void RemoveDuplicates(ref List<SDK.DEVICE_NET_INFO_EX> prDeviceList)
        {
            int listLength = prDeviceList.Count;

            for (int k = 0; k < listLength - 1; listLength = prDeviceList.Count, k++)
            {
                List<int> pendingRemoval = new List<int>();
                for (int i = k + 1; i < listLength; i++)
                {
                    string firstMac = Common.ByteArrayToString(prDeviceList[k].szMac);
                    string secondMac = Common.ByteArrayToString(prDeviceList[i].szMac);
                    if (firstMac == secondMac)
                    {
                        pendingRemoval.Add(i);
                    }
                }

                for (int i = pendingRemoval.Count - 1; i >= 0; i--)
                {
                    prDeviceList.RemoveAt(pendingRemoval[i]);
                }
            }

            // Assert n of results...
            g_console.WriteInConsole("\r\n\r\n\r\n" + g_deviceList.Count + ":");
            // Logs from g_deviceList, which is the same list BeginSearch passes in.
            for (int i = 0; i < g_deviceList.Count; i++)
            {
                g_console.WriteInConsole(Common.ByteArrayToString(g_deviceList[i].szIP));
            }
        }

        private void FindOutOfRange(string prMyIp, string prMyMask, ref List<SDK.DEVICE_NET_INFO_EX> prDeviceList)
        {
            for (int i = 0; i < prDeviceList.Count; i++)
            {
                bool outsideIp = false;
                int deviceNetmask = 0;
                int myNetmask = 0;
                int finalNetmask = 0;
                int lastDecimal = 0;
                string[] deviceIp = Common.ByteArrayToString(prDeviceList[i].szIP).Split('.');
                string[] deviceMask = Common.ByteArrayToString(prDeviceList[i].szSubmask).Split('.');
                string[] myIp = prMyIp.Split('.');
                string[] myMask = prMyMask.Split('.');

                myNetmask = MaskClassIPv4(myMask);
                deviceNetmask = MaskClassIPv4(deviceMask);
                finalNetmask = Math.Max(myNetmask, deviceNetmask);
                // If no octet differs, lastDecimal ends equal to finalNetmask / 8, the index of
                // the partial octet checked below.
                for (lastDecimal = 0; lastDecimal < (finalNetmask / 8); lastDecimal++)
                {
                    if (deviceIp[lastDecimal] != myIp[lastDecimal])
                    {
                        outsideIp = true;
                        break;
                    }
                }

                if (!outsideIp)
                {
                    bool mayBeOut, deviceMaskDotted, myMaskDotted, outSure;
                    mayBeOut = deviceMaskDotted = myMaskDotted = outSure = false;

                    // A prefix not divisible by 8 ends inside an octet, which the whole-octet
                    // comparison above does not check.
                    if (myNetmask % 8 != 0)
                        myMaskDotted = true;
                    if (deviceNetmask % 8 != 0)
                        deviceMaskDotted = true;

                    if (deviceMaskDotted && myMaskDotted)
                        outSure = true;
                    else if (deviceMaskDotted || myMaskDotted)
                        mayBeOut = true;

                    if (outSure || mayBeOut)
                    {
                        // When the longer prefix ends on an octet boundary, the whole octets
                        // compared above already cover both prefixes and there is no partial octet.
                        if (finalNetmask % 8 == 0)
                        {
                            outsideIp = false;
                        }
                        else
                        {
                            int myMaskRest, deviceMaskRest, bigMaskRest, myOctet, deviceOctet, limit;
                            myMaskRest = deviceMaskRest = bigMaskRest = limit = 0;

                            myMaskRest = myNetmask % 8;
                            deviceMaskRest = deviceNetmask % 8;
                            // When both prefixes are equal the device remainder is taken, which is
                            // the same value.
                            bigMaskRest = (myNetmask > deviceNetmask) ? myMaskRest : deviceMaskRest;
                            bigMaskRest = 8 - bigMaskRest;
                            // limit is the largest value that fits in the host bits of the partial
                            // octet, using the longer prefix. For example, with prefixes /19 and
                            // /16, the remainder of /19 is 3, so 8 - 3 = 5 and limit = 31. Both
                            // addresses must have that octet equal above those bits to count as
                            // inside, as 32 and 40 do, and 32 and 64 do not.
                            limit = (int)(Math.Pow(2, bigMaskRest) - 1);
                            myOctet = int.Parse(myIp[lastDecimal]);
                            deviceOctet = int.Parse(deviceIp[lastDecimal]);
                            if ((myOctet & ~limit) == (deviceOctet & ~limit))
                                outsideIp = false;
                            else
                                outsideIp = true;
                        }
                    }
                    else
                        outsideIp = false;
                }

                if (outsideIp)
                {
                    // The element is read, changed and stored back so the flag lands in the list
                    // even when the element type is a value type.
                    SDK.DEVICE_NET_INFO_EX device = prDeviceList[i];
                    device.outOfRange = true;
                    prDeviceList[i] = device;
                    // Out-of-range addresses are logged using the default encoding, with trailing
                    // null bytes trimmed.
                    g_console.WriteInConsole(Encoding.Default.GetString(prDeviceList[i].szIP).TrimEnd('\0'));
                }
                else
                {
                    SDK.DEVICE_NET_INFO_EX device = prDeviceList[i];
                    device.outOfRange = false;
                    prDeviceList[i] = device;
                }
            }
        }

        private int MaskClassIPv4(string[] prMask)
        {
            int netmask = 0;
            for (int i = 0; i < prMask.Length; i++)
            {
                switch (prMask[i])
                {
                    case "255":
                        netmask += 8;
                        break;
                    case "254":
                        netmask += 7;
                        return netmask;
                    case "252":
                        netmask += 6;
                        return netmask;
                    case "248":
                        netmask += 5;
                        return netmask;
                    case "240":
                        netmask += 4;
                        return netmask;
                    case "224":
                        netmask += 3;
                        return netmask;
                    case "192":
                        netmask += 2;
                        return netmask;
                    case "128":
                        netmask += 1;
                        return netmask;
                    case "0":
                        return netmask;
                }
            }
            return netmask;
        }

        #endregion /Class FUNCTIONS

        #region CALLBACK FUNCTIONS

        /// <summary>
        /// Called by the SDK for each reported device. Only IPv4 entries are copied into
        /// g_deviceList, and the list may hold repeats by MAC, which RemoveDuplicates handles
        /// afterwards.
        /// </summary>
        private void CallBackSearchDevice(ref SDK.DEVICE_NET_INFO_EX pDevNetInfo, IntPtr pUserData)
        {
            SDK.DEVICE_NET_INFO_EX deviceData = pDevNetInfo;
            if (deviceData.iIPVersion == 4)
            {
                g_deviceList.Add(deviceData);
                g_console.WriteInConsole("IP:" + Common.ByteArrayToString(deviceData.szIP) + " Model:" + Common.ByteArrayToString(deviceData.szDeviceType) + " Date:" + DateTime.Now.Minute + "-" + DateTime.Now.Second + "-" + DateTime.Now.Millisecond);
            }
        }

        /// <summary>
        /// Passed to InitSDK, and it only logs the disconnect.
        /// </summary>
        private void CallBackDisconnectEvent(int lLoginID, StringBuilder pchDVRIP, Int32 nDVRPort, IntPtr dwUser)
        {
            g_console.WriteInConsole("====================\r\nDesconectado do SDK!\r\n====================");
        }

        #endregion /CALLBACK FUNCTIONS
    }
}
