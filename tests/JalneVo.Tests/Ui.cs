using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Vlc.DotNet.Forms;
using Xunit;

// ClassGlobals, Qx2Logger and player.cfg are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalneVo.Tests
{
    internal static class Ui
    {
        public static readonly string Clip = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "clip.mp4");

        public static readonly string CfgPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QX2Box", "player.cfg");

        /// <summary>
        /// Runs start (which shows windows and returns when they close) on this thread. Every 100 ms
        /// check sees the open windows; they are all closed once it returns true, or after timeoutMs.
        /// </summary>
        public static void Run(Action start, Func<Form[], bool> check, int timeoutMs)
        {
            var deadline = DateTime.Now.AddMilliseconds(timeoutMs);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var forms = Application.OpenForms.Cast<Form>().ToArray();
                if (!check(forms) && DateTime.Now < deadline) return;
                timer.Stop();
                foreach (var f in forms.Reverse()) f.Close();
            };
            timer.Start();
            try { start(); }
            finally { timer.Dispose(); }
        }

        /// <summary>Runs JalneVo's Main with args as the program starts it.</summary>
        public static void RunMain(Func<Form[], bool> check, int timeoutMs, params string[] args)
        {
            Run(() => typeof(QX2Player).Assembly.EntryPoint.Invoke(null, new object[] { args }), check, timeoutMs);
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Presses a button later, so that a modal window it opens does not block check.</summary>
        public static void Click(Form form, string button)
        {
            form.BeginInvoke((Action)(() => Find<Button>(form, button).PerformClick()));
        }

        /// <summary>The playing time of the player's VlcControl, -1 without a player.</summary>
        public static long Time(Form[] forms)
        {
            var ctrl = forms.OfType<QX2Player>().SelectMany(p => p.Controls.OfType<VlcControl>()).FirstOrDefault();
            return ctrl == null ? -1 : ctrl.Time;
        }

        public static void WriteCfg(params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(CfgPath));
            File.WriteAllLines(CfgPath, lines);
        }
    }
}
