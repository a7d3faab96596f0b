/*
 * Tests the reconnection watchdog in two ways: end to end, by running the main form against a
 * missing file and then a real clip and reading the log Qx2Logger writes, and directly, by driving
 * a Reconexao with seeded Random and a simulated clock. The end-to-end test writes the config
 * before each run, while the unit test sets static ClassGlobals fields that stay set afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace JalneVo.Tests
{
    public class WatchdogTests
    {
        private static readonly string Logs = Path.Combine(Path.GetTempPath(), "jalnevo-watchdog-logs");

        private static string[] Settings()
        {
            // Three retries starting at 100 ms, growing by 1.5 and capped at 400, with no jitter
            // or minimum interval.
            return new[] { "WatchdogTickMs=100", "StaleFrameThresholdMs=3000", "FirstRetryDelayMs=100",
                           "BackoffMultiplier=1.5", "MaxRetryDelayMs=400", "MaxConsecutiveRetries=3",
                           "JitterMs=0", "MinReconnectIntervalMs=0", "CooldownAfterSuccessMs=60000", "Loop=0",
                           "LogEnabled=1", "LogDirectory=" + Logs };
        }

        [Fact]
        public void FailingSourceShowsSemSinalAndEndedStreamIsPlayedAgain()
        {
            // Deleting the log directory first keeps lines from earlier runs out of the counts
            // below.
            if (Directory.Exists(Logs)) Directory.Delete(Logs, true);
            Ui.WriteCfg(Settings());
            bool semSinal = false;
            Ui.RunMain(f => semSinal = f.OfType<QX2Player>().Any(p => Ui.Find<Label>(p, "lblSemSinal").Visible),
                       15000, "file:///nao/existe/camera.mp4");
            string log = File.ReadAllText(Qx2Logger.CurrentLogPath);
            Assert.True(semSinal, log);
            Assert.Equal(4, Regex.Matches(log, "tentativa \\d de reconexão").Count);
            Assert.Contains("Sem sinal após 3 tentativas", log);

            Ui.WriteCfg(Settings());
            Ui.RunMain(f => File.ReadAllText(Qx2Logger.CurrentLogPath).Contains("Vídeo de volta"),
                       15000, new Uri(Ui.Clip).AbsoluteUri);
            log = File.ReadAllText(Qx2Logger.CurrentLogPath);
            // Loop=0 means reaching the end of the real clip is handled as a failure, so retry 1
            // is scheduled after FirstRetryDelayMs.
            Assert.Contains("fim do stream: tentativa 1 de reconexão em 100 ms", log);
            Assert.Contains("Vídeo de volta após 1 tentativa(s)", log);
        }

        [Fact]
        public void DelayGrowsToTheCapWithJitterAndMinimumIntervalAndResetsAfterCooldown()
        {
            ClassGlobals.FirstRetryDelayMs = 300;
            ClassGlobals.BackoffMultiplier = 2.0;
            ClassGlobals.MaxRetryDelayMs = 1000;
            ClassGlobals.MaxConsecutiveRetries = 8;
            ClassGlobals.JitterMs = 0;
            ClassGlobals.MinReconnectIntervalMs = 0;
            ClassGlobals.CooldownAfterSuccessMs = 5000;
            var r = new Reconexao(new Random(1));
            var t0 = new DateTime(2026, 1, 1);
            var now = t0;
            // Each attempt fails as soon as it is made.
            Func<double> next = () =>
            {
                var at = r.Agendar(now);
                double ms = (at - now).TotalMilliseconds;
                now = at;
                return ms;
            };

            // Traced: 300, then 300×2=600, then 1200 capped to 1000, then capped again at 1000.
            Assert.Equal(new double[] { 300, 600, 1000, 1000 }, new[] { next(), next(), next(), next() });

            // Playing for less than the cool-down keeps the count; past it, the delay starts again.
            Assert.True(r.Avancou(now));
            // 4999 ms of playback is under the 5000 ms cool-down, so the count of 4 is kept;
            // exactly 5000 ms resets it.
            Assert.False(r.Avancou(now.AddMilliseconds(4999)));
            Assert.Equal(4, r.Tentativas);
            r.Avancou(now = now.AddMilliseconds(5000));
            Assert.Equal(0, r.Tentativas);
            Assert.Equal(300, next());

            ClassGlobals.JitterMs = 250;
            for (int i = 0; i < 50; i++)
            {
                r = new Reconexao(new Random(i));
                // A jitter of 250 around the 300 ms first delay must stay within 50 to 550 for
                // every seed tried.
                Assert.InRange(next(), 50, 550);
            }

            // A new attempt never comes sooner than MinReconnectIntervalMs after the previous one.
            ClassGlobals.JitterMs = 0;
            ClassGlobals.MinReconnectIntervalMs = 1500;
            r = new Reconexao(new Random(1));
            Assert.Equal(t0.AddMilliseconds(300), r.Agendar(t0));
            // The second delay of 600 would give t0+1000, but the previous attempt at t0+300 plus
            // the 1500 ms minimum gives t0+1800, the later one.
            Assert.Equal(t0.AddMilliseconds(1800), r.Agendar(t0.AddMilliseconds(400)));
        }
    }
}
