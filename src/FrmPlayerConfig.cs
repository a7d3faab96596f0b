/*
 * Implements a modal dialog for editing the player's stored settings: stream transport and
 * decoding options, render values, watchdog and reconnect timing, and the log folder. Each control
 * maps one-to-one to a static property of ClassGlobals. When the form is first shown, Carregar
 * reads those properties into the controls and clamps each number to its control's range. Salvar
 * writes them back and calls ClassGlobals.Save, but only when Salvar is clicked; Cancel and Padrão
 * leave the stored values untouched. The log buttons work directly on Qx2Logger and on the file
 * system and do not wait for Salvar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalneVo
{
    /// <summary>
    /// Dialog window; callers read DialogResult to learn whether the settings were saved (OK) or
    /// discarded (Cancel).
    /// </summary>
    public class FrmPlayerConfig : Form
    {
        /// <summary>
        /// Container that owns toolTip1, so Dispose releases the tooltip with the form.
        /// </summary>
        private IContainer components;
        private CheckBox chkRtspTcp;
        private CheckBox chkLoop;
        private CheckBox chkHwDecode;
        private CheckBox chkSemAudio;
        private NumericUpDown numCaching;
        private NumericUpDown numFps;
        private NumericUpDown numScale;
        private Button btnSalvar;
        private Button btnCancelar;
        private Button btnPadrao;
        private Label lblCaching;
        private Label lblFps;
        private Label lblScale;
        private Label label1;
        private CheckBox chkDropLateFrames;
        private CheckBox chkSkipFrames;
        private CheckBox chkClockJitterZero;
        private CheckBox chkClockSynchroZero;
        private NumericUpDown numWatchdogTick;
        private Label label2;
        private NumericUpDown numStaleMs;
        private Label label3;
        private NumericUpDown numFirstDelay;
        private Label label4;
        private NumericUpDown numBackoffMult;
        private Label label5;
        private NumericUpDown numCooldown;
        private Label label6;
        private NumericUpDown numMaxRetries;
        private Label label7;
        private NumericUpDown numJitter;
        private Label label8;
        private NumericUpDown numMaxDelay;
        private Label label9;
        private GroupBox groupBox1;
        private ToolTip toolTip1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Button btnLimparLog;
        private CheckBox chkDisableLog;
        private TextBox txtLogDir;
        private Button btnBrowseLogDir;
        private Button btnAbrirLogPasta;
        private Button btnAbrirLog;
        private Label label10;

        /// <summary>
        /// Builds the controls, defers loading of the stored values until the form is shown, and
        /// attaches a help tooltip to each option.
        /// </summary>
        public FrmPlayerConfig()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            // Loading waits for Shown, which comes after InitializeComponent has set the designer
            // defaults, so the stored values replace those defaults rather than the other way
            // round.
            Shown += (s, e) => Carregar();

            if (toolTip1 == null) toolTip1 = new ToolTip { AutoPopDelay = 8000, InitialDelay = 400, ReshowDelay = 100, ShowAlways = true };
            toolTip1.SetToolTip(chkRtspTcp, "Usa RTSP sobre TCP; mais estável em redes com perda/jitter.");
            toolTip1.SetToolTip(chkLoop, "Repete mídia sob demanda (VOD). Não recomendado para live.");
            toolTip1.SetToolTip(chkHwDecode, "Habilita decodificação por hardware (DXVA2) para reduzir CPU.");
            toolTip1.SetToolTip(chkSemAudio, "Desativa áudio; evita alertas de dispositivo e economiza recursos.");
            toolTip1.SetToolTip(chkDropLateFrames, "Descarta frames atrasados para evitar fila e atraso acumulado.");
            toolTip1.SetToolTip(chkSkipFrames, "Permite pular frames para manter o vídeo próximo do tempo real.");
            toolTip1.SetToolTip(chkClockJitterZero, "Define clock-jitter=0; reduz judder causado por jitter de clock.");
            toolTip1.SetToolTip(chkClockSynchroZero, "Define clock-synchro=0; evita sincronismo rígido em streams live.");
            toolTip1.SetToolTip(numCaching, "Buffer de rede do VLC (ms). 500–2000 ms estabiliza links instáveis.");
            toolTip1.SetToolTip(numFps, "Dica de FPS. 0 = automático (usa o da fonte).");
            toolTip1.SetToolTip(numScale, "Escala de render. -1 = automático; 1,00 = 100%.");
            toolTip1.SetToolTip(numWatchdogTick, "Intervalo do watchdog (ms). Frequência da checagem de saúde do stream.");
            toolTip1.SetToolTip(numStaleMs, "Limite de ‘frame parado’ (ms). Sem avanço por esse tempo ⇒ reconectar.");
            toolTip1.SetToolTip(numFirstDelay, "Atraso inicial (ms) antes da 1ª tentativa de reconexão (backoff).");
            toolTip1.SetToolTip(numBackoffMult, "Multiplicador do backoff (x). Ex.: 2,0 dobra o atraso a cada falha.");
            toolTip1.SetToolTip(numMaxDelay, "Atraso máximo (ms) entre tentativas no backoff.");
            toolTip1.SetToolTip(numCooldown, "Tempo estável (ms) para zerar o backoff após a volta do stream.");
            toolTip1.SetToolTip(numMaxRetries, "Máximo de tentativas consecutivas antes de mostrar ‘Sem sinal’.");
            toolTip1.SetToolTip(numJitter, "Jitter (ms). Variação ±ms no atraso; evita reconexões simultâneas em grade.");
        }

        /// <summary>
        /// Copies every ClassGlobals setting into its control after calling ClassGlobals.Load.
        /// NumericUpDown throws when Value is set outside Minimum..Maximum, so each number is
        /// clamped first; for example, a stored NetworkCachingMs of 15000 shows as 10000,
        /// numCaching's maximum.
        /// </summary>
        private void Carregar()
        {
            ClassGlobals.Load();
            chkRtspTcp.Checked = ClassGlobals.RtspOverTcp;
            chkLoop.Checked = ClassGlobals.Loop;
            chkHwDecode.Checked = ClassGlobals.HardwareDecode;
            chkSemAudio.Checked = ClassGlobals.SemAudio;
            numCaching.Value = Clamp(numCaching.Minimum, numCaching.Maximum, ClassGlobals.NetworkCachingMs);
            numFps.Value = Clamp(numFps.Minimum, numFps.Maximum, ClassGlobals.Fps);
            // Scale is a double with fractional bounds (-1 to 2), so it is compared as a decimal
            // here instead of going through the int-based Clamp.
            decimal scale = (decimal)ClassGlobals.Scale;
            if (scale < numScale.Minimum) scale = numScale.Minimum;
            if (scale > numScale.Maximum) scale = numScale.Maximum;
            numScale.Value = scale;
            chkDropLateFrames.Checked = ClassGlobals.DropLateFrames;
            chkSkipFrames.Checked = ClassGlobals.SkipFrames;
            chkClockJitterZero.Checked = ClassGlobals.ClockJitterZero;
            chkClockSynchroZero.Checked = ClassGlobals.ClockSynchroZero;
            numWatchdogTick.Value = Clamp(numWatchdogTick.Minimum, numWatchdogTick.Maximum, ClassGlobals.WatchdogTickMs);
            numStaleMs.Value = Clamp(numStaleMs.Minimum, numStaleMs.Maximum, ClassGlobals.StaleFrameThresholdMs);
            numFirstDelay.Value = Clamp(numFirstDelay.Minimum, numFirstDelay.Maximum, ClassGlobals.FirstRetryDelayMs);
            // The backoff multiplier has a fractional minimum of 1.5, which Clamp's int cast would
            // truncate to 1, so it is clamped with Math.Min/Max on decimals.
            numBackoffMult.Value = Math.Min(numBackoffMult.Maximum, Math.Max(numBackoffMult.Minimum, (decimal)ClassGlobals.BackoffMultiplier));
            numMaxDelay.Value = Clamp(numMaxDelay.Minimum, numMaxDelay.Maximum, ClassGlobals.MaxRetryDelayMs);
            numCooldown.Value = Clamp(numCooldown.Minimum, numCooldown.Maximum, ClassGlobals.CooldownAfterSuccessMs);
            numMaxRetries.Value = Clamp(numMaxRetries.Minimum, numMaxRetries.Maximum, ClassGlobals.MaxConsecutiveRetries);
            numJitter.Value = Clamp(numJitter.Minimum, numJitter.Maximum, ClassGlobals.JitterMs);

            // The checkbox means "disable", so it is the inverse of LogEnabled.
            chkDisableLog.Checked = !ClassGlobals.LogEnabled;
            // A null directory shows as an empty box, which Salvar turns back into null.
            txtLogDir.Text = ClassGlobals.LogDirectory ?? "";
        }

        /// <summary>
        /// Writes every control back to ClassGlobals and then persists them with Save; the values
        /// are written first because Save runs last. Decimal-to-int casts drop any fraction, and
        /// the integer spinners have no decimal places, so nothing is lost.
        /// </summary>
        private void Salvar()
        {
            ClassGlobals.RtspOverTcp = chkRtspTcp.Checked;
            ClassGlobals.Loop = chkLoop.Checked;
            ClassGlobals.HardwareDecode = chkHwDecode.Checked;
            ClassGlobals.SemAudio = chkSemAudio.Checked;
            ClassGlobals.NetworkCachingMs = (int)numCaching.Value;
            ClassGlobals.Fps = (int)numFps.Value;
            ClassGlobals.Scale = (double)numScale.Value;
            ClassGlobals.DropLateFrames = chkDropLateFrames.Checked;
            ClassGlobals.SkipFrames = chkSkipFrames.Checked;
            ClassGlobals.ClockJitterZero = chkClockJitterZero.Checked;
            ClassGlobals.ClockSynchroZero = chkClockSynchroZero.Checked;
            ClassGlobals.WatchdogTickMs = (int)numWatchdogTick.Value;
            ClassGlobals.StaleFrameThresholdMs = (int)numStaleMs.Value;
            ClassGlobals.FirstRetryDelayMs = (int)numFirstDelay.Value;
            ClassGlobals.BackoffMultiplier = (double)numBackoffMult.Value;
            ClassGlobals.MaxRetryDelayMs = (int)numMaxDelay.Value;
            ClassGlobals.CooldownAfterSuccessMs = (int)numCooldown.Value;
            ClassGlobals.MaxConsecutiveRetries = (int)numMaxRetries.Value;
            ClassGlobals.JitterMs = (int)numJitter.Value;

            ClassGlobals.LogEnabled = !chkDisableLog.Checked;
            // A blank or whitespace-only box stores null; any other text is stored trimmed.
            ClassGlobals.LogDirectory = string.IsNullOrWhiteSpace(txtLogDir.Text) ? null : txtLogDir.Text.Trim();
            ClassGlobals.Save();
        }

        /// <summary>
        /// Returns v bounded to [min, max], with the bounds truncated to int for the comparison.
        /// For example, Clamp(500, 2000, 100) gives 500 and Clamp(500, 2000, 1500) gives 1500. This
        /// suits only controls whose bounds are whole numbers.
        /// </summary>
        private static decimal Clamp(decimal min, decimal max, int v)
        {
            if (v < (int)min) return min;
            if (v > (int)max) return max;
            return v;
        }

        /// <summary>
        /// Saves before setting DialogResult, so the caller sees the new ClassGlobals values as
        /// soon as ShowDialog returns OK.
        /// </summary>
        private void btnSalvar_Click(object sender, EventArgs e)
        {
            Salvar();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Nothing is written to ClassGlobals, so edits made in the controls are discarded.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Resets only the controls to preset values, and each preset lies inside its control's
        /// range, so no assignment throws. The presets are not stored until Salvar is clicked, and
        /// the log folder and the disable-log box are left as they are.
        /// </summary>
        private void btnPadrao_Click(object sender, EventArgs e)
        {
            chkRtspTcp.Checked = true;
            chkLoop.Checked = false;
            chkHwDecode.Checked = true;
            chkSemAudio.Checked = true;

            numCaching.Value = 500;   // menos latência
            numFps.Value = 15;
            numScale.Value = -1;     // automático

            chkDropLateFrames.Checked = true;
            chkSkipFrames.Checked = true;
            chkClockJitterZero.Checked = true;
            chkClockSynchroZero.Checked = true;

            numWatchdogTick.Value = 1000;
            numStaleMs.Value = 4000;
            numFirstDelay.Value = 300;
            numBackoffMult.Value = 2.0M;
            numMaxDelay.Value = 10000;
            numCooldown.Value = 5000;
            numMaxRetries.Value = 8;
            numJitter.Value = 250;
        }

        /// <summary>
        /// Opens the active log file with its associated program, or the logger's folder when there
        /// is no current file.
        /// </summary>
        private void btnAbrirLog_Click(object sender, EventArgs e)
        {
            try
            {
                // tenta garantir que o arquivo atual já está gravado/fechado
                Qx2Logger.FlushNow();

                // An empty path or a file that no longer exists falls through to opening the
                // folder.
                string file = Qx2Logger.CurrentLogPath;   // caminho exato do log atual
                if (!string.IsNullOrEmpty(file) && System.IO.File.Exists(file))
                {
                    // UseShellExecute lets the shell pick the program for a file or folder path
                    // instead of treating it as an executable.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = file,     // abre com o editor padrão
                        UseShellExecute = true
                    });
                }
                else
                {
                    // fallback: abre a pasta de logs
                    string dir = Qx2Logger.LogDirectory;
                    // The folder is created first so the shell has something to open even before
                    // any log was written.
                    System.IO.Directory.CreateDirectory(dir);
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = dir,
                        UseShellExecute = true
                    });
                }
            }
            catch (Exception ex)
            {
                // Any failure from the logger, the file system or the shell ends up here as a
                // message box, and the form stays open.
                MessageBox.Show("Não foi possível abrir o log: " + ex.Message,
                                "Logs", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnLimparLog_Click(object sender, EventArgs e)
        {
            // Asks for confirmation before deleting, because the deletion cannot be undone.
            var r = MessageBox.Show(
                "Deseja apagar TODOS os arquivos de log?\nEssa ação não pode ser desfeita.",
                "Limpar logs",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);
            // Closing the box or answering No both leave the logs in place.
            if (r != DialogResult.Yes) return;

            try
            {
                // Delegates deletion to the logger; the success message shows only if this call
                // does not throw.
                Qx2Logger.DeleteAllLogs();
                MessageBox.Show("Logs apagados com sucesso.", "Logs", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao limpar logs: " + ex.Message, "Logs",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens a log folder chosen in priority order: the unsaved text in the box, then the saved
        /// ClassGlobals.LogDirectory, then a fixed subfolder of the system temp path.
        /// </summary>
        private void btnAbrirLogPasta_Click(object sender, EventArgs e)
        {
            try
            {
                string dir;

                if (!string.IsNullOrWhiteSpace(txtLogDir.Text))
                    dir = txtLogDir.Text.Trim();
                else if (!string.IsNullOrWhiteSpace(ClassGlobals.LogDirectory))
                    dir = ClassGlobals.LogDirectory;
                else
                    dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "QX2PlayerLogs");

                // CreateDirectory does nothing when the folder already exists, so the folder is
                // guaranteed to exist before the shell opens it.
                System.IO.Directory.CreateDirectory(dir);

                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = dir,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Não foi possível abrir a pasta de logs: " + ex.Message,
                                "Logs", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets the user pick a folder; the choice goes only into the text box and is stored only
        /// by Salvar.
        /// </summary>
        private void btnBrowseLogDir_Click(object sender, EventArgs e)
        {
            try
            {
                using (var dlg = new FolderBrowserDialog())
                {
                    dlg.Description = "Selecione a pasta para salvar os logs do BELTENOR Player";
                    // The dialog starts at the current text only when it names an existing folder;
                    // otherwise it opens at its own default.
                    if (!string.IsNullOrWhiteSpace(txtLogDir.Text) && System.IO.Directory.Exists(txtLogDir.Text))
                        dlg.SelectedPath = txtLogDir.Text;

                    // Cancelling the dialog keeps the previous text.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        txtLogDir.Text = dlg.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Não foi possível selecionar a pasta: " + ex.Message,
                                "Logs", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Disposes the components container, and with it the tooltip, before the base Form
        /// releases the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and sets designer defaults, ranges and layout. The ranges set here
        /// are the bounds that Carregar clamps stored values to and that limit what the user can
        /// type.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.chkRtspTcp = new CheckBox();
            this.chkLoop = new CheckBox();
            this.chkHwDecode = new CheckBox();
            this.chkSemAudio = new CheckBox();
            this.numCaching = new NumericUpDown();
            this.numFps = new NumericUpDown();
            this.numScale = new NumericUpDown();
            this.btnSalvar = new Button();
            this.btnCancelar = new Button();
            this.btnPadrao = new Button();
            this.lblCaching = new Label();
            this.lblFps = new Label();
            this.lblScale = new Label();
            this.label1 = new Label();
            this.chkDropLateFrames = new CheckBox();
            this.chkSkipFrames = new CheckBox();
            this.chkClockJitterZero = new CheckBox();
            this.chkClockSynchroZero = new CheckBox();
            this.numWatchdogTick = new NumericUpDown();
            this.label2 = new Label();
            this.numStaleMs = new NumericUpDown();
            this.label3 = new Label();
            this.numFirstDelay = new NumericUpDown();
            this.label4 = new Label();
            this.numBackoffMult = new NumericUpDown();
            this.label5 = new Label();
            this.numCooldown = new NumericUpDown();
            this.label6 = new Label();
            this.numMaxRetries = new NumericUpDown();
            this.label7 = new Label();
            this.numJitter = new NumericUpDown();
            this.label8 = new Label();
            this.numMaxDelay = new NumericUpDown();
            this.label9 = new Label();
            this.groupBox1 = new GroupBox();
            this.toolTip1 = new ToolTip(this.components);
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.btnLimparLog = new Button();
            this.chkDisableLog = new CheckBox();
            this.txtLogDir = new TextBox();
            this.btnBrowseLogDir = new Button();
            this.btnAbrirLogPasta = new Button();
            this.btnAbrirLog = new Button();
            this.label10 = new Label();
            ((ISupportInitialize)(this.numCaching)).BeginInit();
            ((ISupportInitialize)(this.numFps)).BeginInit();
            ((ISupportInitialize)(this.numScale)).BeginInit();
            ((ISupportInitialize)(this.numWatchdogTick)).BeginInit();
            ((ISupportInitialize)(this.numStaleMs)).BeginInit();
            ((ISupportInitialize)(this.numFirstDelay)).BeginInit();
            ((ISupportInitialize)(this.numBackoffMult)).BeginInit();
            ((ISupportInitialize)(this.numCooldown)).BeginInit();
            ((ISupportInitialize)(this.numMaxRetries)).BeginInit();
            ((ISupportInitialize)(this.numJitter)).BeginInit();
            ((ISupportInitialize)(this.numMaxDelay)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkRtspTcp
            // 
            this.chkRtspTcp.Checked = true;
            this.chkRtspTcp.CheckState = CheckState.Checked;
            this.chkRtspTcp.Location = new Point(26, 34);
            this.chkRtspTcp.Name = "chkRtspTcp";
            this.chkRtspTcp.Size = new Size(180, 24);
            this.chkRtspTcp.TabIndex = 2;
            this.chkRtspTcp.Text = "RTSP via TCP (mais estável)";
            // 
            // chkLoop
            // 
            this.chkLoop.Location = new Point(26, 59);
            this.chkLoop.Name = "chkLoop";
            this.chkLoop.Size = new Size(180, 24);
            this.chkLoop.TabIndex = 3;
            this.chkLoop.Text = "Loop infinito (VOD)";
            // 
            // chkHwDecode
            // 
            this.chkHwDecode.Checked = true;
            this.chkHwDecode.CheckState = CheckState.Checked;
            this.chkHwDecode.Location = new Point(26, 86);
            this.chkHwDecode.Name = "chkHwDecode";
            this.chkHwDecode.Size = new Size(180, 24);
            this.chkHwDecode.TabIndex = 4;
            this.chkHwDecode.Text = "Decodificação por hardware";
            // 
            // chkSemAudio
            // 
            this.chkSemAudio.Checked = true;
            this.chkSemAudio.CheckState = CheckState.Checked;
            this.chkSemAudio.Location = new Point(26, 113);
            this.chkSemAudio.Name = "chkSemAudio";
            this.chkSemAudio.Size = new Size(180, 24);
            this.chkSemAudio.TabIndex = 5;
            this.chkSemAudio.Text = "Sem áudio";
            // 
            // numCaching
            // 
            this.numCaching.Location = new Point(11, 52);
            this.numCaching.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numCaching.Name = "numCaching";
            this.numCaching.Size = new Size(120, 20);
            this.numCaching.TabIndex = 7;
            this.numCaching.Value = new decimal(new int[] { 500, 0, 0, 0 });
            // 
            // numFps
            // 
            this.numFps.Location = new Point(11, 150);
            this.numFps.Name = "numFps";
            this.numFps.Size = new Size(120, 20);
            this.numFps.TabIndex = 9;
            // 
            // numScale
            // 
            this.numScale.DecimalPlaces = 2;
            this.numScale.Increment = new decimal(new int[] { 10, 0, 0, 131072 });
            this.numScale.Location = new Point(11, 98);
            this.numScale.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
            this.numScale.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numScale.Name = "numScale";
            this.numScale.Size = new Size(80, 20);
            this.numScale.TabIndex = 11;
            this.numScale.Value = new decimal(new int[] { 1, 0, 0, -2147483648 });
            // 
            // btnSalvar
            // 
            this.btnSalvar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSalvar.BackColor = SystemColors.Control;
            this.btnSalvar.FlatAppearance.BorderSize = 0;
            this.btnSalvar.FlatStyle = FlatStyle.Flat;
            this.btnSalvar.Location = new Point(472, 501);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new Size(90, 30);
            this.btnSalvar.TabIndex = 12;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.UseVisualStyleBackColor = false;
            this.btnSalvar.Click += new EventHandler(this.btnSalvar_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancelar.BackColor = SystemColors.Control;
            this.btnCancelar.FlatAppearance.BorderSize = 0;
            this.btnCancelar.FlatStyle = FlatStyle.Flat;
            this.btnCancelar.Location = new Point(572, 501);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(90, 30);
            this.btnCancelar.TabIndex = 13;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = false;
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // btnPadrao
            // 
            this.btnPadrao.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPadrao.BackColor = SystemColors.Control;
            this.btnPadrao.FlatAppearance.BorderSize = 0;
            this.btnPadrao.FlatStyle = FlatStyle.Flat;
            this.btnPadrao.Location = new Point(672, 501);
            this.btnPadrao.Name = "btnPadrao";
            this.btnPadrao.Size = new Size(60, 30);
            this.btnPadrao.TabIndex = 14;
            this.btnPadrao.Text = "Padrão";
            this.btnPadrao.UseVisualStyleBackColor = false;
            this.btnPadrao.Click += new EventHandler(this.btnPadrao_Click);
            // 
            // lblCaching
            // 
            this.lblCaching.AutoSize = true;
            this.lblCaching.Location = new Point(8, 33);
            this.lblCaching.Name = "lblCaching";
            this.lblCaching.Size = new Size(110, 13);
            this.lblCaching.TabIndex = 6;
            this.lblCaching.Text = "Network caching (ms)";
            // 
            // lblFps
            // 
            this.lblFps.AutoSize = true;
            this.lblFps.Location = new Point(11, 131);
            this.lblFps.Name = "lblFps";
            this.lblFps.Size = new Size(69, 13);
            this.lblFps.TabIndex = 8;
            this.lblFps.Text = "FPS (0=auto)";
            // 
            // lblScale
            // 
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new Point(16, 188);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new Size(0, 13);
            this.lblScale.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 82);
            this.label1.Name = "label1";
            this.label1.Size = new Size(87, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Escala (-1=auto):";
            // 
            // chkDropLateFrames
            // 
            this.chkDropLateFrames.AutoSize = true;
            this.chkDropLateFrames.Checked = true;
            this.chkDropLateFrames.CheckState = CheckState.Checked;
            this.chkDropLateFrames.Location = new Point(26, 141);
            this.chkDropLateFrames.Name = "chkDropLateFrames";
            this.chkDropLateFrames.Size = new Size(142, 17);
            this.chkDropLateFrames.TabIndex = 15;
            this.chkDropLateFrames.Text = "Ignorar frames atrasados";
            this.chkDropLateFrames.UseVisualStyleBackColor = true;
            // 
            // chkSkipFrames
            // 
            this.chkSkipFrames.AutoSize = true;
            this.chkSkipFrames.Checked = true;
            this.chkSkipFrames.CheckState = CheckState.Checked;
            this.chkSkipFrames.Location = new Point(26, 166);
            this.chkSkipFrames.Name = "chkSkipFrames";
            this.chkSkipFrames.Size = new Size(93, 17);
            this.chkSkipFrames.TabIndex = 15;
            this.chkSkipFrames.Text = "Ignorar frames";
            this.chkSkipFrames.UseVisualStyleBackColor = true;
            // 
            // chkClockJitterZero
            // 
            this.chkClockJitterZero.AutoSize = true;
            this.chkClockJitterZero.Checked = true;
            this.chkClockJitterZero.CheckState = CheckState.Checked;
            this.chkClockJitterZero.Location = new Point(26, 193);
            this.chkClockJitterZero.Name = "chkClockJitterZero";
            this.chkClockJitterZero.Size = new Size(78, 17);
            this.chkClockJitterZero.TabIndex = 15;
            this.chkClockJitterZero.Text = "Clock Jitter";
            this.chkClockJitterZero.UseVisualStyleBackColor = true;
            // 
            // chkClockSynchroZero
            // 
            this.chkClockSynchroZero.AutoSize = true;
            this.chkClockSynchroZero.Checked = true;
            this.chkClockSynchroZero.CheckState = CheckState.Checked;
            this.chkClockSynchroZero.Location = new Point(26, 219);
            this.chkClockSynchroZero.Name = "chkClockSynchroZero";
            this.chkClockSynchroZero.Size = new Size(93, 17);
            this.chkClockSynchroZero.TabIndex = 15;
            this.chkClockSynchroZero.Text = "Clock synchro";
            this.chkClockSynchroZero.UseVisualStyleBackColor = true;
            // 
            // numWatchdogTick
            // 
            this.numWatchdogTick.Location = new Point(27, 56);
            this.numWatchdogTick.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numWatchdogTick.Minimum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numWatchdogTick.Name = "numWatchdogTick";
            this.numWatchdogTick.Size = new Size(120, 20);
            this.numWatchdogTick.TabIndex = 7;
            this.numWatchdogTick.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(24, 37);
            this.label2.Name = "label2";
            this.label2.Size = new Size(123, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Intervalo Watchdog (ms)";
            // 
            // numStaleMs
            // 
            this.numStaleMs.Location = new Point(27, 108);
            this.numStaleMs.Maximum = new decimal(new int[] { 6000, 0, 0, 0 });
            this.numStaleMs.Minimum = new decimal(new int[] { 3000, 0, 0, 0 });
            this.numStaleMs.Name = "numStaleMs";
            this.numStaleMs.Size = new Size(120, 20);
            this.numStaleMs.TabIndex = 7;
            this.numStaleMs.Value = new decimal(new int[] { 4000, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(24, 89);
            this.label3.Name = "label3";
            this.label3.Size = new Size(157, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Limite de Frame Congelado (ms)";
            // 
            // numFirstDelay
            // 
            this.numFirstDelay.Location = new Point(27, 161);
            this.numFirstDelay.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numFirstDelay.Minimum = new decimal(new int[] { 200, 0, 0, 0 });
            this.numFirstDelay.Name = "numFirstDelay";
            this.numFirstDelay.Size = new Size(120, 20);
            this.numFirstDelay.TabIndex = 7;
            this.numFirstDelay.Value = new decimal(new int[] { 300, 0, 0, 0 });
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(24, 142);
            this.label4.Name = "label4";
            this.label4.Size = new Size(89, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Atraso Inicial (ms)";
            // 
            // numBackoffMult
            // 
            this.numBackoffMult.DecimalPlaces = 1;
            this.numBackoffMult.Location = new Point(27, 215);
            this.numBackoffMult.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numBackoffMult.Minimum = new decimal(new int[] { 15, 0, 0, 65536 });
            this.numBackoffMult.Name = "numBackoffMult";
            this.numBackoffMult.Size = new Size(120, 20);
            this.numBackoffMult.TabIndex = 7;
            this.numBackoffMult.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(24, 196);
            this.label5.Name = "label5";
            this.label5.Size = new Size(135, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Multiplicador de Backoff (x)";
            // 
            // numCooldown
            // 
            this.numCooldown.Location = new Point(242, 54);
            this.numCooldown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numCooldown.Minimum = new decimal(new int[] { 3000, 0, 0, 0 });
            this.numCooldown.Name = "numCooldown";
            this.numCooldown.Size = new Size(120, 20);
            this.numCooldown.TabIndex = 7;
            this.numCooldown.Value = new decimal(new int[] { 5000, 0, 0, 0 });
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(239, 34);
            this.label6.Name = "label6";
            this.label6.Size = new Size(152, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Estabilização - CoolDown (ms):";
            // 
            // numMaxRetries
            // 
            this.numMaxRetries.Location = new Point(242, 108);
            this.numMaxRetries.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numMaxRetries.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numMaxRetries.Name = "numMaxRetries";
            this.numMaxRetries.Size = new Size(120, 20);
            this.numMaxRetries.TabIndex = 7;
            this.numMaxRetries.Value = new decimal(new int[] { 8, 0, 0, 0 });
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(239, 86);
            this.label7.Name = "label7";
            this.label7.Size = new Size(110, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Máximo de tentativas:";
            // 
            // numJitter
            // 
            this.numJitter.Location = new Point(242, 161);
            this.numJitter.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numJitter.Name = "numJitter";
            this.numJitter.Size = new Size(120, 20);
            this.numJitter.TabIndex = 7;
            this.numJitter.Value = new decimal(new int[] { 250, 0, 0, 0 });
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(239, 142);
            this.label8.Name = "label8";
            this.label8.Size = new Size(32, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Jitter:";
            // 
            // numMaxDelay
            // 
            this.numMaxDelay.Location = new Point(242, 211);
            this.numMaxDelay.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numMaxDelay.Minimum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.numMaxDelay.Name = "numMaxDelay";
            this.numMaxDelay.Size = new Size(120, 20);
            this.numMaxDelay.TabIndex = 7;
            this.numMaxDelay.Value = new decimal(new int[] { 10000, 0, 0, 0 });
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(239, 192);
            this.label9.Name = "label9";
            this.label9.Size = new Size(98, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Atraso Máximo (ms)";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.DimGray;
            this.groupBox1.Controls.Add(this.chkSemAudio);
            this.groupBox1.Controls.Add(this.chkClockSynchroZero);
            this.groupBox1.Controls.Add(this.chkHwDecode);
            this.groupBox1.Controls.Add(this.chkClockJitterZero);
            this.groupBox1.Controls.Add(this.chkSkipFrames);
            this.groupBox1.Controls.Add(this.chkLoop);
            this.groupBox1.Controls.Add(this.chkDropLateFrames);
            this.groupBox1.Controls.Add(this.chkRtspTcp);
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(48, 57);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(222, 257);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opções";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = Color.DimGray;
            this.groupBox2.Controls.Add(this.numCaching);
            this.groupBox2.Controls.Add(this.numScale);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lblCaching);
            this.groupBox2.Controls.Add(this.numFps);
            this.groupBox2.Controls.Add(this.lblFps);
            this.groupBox2.ForeColor = Color.White;
            this.groupBox2.Location = new Point(48, 337);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(222, 194);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Renderização";
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = Color.DimGray;
            this.groupBox3.Controls.Add(this.numCooldown);
            this.groupBox3.Controls.Add(this.numWatchdogTick);
            this.groupBox3.Controls.Add(this.numStaleMs);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.numFirstDelay);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.numBackoffMult);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.numMaxRetries);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.numJitter);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.numMaxDelay);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.ForeColor = Color.White;
            this.groupBox3.Location = new Point(300, 57);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(432, 257);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Watchdog e reconexão";
            // 
            // btnLimparLog
            // 
            this.btnLimparLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnLimparLog.BackColor = SystemColors.Control;
            this.btnLimparLog.FlatAppearance.BorderSize = 0;
            this.btnLimparLog.FlatStyle = FlatStyle.Flat;
            this.btnLimparLog.Location = new Point(454, 402);
            this.btnLimparLog.Name = "btnLimparLog";
            this.btnLimparLog.Size = new Size(80, 30);
            this.btnLimparLog.TabIndex = 14;
            this.btnLimparLog.Text = "Limpar Log";
            this.btnLimparLog.UseVisualStyleBackColor = false;
            this.btnLimparLog.Click += new EventHandler(this.btnLimparLog_Click);
            // 
            // chkDisableLog
            // 
            this.chkDisableLog.AutoSize = true;
            this.chkDisableLog.ForeColor = Color.White;
            this.chkDisableLog.Location = new Point(548, 410);
            this.chkDisableLog.Name = "chkDisableLog";
            this.chkDisableLog.Size = new Size(96, 17);
            this.chkDisableLog.TabIndex = 19;
            this.chkDisableLog.Text = "Desabilitar Log";
            this.chkDisableLog.UseVisualStyleBackColor = true;
            // 
            // txtLogDir
            // 
            this.txtLogDir.Location = new Point(290, 370);
            this.txtLogDir.Name = "txtLogDir";
            this.txtLogDir.Size = new Size(320, 20);
            this.txtLogDir.TabIndex = 20;
            // 
            // btnBrowseLogDir
            // 
            this.btnBrowseLogDir.FlatAppearance.BorderSize = 0;
            this.btnBrowseLogDir.Location = new Point(618, 370);
            this.btnBrowseLogDir.Name = "btnBrowseLogDir";
            this.btnBrowseLogDir.Size = new Size(31, 23);
            this.btnBrowseLogDir.TabIndex = 21;
            this.btnBrowseLogDir.Text = "...";
            this.btnBrowseLogDir.UseVisualStyleBackColor = true;
            this.btnBrowseLogDir.Click += new EventHandler(this.btnBrowseLogDir_Click);
            // 
            // btnAbrirLogPasta
            // 
            this.btnAbrirLogPasta.BackColor = SystemColors.Control;
            this.btnAbrirLogPasta.FlatAppearance.BorderSize = 0;
            this.btnAbrirLogPasta.FlatStyle = FlatStyle.Flat;
            this.btnAbrirLogPasta.Location = new Point(292, 402);
            this.btnAbrirLogPasta.Name = "btnAbrirLogPasta";
            this.btnAbrirLogPasta.Size = new Size(75, 30);
            this.btnAbrirLogPasta.TabIndex = 22;
            this.btnAbrirLogPasta.Text = "Abrir pasta";
            this.btnAbrirLogPasta.UseVisualStyleBackColor = false;
            this.btnAbrirLogPasta.Click += new EventHandler(this.btnAbrirLogPasta_Click);
            // 
            // btnAbrirLog
            // 
            this.btnAbrirLog.BackColor = SystemColors.Control;
            this.btnAbrirLog.FlatAppearance.BorderSize = 0;
            this.btnAbrirLog.FlatStyle = FlatStyle.Flat;
            this.btnAbrirLog.Location = new Point(373, 402);
            this.btnAbrirLog.Name = "btnAbrirLog";
            this.btnAbrirLog.Size = new Size(75, 30);
            this.btnAbrirLog.TabIndex = 24;
            this.btnAbrirLog.Text = "Abrir log";
            this.btnAbrirLog.UseVisualStyleBackColor = false;
            this.btnAbrirLog.Click += new EventHandler(this.btnAbrirLog_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = Color.White;
            this.label10.Location = new Point(297, 348);
            this.label10.Name = "label10";
            this.label10.Size = new Size(70, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "Pasta de Log";
            // 
            // FrmPlayerConfig
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(46, 45, 48);
            this.ClientSize = new Size(779, 559);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.btnAbrirLogPasta);
            this.Controls.Add(this.btnAbrirLog);
            this.Controls.Add(this.btnBrowseLogDir);
            this.Controls.Add(this.txtLogDir);
            this.Controls.Add(this.chkDisableLog);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblScale);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnLimparLog);
            this.Controls.Add(this.btnPadrao);
            this.Controls.Add(this.groupBox3);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPlayerConfig";
            this.Text = "Configurações do Player (VLC)";
            ((ISupportInitialize)(this.numCaching)).EndInit();
            ((ISupportInitialize)(this.numFps)).EndInit();
            ((ISupportInitialize)(this.numScale)).EndInit();
            ((ISupportInitialize)(this.numWatchdogTick)).EndInit();
            ((ISupportInitialize)(this.numStaleMs)).EndInit();
            ((ISupportInitialize)(this.numFirstDelay)).EndInit();
            ((ISupportInitialize)(this.numBackoffMult)).EndInit();
            ((ISupportInitialize)(this.numCooldown)).EndInit();
            ((ISupportInitialize)(this.numMaxRetries)).EndInit();
            ((ISupportInitialize)(this.numJitter)).EndInit();
            ((ISupportInitialize)(this.numMaxDelay)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
