using System;
using System.IO;
using System.Windows.Forms;

namespace JalneVo
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms dialogs such as OpenFileDialog need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Esperado: JalneVo.exe "C:\caminho\video.mp4" "Repetir"
            // (o 2º argumento aceita "Repetir" / "true" / "1")
            string path = null;
            string loopArg = null;

            // Only the first two arguments are read; extra arguments are ignored.
            if (args != null && args.Length > 0)
            {
                path = args[0];
                if (args.Length > 1) loopArg = args[1];
            }

            // Se não veio caminho na linha de comando, pede ao usuário via diálogo
            if (string.IsNullOrWhiteSpace(path))
            {
                using (var dlg = new OpenFileDialog())
                {
                    dlg.Title = "Selecione um vídeo";
                    dlg.Filter = "Vídeos|*.mp4;*.mkv;*.avi;*.mov;*.ts;*.m3u8|Todos os arquivos|*.*";
                    // Cancelling the dialog ends the program without showing any window.
                    if (dlg.ShowDialog() == DialogResult.OK) path = dlg.FileName;
                    else return; // usuário cancelou
                }
            }

            // Valida caminho (aceita URL ou arquivo local)
            if (!IsUrl(path) && !File.Exists(path))
            {
                MessageBox.Show("Arquivo não encontrado:\n" + path,
                                "QX2Player", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Normaliza flag de loop
            if (!string.IsNullOrEmpty(loopArg))
            {
                // Trim lets " true " or "1 " count as a loop request; matching ignores case except
                // for the digit.
                var t = loopArg.Trim();
                if (t.Equals("Repetir", StringComparison.OrdinalIgnoreCase) ||
                    t.Equals("true", StringComparison.OrdinalIgnoreCase) ||
                    t == "1")
                    loopArg = "Repetir";
                else
                    loopArg = null; // qualquer outra coisa -> sem loop
            }

            // Only "Repetir" or null reaches the player here; any other second argument was
            // already turned into null, so the player never sees raw text.
            Application.Run(new QX2Player(path, loopArg));
        }

        // Detecta se é URL de stream (rtsp, http(s), udp, tcp, file, etc.)
        internal static bool IsUrl(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return false;
            // Only these prefixes count as a stream; a bare "host:port" or other scheme is treated
            // as a local path and fails the file check.
            return s.StartsWith("rtsp://",  StringComparison.OrdinalIgnoreCase) ||
                   s.StartsWith("rtsps://", StringComparison.OrdinalIgnoreCase) ||
                   s.StartsWith("http://",  StringComparison.OrdinalIgnoreCase) ||
                   s.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ||
                   s.StartsWith("udp://",   StringComparison.OrdinalIgnoreCase) ||
                   s.StartsWith("tcp://",   StringComparison.OrdinalIgnoreCase) ||
                   s.StartsWith("file://",  StringComparison.OrdinalIgnoreCase);
        }
    }
}
