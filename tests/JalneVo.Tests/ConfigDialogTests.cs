/*
 * Drives FrmPlayerConfig through its buttons on the window thread. It is opened from the running
 * player's menu to save a changed value, and on its own to reset to defaults and cancel. Saved
 * values out of the controls' range appear clamped.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Vlc.DotNet.Forms;
using Xunit;

namespace JalneVo.Tests
{
    public class ConfigDialogTests
    {
        private static decimal Value(Form dlg, string name)
        {
            return Ui.Find<NumericUpDown>(dlg, name).Value;
        }

        [Fact]
        public void DialogFromPlayerShowsSavedValuesAndSalvarPlaysAgainWithThem()
        {
            Ui.WriteCfg("NetworkCachingMs=20000", "BackoffMultiplier=5", "Fps=12", "Loop=0", "LogEnabled=0");
            VlcControl first = null;
            decimal[] shown = null;
            int ticks = 0;
            bool replayed = false;
            Ui.RunMain(f =>
            {
                var player = f.OfType<QX2Player>().Single();
                var ctrl = player.Controls.OfType<VlcControl>().Single();
                var dlg = f.OfType<FrmPlayerConfig>().SingleOrDefault();
                if (first == null && ctrl.Time > 300)
                {
                    first = ctrl;
                    // The menu item is clicked through BeginInvoke, so the modal dialog it opens
                    // does not block this check callback.
                    player.BeginInvoke((MethodInvoker)(() => player.ContextMenuStrip.Items[0].PerformClick()));
                }
                // The dialog reads the settings when it is first shown: a tick later they stand.
                else if (dlg != null && dlg.Visible && shown == null && ++ticks == 2)
                {
                    // Records what the dialog shows, then changes Fps and saves.
                    shown = new[] { Value(dlg, "numCaching"), Value(dlg, "numBackoffMult"), Value(dlg, "numFps") };
                    Ui.Find<NumericUpDown>(dlg, "numFps").Value = 20;
                    Ui.Click(dlg, "btnSalvar");
                }
                // Succeeds once the dialog is gone and a new VlcControl instance has played past
                // 300 ms.
                return replayed = dlg == null && ctrl != first && ctrl.Time > 300;
            }, 20000, Ui.Clip);

            // The saved 20000 and 5 appear clamped as 10000 and 3, and saving writes the clamped
            // caching value back.
            Assert.Equal(new decimal[] { 10000, 3, 12 }, shown);
            Assert.True(replayed);
            Assert.Contains("Fps=20", File.ReadAllLines(Ui.CfgPath));
            ClassGlobals.Load();
            Assert.Equal(20, ClassGlobals.Fps);
            Assert.Equal(10000, ClassGlobals.NetworkCachingMs);
        }

        [Fact]
        public void PadraoResetsTheControlsAndCancelarWritesNothing()
        {
            Ui.WriteCfg("NetworkCachingMs=900", "Scale=1.5", "SemAudio=0", "Fps=30", "JitterMs=10");
            var before = File.ReadAllText(Ui.CfgPath);
            var names = new[] { "numCaching", "numScale", "numFps", "numJitter" };
            decimal[] shown = null, reset = null;
            bool semAudio = false;
            int ticks = 0;
            using (var dlg = new FrmPlayerConfig())
            {
                Ui.Run(() => dlg.ShowDialog(), f =>
                {
                    // Waits one tick after the dialog becomes visible, until its controls hold the
                    // loaded values.
                    if (!dlg.Visible || ++ticks < 2) return false;
                    if (shown == null)
                    {
                        shown = names.Select(n => Value(dlg, n)).ToArray();
                        Ui.Click(dlg, "btnPadrao");
                    }
                    else if (reset == null)
                    {
                        reset = names.Select(n => Value(dlg, n)).ToArray();
                        semAudio = Ui.Find<CheckBox>(dlg, "chkSemAudio").Checked;
                        Ui.Click(dlg, "btnCancelar");
                    }
                    return false;
                }, 10000);
                Assert.Equal(DialogResult.Cancel, dlg.DialogResult);
            }

            Assert.Equal(new decimal[] { 900, 1.5m, 30, 10 }, shown);
            // The defaults are 500 ms caching, scale -1, 15 fps and 250 ms jitter, with sound off.
            Assert.Equal(new decimal[] { 500, -1, 15, 250 }, reset);
            Assert.True(semAudio);
            // Cancel leaves the file byte for byte as it was.
            Assert.Equal(before, File.ReadAllText(Ui.CfgPath));
        }
    }
}
