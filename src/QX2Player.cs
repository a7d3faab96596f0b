/*
 * Plays a local file or network stream in a VlcControl that fills the window, and keeps it
 * playing. A window timer polls the playback time. Reconectar runs when the time stops changing
 * for StaleFrameThresholdMs, when libvlc reports an error, or when a stream ends: it stops the
 * player and asks Reconexao when to retry, and the first tick after that moment calls Tocar again.
 * libvlc events are marshalled with BeginInvoke, so the watchdog fields change only on the window
 * thread. Saving the settings dialog reopens the log, builds a new VlcControl with the new
 * player-wide options and plays from the start.
 */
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
    /// Janela principal: toca um arquivo local ou um stream no VlcControl com as configurações salvas,
    /// vigia a reprodução e reconecta o que parar.
    /// </summary>
    public class QX2Player : Form
    {
        private IContainer components;
        private VlcControl vlcControl;
        private Label lblSemSinal;
        private ContextMenuStrip menuPlayer;
        private ToolStripMenuItem mnuConfiguracoes;
        /// <summary>
        /// Ticks on the window thread; Tocar sets its interval from WatchdogTickMs each time it
        /// runs.
        /// </summary>
        private Timer timerWatchdog;

        /// <summary>
        /// Absolute source URI: the URL as given for a stream, or the full path of a local file, so
        /// a relative path resolves against the current directory.
        /// </summary>
        private readonly Uri _uri;
        /// <summary>
        /// BaixaLatencia for streams and Estavel for files. It is chosen once and kept across every
        /// reconnect and every new control.
        /// </summary>
        private readonly VlcPerfil _perfil;
        private readonly bool _stream;
        /// <summary>
        /// Only whether this is null matters here; any non-null value turns looping on.
        /// </summary>
        private readonly string _loop;
        /// <summary>
        /// Keeps the retry count and the last scheduled retry for the whole life of the window,
        /// across new controls too.
        /// </summary>
        private readonly Reconexao _reconexao = new Reconexao(new Random());

        // Estado do watchdog (só na thread da janela).
        private bool _deveTocar;
        /// <summary>
        /// Set while a retry is pending. Reconectar ignores further failures until the tick clears
        /// it and plays again.
        /// </summary>
        private DateTime? _reconectarEm;
        private DateTime _ultimoAvanco;
        /// <summary>
        /// Reset to -1 by each Tocar, so the first positive time that a tick sees counts as an
        /// advance.
        /// </summary>
        private long _ultimoTime;

        /// <param name="path">Arquivo local ou URL de stream (rtsp, http, udp...).</param>
        /// <param name="loop">"Repetir" ou null.</param>
        public QX2Player(string path, string loop)
        {
            // Runs first because NovoVlcControl attaches menuPlayer and reorders lblSemSinal, and
            // both are created here.
            InitializeComponent();
            // Settings are loaded before IniciarLog and OpcoesPlayer read them.
            ClassGlobals.Load();
            IniciarLog();

            _stream = Program.IsUrl(path);
            _uri = _stream ? new Uri(path) : new Uri(Path.GetFullPath(path));
            _perfil = _stream ? VlcPerfil.BaixaLatencia : VlcPerfil.Estavel;
            _loop = loop;
            Text = "QX2Player - " + path;
            // Comes after _perfil is set, because OpcoesPlayer reads the profile.
            NovoVlcControl();

            // Playback starts at Shown, when the form's handle exists, so NaJanela can marshal
            // libvlc events instead of dropping them.
            Shown += (s, e) => Tocar();
            FormClosing += QX2Player_FormClosing;
        }

        /// <summary>O log segue as configurações: aberto em LogDirectory quando LogEnabled, senão fechado.</summary>
        private static void IniciarLog()
        {
            // Closing first means a reload after the settings are saved never leaves the previous
            // log open. With LogEnabled false the log simply stays closed.
            Qx2Logger.Close();
            if (ClassGlobals.LogEnabled) Qx2Logger.Init(ClassGlobals.LogDirectory);
        }

        /// <summary>
        /// Opções do player inteiro: as do perfil e as chaves das configurações que o perfil não traz.
        /// </summary>
        private string[] OpcoesPlayer()
        {
            // Profile options come first, and settings add only what is missing. For example,
            // Mosaico with sound off already brings --drop-late-frames and --skip-frames, so these
            // two checks add nothing.
            var o = new List<string>(VlcPlayerHelper.ExtraPlayerOptions(_perfil, ClassGlobals.SemAudio));
            if (ClassGlobals.DropLateFrames && !o.Contains("--drop-late-frames")) o.Add("--drop-late-frames");
            if (ClassGlobals.SkipFrames && !o.Contains("--skip-frames")) o.Add("--skip-frames");
            if (ClassGlobals.ClockJitterZero) o.Add("--clock-jitter=0");
            if (ClassGlobals.ClockSynchroZero) o.Add("--clock-synchro=0");
            // Exactly one of the two hardware-decoding values is always added.
            o.Add(ClassGlobals.HardwareDecode ? "--avcodec-hw=any" : "--avcodec-hw=none");
            return o.ToArray();
        }

        /// <summary>
        /// As opções do player valem desde o primeiro Play do controle, por isso cada mudança delas
        /// pede um VlcControl novo.
        /// </summary>
        private void NovoVlcControl()
        {
            // The old control is removed and disposed only after the new one is in place.
            // Disposing it stops its player and frees its libvlc instance.
            var antigo = vlcControl;
            vlcControl = new VlcControl
            {
                BackColor = Color.Black,
                ContextMenuStrip = menuPlayer,
                Dock = DockStyle.Fill,
                Name = "vlcControl",
                VlcMediaplayerOptions = OpcoesPlayer()
            };
            // O libvlc chama os eventos nas suas próprias threads.
            vlcControl.EncounteredError += (s, e) => NaJanela(() =>
            {
                Qx2Logger.Error("Erro do VLC ao tocar " + _uri);
                Reconectar("erro do VLC");
            });
            vlcControl.EndReached += (s, e) => NaJanela(() =>
            {
                // Um arquivo local que termina (sem loop) só para; um stream que termina é reconectado.
                if (_stream) Reconectar("fim do stream");
                else _deveTocar = false;
            });
            Controls.Add(vlcControl);
            // Keeps the "Sem sinal" label in front of the newly added video control, so it covers
            // the video whenever it is visible.
            lblSemSinal.BringToFront();
            if (antigo != null)
            {
                Controls.Remove(antigo);
                antigo.Dispose();
            }
        }

        private void NaJanela(Action acao)
        {
            // Events that arrive before the handle exists or after disposal are dropped.
            // BeginInvoke only queues the action, so the libvlc thread never waits on the window.
            if (!IsDisposed && IsHandleCreated) BeginInvoke(acao);
        }

        private void Tocar()
        {
            // Either the second argument or the Loop setting turns looping on.
            bool loop = _loop != null || ClassGlobals.Loop;
            // Fps 0 e Scale -1 significam automático.
            int? fps = ClassGlobals.Fps > 0 ? ClassGlobals.Fps : (int?)null;
            // For example, Scale=0.5 passes 0.5 on, while -1 or 0 gives null.
            double? scale = ClassGlobals.Scale > 0 ? ClassGlobals.Scale : (double?)null;
            // Null values format as empty text, so Fps=0 logs as "fps=".
            Qx2Logger.Info(string.Format("Tocando {0}: perfil {1}, rtspTcp={2}, caching={3} ms, fps={4}, escala={5}, loop={6}; opções do player: {7}",
                                         _uri, _perfil, ClassGlobals.RtspOverTcp, ClassGlobals.NetworkCachingMs,
                                         fps, scale, loop, string.Join(" ", vlcControl.VlcMediaplayerOptions)));
            // The state is reset before playing, so the stall timer counts from now and a source
            // that never starts is still caught.
            _deveTocar = true;
            _ultimoTime = -1;
            _ultimoAvanco = DateTime.Now;
            // Math.Max keeps the interval at 1 ms or more, because the Windows Forms timer rejects
            // zero or negative intervals.
            timerWatchdog.Interval = Math.Max(1, ClassGlobals.WatchdogTickMs);
            timerWatchdog.Start();
            VlcPlayerHelper.PlayWithProfile(vlcControl, _uri, _perfil, ClassGlobals.RtspOverTcp,
                                            ClassGlobals.NetworkCachingMs, fps, scale, loop);
        }

        /// <summary>Para e agenda a próxima tentativa com o mesmo source e as mesmas opções.</summary>
        private void Reconectar(string motivo)
        {
            // Only one retry is pending at a time. Failures while playback is not expected, such
            // as a local file that ended or an already stopped player, are ignored.
            if (_reconectarEm.HasValue || !_deveTocar) return;
            _deveTocar = false;
            var agora = DateTime.Now;
            // Agendar increments Tentativas first, so the first failure logs attempt 1.
            _reconectarEm = _reconexao.Agendar(agora);
            Qx2Logger.Warn(string.Format("{0}: tentativa {1} de reconexão em {2:0} ms",
                                         motivo, _reconexao.Tentativas, (_reconectarEm.Value - agora).TotalMilliseconds));
            // The label appears once, when Tentativas first exceeds MaxConsecutiveRetries; with 5,
            // that is the sixth failure. Retries continue at MaxRetryDelayMs.
            if (_reconexao.SemSinal && !lblSemSinal.Visible)
            {
                lblSemSinal.Visible = true;
                Qx2Logger.Warn("Sem sinal após " + ClassGlobals.MaxConsecutiveRetries + " tentativas");
            }
            // Stop comes after the state is set, so any error or end event it triggers finds
            // _deveTocar false and is ignored.
            vlcControl.Stop();
        }

        private void timerWatchdog_Tick(object sender, EventArgs e)
        {
            var agora = DateTime.Now;
            if (_reconectarEm.HasValue)
            {
                // Waits until the retry is due. Tocar then sets _deveTocar again and restarts the
                // stall clock.
                if (agora < _reconectarEm.Value) return;
                _reconectarEm = null;
                Tocar();
                return;
            }
            if (!_deveTocar) return;

            // Time is -1 without a player and 0 before the first frame; neither counts as an
            // advance.
            long time = vlcControl.Time;
            if (time > 0 && time != _ultimoTime)
            {
                _ultimoTime = time;
                _ultimoAvanco = agora;
                // Avancou is true only on the first advance after a failure. With Tentativas above
                // zero that means recovery, so the label is hidden; on the very first play nothing
                // is logged.
                if (_reconexao.Avancou(agora) && _reconexao.Tentativas > 0)
                {
                    lblSemSinal.Visible = false;
                    Qx2Logger.Info("Vídeo de volta após " + _reconexao.Tentativas + " tentativa(s)");
                }
            }
            else if ((agora - _ultimoAvanco).TotalMilliseconds >= ClassGlobals.StaleFrameThresholdMs)
            {
                // Measured from _ultimoAvanco. For example, with a 5000 ms threshold and 1000 ms
                // ticks, a frozen picture is caught on about the fifth tick.
                Reconectar("imagem parada");
            }
        }

        private void mnuConfiguracoes_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmPlayerConfig())
            {
                // Cancel, or any result other than OK, leaves the current playback untouched.
                if (frm.ShowDialog(this) != DialogResult.OK) return;
            }
            // Toca de novo do início, com as opções novas.
            IniciarLog();
            Qx2Logger.Info("Configurações salvas");
            // Drops any pending retry, so the watchdog cannot call Tocar a second time after this
            // replay.
            _reconectarEm = null;
            // Player-wide options take effect only at the first Play, so new settings need a new
            // control.
            NovoVlcControl();
            Tocar();
        }

        private void QX2Player_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer stops first, so no tick can restart playback while the window closes.
            timerWatchdog.Stop();
            vlcControl.Stop();
            Qx2Logger.Info("Player fechado");
            Qx2Logger.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the menu and the timer. The VlcControl sits in Controls and is
            // disposed with the form's child controls.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblSemSinal = new Label();
            this.menuPlayer = new ContextMenuStrip(this.components);
            this.mnuConfiguracoes = new ToolStripMenuItem();
            this.timerWatchdog = new Timer(this.components);
            this.menuPlayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSemSinal
            // 
            this.lblSemSinal.BackColor = Color.Black;
            this.lblSemSinal.ContextMenuStrip = this.menuPlayer;
            this.lblSemSinal.Dock = DockStyle.Fill;
            this.lblSemSinal.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold);
            this.lblSemSinal.ForeColor = Color.White;
            this.lblSemSinal.Name = "lblSemSinal";
            this.lblSemSinal.TabIndex = 1;
            this.lblSemSinal.Text = "Sem sinal";
            this.lblSemSinal.TextAlign = ContentAlignment.MiddleCenter;
            this.lblSemSinal.Visible = false;
            // 
            // menuPlayer
            // 
            this.menuPlayer.Items.AddRange(new ToolStripItem[] { this.mnuConfiguracoes });
            this.menuPlayer.Name = "menuPlayer";
            this.menuPlayer.Size = new Size(161, 26);
            // 
            // mnuConfiguracoes
            // 
            this.mnuConfiguracoes.Name = "mnuConfiguracoes";
            this.mnuConfiguracoes.Size = new Size(160, 22);
            this.mnuConfiguracoes.Text = "Configurações...";
            this.mnuConfiguracoes.Click += new EventHandler(this.mnuConfiguracoes_Click);
            // 
            // timerWatchdog
            // 
            this.timerWatchdog.Interval = 1000;
            this.timerWatchdog.Tick += new EventHandler(this.timerWatchdog_Tick);
            // 
            // QX2Player
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(800, 450);
            this.ContextMenuStrip = this.menuPlayer;
            this.Controls.Add(this.lblSemSinal);
            this.Name = "QX2Player";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "QX2Player";
            this.menuPlayer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
