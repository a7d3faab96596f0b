/*
 * Covers Qx2Logger's level filter, size-based rollover with a file limit, close and delete. It
 * also walks the dialog's log-clearing confirmation, then turns logging off and saves a new
 * folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JalneVo.Tests
{
    public class LogTests
    {
        private static string NewFolder(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            return dir;
        }

        [Fact]
        public void LoggerDropsLowerLevelsRollsOverKeepsMaxFilesAndDeletesAll()
        {
            string dir = NewFolder("jalnevo-logger");
            // Per the assertions: Info is dropped at Warn, three files are kept, and each stays
            // within 2048 bytes plus one line.
            Qx2Logger.Init(dir, "player", 2048, 3, LogLevel.Warn);
            Qx2Logger.Info("descartada");
            // A hundred lines of about 70 characters is far more than three 2048-byte files hold,
            // so older files must be deleted.
            for (int i = 0; i < 100; i++) Qx2Logger.Warn("linha " + i + new string('x', 60));
            Qx2Logger.FlushNow();

            var files = Directory.GetFiles(dir, "*.log");
            Assert.Equal(3, files.Length);
            Assert.Contains(Qx2Logger.CurrentLogPath, files);
            Assert.All(files, f => Assert.InRange(new FileInfo(f).Length, 1, 2048 + 100));
            Assert.Contains("[Warn] linha 99", File.ReadAllText(Qx2Logger.CurrentLogPath));
            Assert.DoesNotContain(files, f => File.ReadAllText(f).Contains("descartada"));

            Qx2Logger.Close();
            // After Close, writes are dropped, while CurrentLogPath still names the last file.
            Qx2Logger.Warn("depois de fechar");
            Assert.DoesNotContain("depois de fechar", File.ReadAllText(Qx2Logger.CurrentLogPath));
            Qx2Logger.DeleteAllLogs();
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void DialogClearsLogsOnlyAfterConfirmationAndSwitchesLoggingOff()
        {
            string dir = NewFolder("jalnevo-dialog-logs");
            Qx2Logger.Init(dir);
            Qx2Logger.Info("antes de limpar");
            Ui.WriteCfg("LogEnabled=1", "LogDirectory=" + dir);
            int step = 0, ticks = 0;
            bool keptOnNo = false;
            using (var dlg = new FrmPlayerConfig())
            {
                Ui.Run(() => dlg.ShowDialog(), f =>
                {
                    // Found by title: "Limpar logs" is the confirmation and "Logs" the message
                    // that follows it.
                    var box = f.FirstOrDefault(x => x.Text == "Limpar logs" || x.Text == "Logs");
                    if (!dlg.Visible || ++ticks < 2) return false;
                    // One action per tick. Answering No keeps the single file; answering Yes
                    // deletes it and the "Logs" message is closed; then logging is turned off
                    // under a new folder and saved.
                    switch (step)
                    {
                        case 0: Ui.Click(dlg, "btnLimparLog"); step++; break;
                        // Setting DialogResult on a modal window closes it with that answer.
                        case 1: if (box != null) { box.DialogResult = DialogResult.No; step++; } break;
                        case 2:
                            if (box != null) break;
                            keptOnNo = Directory.GetFiles(dir).Length == 1;
                            Ui.Click(dlg, "btnLimparLog");
                            step++;
                            break;
                        case 3: if (box != null) { box.DialogResult = DialogResult.Yes; step++; } break;
                        case 4: if (box != null && box.Text == "Logs") { box.Close(); step++; } break;
                        case 5:
                            if (box != null) break;
                            Ui.Find<CheckBox>(dlg, "chkDisableLog").Checked = true;
                            Ui.Find<TextBox>(dlg, "txtLogDir").Text = dir + "-novo";
                            Ui.Click(dlg, "btnSalvar");
                            step++;
                            break;
                    }
                    return false;
                }, 15000);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }

            Assert.True(keptOnNo);
            Assert.Empty(Directory.GetFiles(dir));
            var cfg = File.ReadAllLines(Ui.CfgPath);
            Assert.Contains("LogEnabled=0", cfg);
            Assert.Contains("LogDirectory=" + dir + "-novo", cfg);
            Qx2Logger.Close();
        }
    }
}
