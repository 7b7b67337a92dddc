/*
 * Each test writes its devices to a fresh temp file and points DHNETSDK_DEVICES at it before using
 * DH_Search or DH_NetworkConfig. A device line lists IP, mask, gateway, MAC, type, port, user,
 * password and bValid flags. The tests cover dropping duplicates, the out-of-range flag, moving a
 * device, DHCP on and off, and a wrong password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UPnPSniffer;
using Xunit;

/// <summary>
/// Search and network config through the dhnetsdk stand-in, each test on its own devices file.
/// </summary>
public class SdkTests : IDisposable
{
    private const string CAMERA = "127.0.0.10 255.255.255.0 127.0.0.1 02:00:00:00:00:10 CAM-BULLET 37777 admin admin 0x05";
    private string g_devices = Path.GetTempFileName();
    private ClassConsole g_console = new ClassConsole();

    public SdkTests()
    {
        File.WriteAllText(g_devices, CAMERA + "\n");
        // The variable is process-wide, so every test constructor sets it to its own file.
        Environment.SetEnvironmentVariable("DHNETSDK_DEVICES", g_devices);
    }

    public void Dispose()
    {
        File.Delete(g_devices);
    }

    private static string Describe(SDK.DHDEV_NET_CFG prNetworkData)
    {
        SDK.DH_ETHERNET ethernet = prNetworkData.stEtherNet[0];
        return Common.ByteArrayToString(ethernet.sDevIPAddr) + " " + Common.ByteArrayToString(ethernet.sDevIPMask) + " "
            + Common.ByteArrayToString(ethernet.sGatewayIP) + " 0x" + ethernet.bValid.ToString("X2");
    }

    /// <summary>
    /// On a failed read, networkData comes back as passed, with stEtherNet null.
    /// </summary>
    private SDK.DHDEV_NET_CFG Read(DH_NetworkConfig prNetworkConfig, string prPass, string prDevIp)
    {
        SDK.DHDEV_NET_CFG networkData = new SDK.DHDEV_NET_CFG();
        prNetworkConfig.GetDeviceNetworkConfig(ref networkData, "admin", prPass, prDevIp, 37777);
        return networkData;
    }

    private string[] Search(string prMyIp, string prMyMask)
    {
        List<SDK.DEVICE_NET_INFO_EX> deviceList;
        new DH_Search(ref g_console).BeginSearch(prMyIp, prMyMask, out deviceList);
        return deviceList.ConvertAll(d => Common.ByteArrayToString(d.szIP) + " " + d.outOfRange).ToArray();
    }

    [Fact]
    public void BeginSearch_DropsDuplicateAndMarksDeviceOutsideLocalNet()
    {
        File.AppendAllLines(g_devices, new[] {
            CAMERA,
            "127.0.0.12 255.255.240.0 127.0.0.1 02:00:00:00:00:12 CAM-PTZ 37777 admin admin 0x05",
            "127.0.1.20 255.255.255.0 127.0.1.1 02:00:00:00:01:20 NVR-4CH 37777 admin admin 0x05",
            // Same /26 as the local IP 127.0.0.70, though both host values pass 63
            "127.0.0.80 255.255.255.192 127.0.0.65 02:00:00:00:00:80 CAM-DOME 37777 admin admin 0x05",
            // Its shorter /20 ends in the third octet, already compared for the local /24
            "127.0.0.40 255.255.240.0 127.0.0.1 02:00:00:00:00:40 CAM-MINI 37777 admin admin 0x05" });
        Assert.Equal(new[] { "127.0.0.10 False", "127.0.0.12 False", "127.0.1.20 True", "127.0.0.80 False", "127.0.0.40 False" },
            Search("127.0.0.70", "255.255.255.0"));

        // Both on /19: the third octet's network bits decide
        File.WriteAllLines(g_devices, new[] {
            "127.0.40.6 255.255.224.0 127.0.32.1 02:00:00:00:40:06 CAM-MINI 37777 admin admin 0x05",
            "127.0.64.6 255.255.224.0 127.0.64.1 02:00:00:00:64:06 CAM-FISH 37777 admin admin 0x05" });
        Assert.Equal(new[] { "127.0.40.6 False", "127.0.64.6 True" }, Search("127.0.32.1", "255.255.224.0"));
    }

    [Fact]
    public void SetDeviceNetworkConfig_MovesDeviceAndTurnsDhcpOnThenOff()
    {
        DH_NetworkConfig networkConfig = new DH_NetworkConfig(ref g_console);
        SDK.DHDEV_NET_CFG networkData = Read(networkConfig, "admin", "127.0.0.10");
        Assert.Equal("127.0.0.10 255.255.255.0 127.0.0.1 0x05", Describe(networkData));

        // DHCP 1 sets bit 0x02, taking 0x05 to 0x07. The device is then read back at its new IP.
        Assert.True(networkConfig.SetDeviceNetworkConfig(networkData, "127.0.0.50", "255.255.0.0", "127.0.0.254", 1, "admin", "admin"));
        networkData = Read(networkConfig, "admin", "127.0.0.50");
        Assert.Equal("127.0.0.50 255.255.0.0 127.0.0.254 0x07", Describe(networkData));

        // DHCP 0 clears the bit again, back to 0x05.
        Assert.True(networkConfig.SetDeviceNetworkConfig(networkData, "127.0.0.50", "255.255.0.0", "127.0.0.254", 0, "admin", "admin"));
        Assert.Equal("127.0.0.50 255.255.0.0 127.0.0.254 0x05", Describe(Read(networkConfig, "admin", "127.0.0.50")));
    }

    [Fact]
    public void WrongPassword_WriteFailsAndReadLeavesDataAsPassed()
    {
        DH_NetworkConfig networkConfig = new DH_NetworkConfig(ref g_console);
        SDK.DHDEV_NET_CFG networkData = Read(networkConfig, "admin", "127.0.0.10");

        // With the wrong password the write returns false and the read returns null stEtherNet.
        // The devices file still holds only the original line.
        Assert.False(networkConfig.SetDeviceNetworkConfig(networkData, "127.0.0.50", "255.255.0.0", "127.0.0.254", 1, "admin", "errada"));
        Assert.Null(Read(networkConfig, "errada", "127.0.0.10").stEtherNet);
        Assert.Equal(CAMERA + "\n", File.ReadAllText(g_devices));
    }
}
