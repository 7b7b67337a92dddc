/*
 * Checks the Functions helpers on local inputs only: pinging a host, joining octets, parsing a
 * reply, and setting a control property from another thread.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using BriteTro;
using Xunit;

public class FunctionsTests
{
    [Fact]
    public void PingCamera_ReachesLoopbackButNotAnUnresolvableNameOrEmptyHost()
    {
        Assert.True(Functions.PingCamera("127.0.0.1:8080"));
        // A label over 63 characters can't be put in a DNS query, so no query leaves the machine
        Assert.False(Functions.PingCamera(new string('x', 64) + ".invalid"));
        Assert.False(Functions.PingCamera(""));
    }

    [Fact]
    public void TrataValor_JoinsValidOctetsAndRejectsEmptyOrOutOfRangeOnes()
    {
        Assert.Equal("192.168.1.10", Functions.TrataValor("192", "168", "1", "10"));
        Assert.Null(Functions.TrataValor("192", "", "1", "10"));
        // 255 is rejected in the fourth octet, so no address ending in .255 passes.
        Assert.Null(Functions.TrataValor("192", "168", "1", "255"));
    }

    [Fact]
    public void ParserRespostaAndExtractData_FindFieldPassErroOnAndMissAbsentStart()
    {
        // parserResposta finds the value after "key=" up to the end string. It returns
        // "ErroConexao" unchanged and throws when the key is absent. ExtractData takes the full
        // start string and returns null instead of throwing.
        Assert.Equal("12", Functions.parserResposta("a=12;", "a", ";"));
        Assert.Equal("25", Functions.parserResposta("x=1;b=25;", "b", ";"));
        Assert.Equal("ErroConexao", Functions.parserResposta("ErroConexao", "b", ";"));
        Assert.Throws<ArgumentOutOfRangeException>(() => Functions.parserResposta("x=1;", "b", ";"));
        Assert.Equal("25", Functions.ExtractData("x=1;b=25;", "b=", ";"));
        Assert.Null(Functions.ExtractData("x=1;", "b=", ";"));
    }

    [Fact]
    public void SetControlPropertyValue_FromWorkerThreadSetsPropertyWhateverItsCase()
    {
        // The form is shown so the label has a window handle for Invoke to use.
        using (Form form = new Form())
        {
            Label label = new Label();
            form.Controls.Add(label);
            form.Show();
            // The property name "tEXT" still sets Text, so the name is matched ignoring case.
            Thread worker = new Thread(() => Functions.SetControlPropertyValue(label, "tEXT", "Pronto"));
            worker.Start();
            // The worker's Invoke waits for this thread, the control's, to pump its messages
            Stopwatch clock = Stopwatch.StartNew();
            // Capped at 5 s so a stuck Invoke fails the assertion instead of hanging the run.
            while (worker.IsAlive && clock.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.Equal("Pronto", label.Text);
        }
    }
}
