/*
 * Keeps a process-wide, size-rotated text log whose every file operation runs under one shared
 * lock. Init picks the folder (a temp subfolder by default) and builds a per-run base name from
 * launch time and process id. It then opens the first file. Write appends timestamped lines; once
 * the file grows past maxBytes it closes it, opens the next numbered part and prunes older .log
 * files. Any failure turns logging off quietly instead of throwing, so Write does nothing until
 * Init succeeds again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace JalneVo {
    public static class Qx2Logger {
        private static readonly object _sync = new object();
        private static StreamWriter _writer;
        private static string _logDir;
        private static string _baseName;
        private static long _maxBytes;
        private static int _maxFiles;
        private static int _part;
        private static LogLevel _minLevel;

        public static string LogDirectory { get { return _logDir; } }
        public static string CurrentLogPath { get; private set; }

        public static void Init(string dir = null, string baseName = "player",
                                long maxBytes = 10 * 1024 * 1024, int maxFiles = 10,
                                LogLevel minLevel = LogLevel.Info) {
            lock (_sync) {
                try {
                    // A null dir falls back to the temp folder, so a later DeleteAllLogs there
                    // also removes any other .log files in it.
                    _logDir = dir ?? Path.Combine(Path.GetTempPath(), "QX2PlayerLogs");
                    Directory.CreateDirectory(_logDir);
                    int pid = Process.GetCurrentProcess().Id;
                    // Time plus process id keeps concurrent or repeated runs from sharing a file,
                    // e.g. "player-<yyyyMMdd-HHmmss>-4120".
                    _baseName = string.Format("{0}-{1:yyyyMMdd-HHmmss}-{2}",
                                              baseName, DateTime.Now, pid);
                    _maxBytes = maxBytes;
                    // Clamped to at least 1 so Skip(_maxFiles - 1) in OpenNewWriter is never
                    // negative; 0 keeps only the current file.
                    _maxFiles = Math.Max(1, maxFiles);
                    _minLevel = minLevel;
                    // Re-running Init resets the part counter, so the first file again has no "-N"
                    // suffix.
                    _part = 0;
                    OpenNewWriter();
                } catch (Exception) {
                    _writer = null;
                    CurrentLogPath = null;
                }
            }
        }

        /// <summary>
        /// Opens the run's next file ("player-...-4120.log", then "player-...-4120-1.log", ...) and
        /// keeps only the newest maxFiles .log files of the folder, this one included.
        /// </summary>
        private static void OpenNewWriter() {
            string path = Path.Combine(_logDir, _baseName + (_part > 0 ? "-" + _part : "") + ".log");
            // Retries cover a file briefly locked by another process; sleeps grow 50, 100 … 500
            // ms, about 2.75 s in all before giving up.
            for (int attempt = 0; attempt < 10; attempt++) {
                try {
                    var fs = new FileStream(path, FileMode.Append,
                                            FileAccess.Write, FileShare.ReadWrite);
                    _writer = new StreamWriter(fs, new UTF8Encoding(false), 64 * 1024) {
                        AutoFlush = true
                    };
                    CurrentLogPath = path;
                    // Pruning spans every .log in the folder, not only this run's: with maxFiles
                    // 10 the 9 newest others survive and the rest are deleted.
                    var older = new DirectoryInfo(_logDir).GetFiles("*.log")
                        .Where(f => f.FullName != Path.GetFullPath(path))
                        .OrderByDescending(f => f.LastWriteTimeUtc)
                        .Skip(_maxFiles - 1);
                    foreach (var f in older) {
                        try { f.Delete(); } catch { }
                    }
                    return;
                } catch (IOException) {
                    System.Threading.Thread.Sleep(50 * (attempt + 1));
                }
            }
            // Give up: logging is quietly turned off.
            try { _writer?.Dispose(); } catch { }
            _writer = null;
            CurrentLogPath = null;
        }

        public static void Write(LogLevel level, string message) {
            // Checked outside the lock and by enum order, so levels below the minimum cost no
            // formatting.
            if (level < _minLevel) return;
            lock (_sync) {
                try {
                    string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}",
                                                DateTime.Now, level, message);
                    if (_writer != null) _writer.WriteLine(line);
                    // Past maxBytes the run goes on in a new file.
                    if (_writer != null && _writer.BaseStream.Length > _maxBytes) {
                        _writer.Dispose();
                        _part++;
                        OpenNewWriter();
                    }
                } catch (ObjectDisposedException) {
                } catch (IOException) {
                } catch (Exception) {
                }
            }
        }

        public static void Info(string msg) { Write(LogLevel.Info, msg); }
        public static void Warn(string msg) { Write(LogLevel.Warn, msg); }
        public static void Error(string msg) { Write(LogLevel.Error, msg); }

        public static void FlushNow() {
            lock (_sync) {
                try { _writer?.Flush(); } catch { }
            }
        }

        /// <summary>
        /// CurrentLogPath keeps the last path after Close, and later writes are dropped until Init
        /// runs again.
        /// </summary>
        public static void Close() {
            lock (_sync) {
                try { _writer?.Flush(); } catch { }
                try { _writer?.Dispose(); } catch { }
                _writer = null;
            }
        }

        public static void DeleteAllLogs() {
            lock (_sync) {
                try {
                    // Before any Init _logDir is null, and Directory.Exists returns false, so
                    // nothing is deleted.
                    if (!Directory.Exists(_logDir)) return;
                    foreach (string f in Directory.GetFiles(_logDir, "*.log")) {
                        try { File.Delete(f); } catch { }
                    }
                } catch (Exception) {
                }
            }
        }
    }
}
