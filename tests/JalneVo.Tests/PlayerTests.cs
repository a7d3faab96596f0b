using System.Linq;
using System.Windows.Forms;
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
            foreach (var arg in new[] { " TRUE ", "sim" })
            {
                long max = 0;
                bool replayed = false;
                Ui.RunMain(f =>
                {
                    long t = Ui.Time(f);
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
                return shown = f.Any(x => x.Text == "QX2Player");
            }, 10000, "/nao/existe/video.mp4");
            Assert.True(shown);
            Assert.False(player);
        }
    }
}
