/*
 * Runs the program's Main end to end. It checks local playback, looping from the second argument,
 * the file picker when there is no argument, the error for a missing file, and an HTTP stream
 * played with the low-latency profile and saved network settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace JalneVo.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void LocalFilePlaysAndTimeAdvances()
        {
            long time = -1;
            Ui.RunMain(f => (time = Ui.Time(f)) > 500, 15000, Ui.Clip);
            Assert.True(time > 500, "time " + time);
        }

        [Fact]
        public void SecondArgumentTurnsLoopOnOrOff()
        {
            Ui.WriteCfg("Loop=0");
            // With Loop=0 saved, only " TRUE " must loop; "sim" leaves looping off.
            foreach (var arg in new[] { " TRUE ", "sim" })
            {
                long max = 0;
                bool replayed = false;
                Ui.RunMain(f =>
                {
                    long t = Ui.Time(f);
                    // A replay is seen when time falls more than 500 ms below its maximum after
                    // passing 1000 ms.
                    if (max > 1000 && t >= 0 && t < max - 500) replayed = true;
                    if (t > max) max = t;
                    return replayed;
                }, 6000, Ui.Clip, arg);
                Assert.True(max > 1000, arg + ": played up to " + max);
                Assert.Equal(arg == " TRUE ", replayed);
            }
        }

        [Fact]
        public void NoArgumentAsksForTheVideoAndCancelEndsWithoutWindow()
        {
            bool asked = false, player = false;
            Ui.RunMain(f =>
            {
                player |= f.OfType<QX2Player>().Any();
                var dlg = f.FirstOrDefault(x => x.Text == "Selecione um vídeo");
                if (dlg == null) return false;
                asked = true;
                // Returning true closes the picker, which cancels it; no player window may appear.
                return true;
            }, 10000);
            Assert.True(asked);
            Assert.False(player);
        }

        [Fact]
        public void MissingFileShowsErrorAndEnds()
        {
            bool shown = false, player = false;
            Ui.RunMain(f =>
            {
                player |= f.OfType<QX2Player>().Any();
                // The error shows in a window titled QX2Player, and no player window opens.
                return shown = f.Any(x => x.Text == "QX2Player");
            }, 10000, "/nao/existe/video.mp4");
            Assert.True(shown);
            Assert.False(player);
        }

        [Fact]
        public void StreamPlaysWithLowLatencyProfileAndSavedNetworkSettings()
        {
            string logs = Path.Combine(Path.GetTempPath(), "jalnevo-stream-logs");
            Ui.WriteCfg("NetworkCachingMs=321", "RtspOverTcp=0", "Fps=0", "Scale=0.5", "Loop=0",
                        "LogEnabled=1", "LogDirectory=" + logs);
            // Binding port 0 yields a free port, which is released for HttpListener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var clip = File.ReadAllBytes(Ui.Clip);
            // A background thread serves the whole clip for each request until the listener stops;
            // errors thrown when it stops are swallowed.
            new Thread(() =>
            {
                while (http.IsListening)
                {
                    try
                    {
                        var ctx = http.GetContext();
                        ctx.Response.ContentType = "video/mp4";
                        ctx.Response.ContentLength64 = clip.Length;
                        ctx.Response.OutputStream.Write(clip, 0, clip.Length);
                        ctx.Response.Close();
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();

            long time = -1;
            try { Ui.RunMain(f => (time = Ui.Time(f)) > 500, 15000, "http://127.0.0.1:" + port + "/clip.mp4"); }
            finally { http.Stop(); }

            Assert.True(time > 500, "time " + time);
            string log = File.ReadAllText(Qx2Logger.CurrentLogPath);
            // A URL gives BaixaLatencia, Fps=0 logs as empty, and the saved caching, transport and
            // scale reach the log.
            Assert.Contains("perfil BaixaLatencia, rtspTcp=False, caching=321 ms, fps=, escala=0.5, loop=False", log);
        }
    }
}
