/*
 * Each test gets a fresh camera.py process on a free loopback port, started by the constructor and
 * killed in Dispose, so a setting changed in one test never reaches another. The tests check the
 * text of the video info, a write followed by a read, and failed writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BriteTro;
using Xunit;

/// <summary>
/// Video info and commands against stubs/camera.py, started for each test on a free loopback port.
/// </summary>
public class CameraTests : IDisposable
{
    private const string MAIN_VIDEO = "Encoder: H.264\r\nFPS: 25\r\nBit-Rate: 4096\r\nResolução: 1920x1080\r\n";
    private Process g_camera;
    private string g_host;

    public CameraTests()
    {
        // Binding port 0 makes the OS choose a free port. The listener is stopped so the script
        // can bind that port.
        TcpListener freePort = new TcpListener(IPAddress.Loopback, 0);
        freePort.Start();
        int port = ((IPEndPoint)freePort.LocalEndpoint).Port;
        freePort.Stop();

        string folder = AppDomain.CurrentDomain.BaseDirectory;
        // Walks up from the test output folder, one parent at a time, until it finds
        // stubs/camera.py.
        while (!File.Exists(Path.Combine(folder, "stubs", "camera.py")))
        {
            folder = Path.GetDirectoryName(folder.TrimEnd('/'));
        }
        g_camera = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(folder, "stubs", "camera.py") + "\" " + port + " admin admin") { UseShellExecute = false });
        g_host = "127.0.0.1:" + port;
        // Waits up to 100 × 100 ms, about 10 s, for the script to accept a connection. If it never
        // does, the constructor returns anyway and the tests fail on their requests.
        for (int tries = 0; tries < 100; tries++)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        g_camera.Kill();
    }

    [Fact]
    public void VideoInfoData_ShowsMainAndExtraStreams()
    {
        Assert.Equal(MAIN_VIDEO, Functions.VideoInfoData(g_host, "admin", "admin", 0));
        Assert.Equal("Encoder: H.264\r\nFPS: 15\r\nBit-Rate: 512\r\nResolução: 640x480\r\n", Functions.VideoInfoData(g_host, "admin", "admin", 1));
    }

    [Fact]
    public void SetFunction_ChangesFpsThatVideoInfoThenShows()
    {
        // The FPS read back as 12 shows that the script keeps the value it is sent.
        Assert.Equal("OK\r\n\r\n", GetRequest.SetFunction(g_host, "admin", "admin", "&Encode[0].MainFormat[0].Video.FPS=12"));
        Assert.Equal(MAIN_VIDEO.Replace("FPS: 25", "FPS: 12"), Functions.VideoInfoData(g_host, "admin", "admin", 0));
    }

    [Fact]
    public void SetFunction_WithWrongPasswordOrNoHostGivesErroConexaoAndChangesNothing()
    {
        // A wrong password and an empty host both give the same "ErroConexao" line. The read
        // afterwards shows the main stream still at 25 FPS.
        Assert.Equal("ErroConexao\r\n", GetRequest.SetFunction(g_host, "admin", "errada", "&Encode[0].MainFormat[0].Video.FPS=12"));
        Assert.Equal("ErroConexao\r\n", GetRequest.SetFunction("", "admin", "admin", "&Encode[0].MainFormat[0].Video.FPS=12"));
        Assert.Equal(MAIN_VIDEO, Functions.VideoInfoData(g_host, "admin", "admin", 0));
    }
}
