using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Vlc.DotNet.Forms;

namespace JalneVo
{
    /// <summary>
    /// Janela principal: toca um arquivo local ou um stream no VlcControl com as configurações salvas.
    /// </summary>
    public class QX2Player : Form
    {
        private IContainer components;
        private VlcControl vlcControl;

        private readonly Uri _uri;
        private readonly VlcPerfil _perfil;
        private readonly bool _loop;

        /// <param name="path">Arquivo local ou URL de stream (rtsp, http, udp...).</param>
        /// <param name="loop">"Repetir" ou null.</param>
        public QX2Player(string path, string loop)
        {
            InitializeComponent();
            ClassGlobals.Load();

            bool stream = Program.IsUrl(path);
            _uri = stream ? new Uri(path) : new Uri(Path.GetFullPath(path));
            _perfil = stream ? VlcPerfil.BaixaLatencia : VlcPerfil.Estavel;
            _loop = loop != null || ClassGlobals.Loop;
            Text = "QX2Player - " + path;

            Shown += (s, e) => Tocar();
            FormClosing += (s, e) => vlcControl.Stop();
        }

        /// <summary>
        /// Opções do player inteiro: as do perfil e as chaves das configurações que o perfil não traz.
        /// </summary>
        private string[] OpcoesPlayer()
        {
            var o = new List<string>(VlcPlayerHelper.ExtraPlayerOptions(_perfil, ClassGlobals.SemAudio));
            if (ClassGlobals.DropLateFrames && !o.Contains("--drop-late-frames")) o.Add("--drop-late-frames");
            if (ClassGlobals.SkipFrames && !o.Contains("--skip-frames")) o.Add("--skip-frames");
            if (ClassGlobals.ClockJitterZero) o.Add("--clock-jitter=0");
            if (ClassGlobals.ClockSynchroZero) o.Add("--clock-synchro=0");
            o.Add(ClassGlobals.HardwareDecode ? "--avcodec-hw=any" : "--avcodec-hw=none");
            return o.ToArray();
        }

        private void Tocar()
        {
            if (vlcControl.VlcMediaplayerOptions == null) vlcControl.VlcMediaplayerOptions = OpcoesPlayer();
            // Fps 0 e Scale -1 significam automático.
            VlcPlayerHelper.PlayWithProfile(vlcControl, _uri, _perfil,
                                            ClassGlobals.RtspOverTcp,
                                            ClassGlobals.NetworkCachingMs,
                                            ClassGlobals.Fps > 0 ? ClassGlobals.Fps : (int?)null,
                                            ClassGlobals.Scale > 0 ? ClassGlobals.Scale : (double?)null,
                                            _loop);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.vlcControl = new VlcControl();
            this.SuspendLayout();
            // 
            // vlcControl
            // 
            this.vlcControl.BackColor = Color.Black;
            this.vlcControl.Dock = DockStyle.Fill;
            this.vlcControl.Location = new Point(0, 0);
            this.vlcControl.Name = "vlcControl";
            this.vlcControl.Size = new Size(800, 450);
            this.vlcControl.TabIndex = 0;
            // 
            // QX2Player
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.vlcControl);
            this.Name = "QX2Player";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "QX2Player";
            this.ResumeLayout(false);
        }
    }
}
