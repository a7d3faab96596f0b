/*
 * Checks ClassGlobals.Load against the real player.cfg. With no file, Load writes the current
 * values; otherwise it parses key=value lines by the rules the asserts pin down.
 */
using System.IO;
using Xunit;

namespace JalneVo.Tests
{
    public class ClassGlobalsTests
    {
        [Fact]
        public void LoadWritesTheFileOnFirstRunAndReadsItBackByItsRules()
        {
            File.Delete(Ui.CfgPath);
            ClassGlobals.Fps = 24;
            ClassGlobals.MaxRetryDelayMs = 10000;
            ClassGlobals.Load();
            Assert.Contains("Fps=24", File.ReadAllLines(Ui.CfgPath));

            // Ignored: lines that start with #, blank lines, lines without a key or without =, and
            // unknown keys. Keys and values are trimmed. TRUE and 1 count as true, yes does not. A
            // bad number keeps the earlier value, and a value may itself contain =.
            Ui.WriteCfg("# Fps=1", "", "Fps 2", "=3", "Desconhecida=4", "  Fps = 30  ",
                        "Loop=TRUE", "SemAudio=yes", "HardwareDecode=1", "DropLateFrames=0",
                        "BackoffMultiplier=2.5", "MaxRetryDelayMs=abc", "Scale=-1",
                        "Scale=x", "LogDirectory=/tmp/a=b");
            ClassGlobals.Load();
            Assert.Equal(30, ClassGlobals.Fps);
            Assert.True(ClassGlobals.Loop);
            Assert.False(ClassGlobals.SemAudio);
            Assert.True(ClassGlobals.HardwareDecode);
            Assert.False(ClassGlobals.DropLateFrames);
            Assert.Equal(2.5, ClassGlobals.BackoffMultiplier);
            Assert.Equal(10000, ClassGlobals.MaxRetryDelayMs);
            Assert.Equal(-1, ClassGlobals.Scale);
            Assert.Equal("/tmp/a=b", ClassGlobals.LogDirectory);

            Ui.WriteCfg("LogDirectory=  ");
            ClassGlobals.Load();
            // A blank LogDirectory falls back to QX2PlayerLogs under the temp folder.
            Assert.Equal(Path.Combine(Path.GetTempPath(), "QX2PlayerLogs"), ClassGlobals.LogDirectory);
        }
    }
}
