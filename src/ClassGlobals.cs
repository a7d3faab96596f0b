/*
 * Keeps the player's settings as static fields with built-in defaults and stores them in a plain
 * key=value text file under the user's roaming application-data folder. The static constructor
 * fixes the file path and a temp-folder log directory before any field is used. Load then lays
 * whatever keys the file holds over the current values, and Save writes every field back out in a
 * fixed order. If the file is missing, Load calls Save, so the first run leaves a file holding the
 * defaults.
 */
using System;
using System.Globalization;
using System.IO;

namespace JalneVo
{
    public static class ClassGlobals
    {
        // 播放相关
        public static bool RtspOverTcp = true;
        public static int NetworkCachingMs = 200;
        public static int Fps = 15;
        /// <summary>
        /// Load accepts any double, including negatives, so the default of -1 round-trips through
        /// the file as "-1".
        /// </summary>
        public static double Scale = -1;
        public static bool Loop = false;

        // 编解码与画质
        public static bool HardwareDecode = true;
        public static bool SemAudio = false;
        public static bool DropLateFrames = true;
        public static bool SkipFrames = true;
        public static bool ClockJitterZero = true;
        public static bool ClockSynchroZero = true;

        /// <summary>
        /// These numbers are only stored and loaded here, and no bound is enforced. A file value of
        /// 0 or a negative number is taken as is; for example, MaxConsecutiveRetries=-1 loads as
        /// -1.
        /// </summary>
        public static int WatchdogTickMs = 1000;
        public static int StaleFrameThresholdMs = 4000;
        public static int FirstRetryDelayMs = 300;
        /// <summary>
        /// This is the only double among these settings, so Load and Save read and write it with
        /// the invariant culture: 2.5 is saved as "2.5" whatever the machine's decimal separator.
        /// </summary>
        public static double BackoffMultiplier = 2.0;
        public static int MaxRetryDelayMs = 10000;
        public static int CooldownAfterSuccessMs = 5000;
        public static int MaxConsecutiveRetries = 8;
        public static int JitterMs = 250;
        public static int MinReconnectIntervalMs = 1500;

        public static bool LogEnabled = true;
        /// <summary>
        /// The static constructor and the end of Load both replace a blank value with the
        /// temp-folder path, so after either runs this field is non-null unless other code clears
        /// it.
        /// </summary>
        public static string LogDirectory = null; // 默认为临时目录\QX2PlayerLogs

        /// <summary>
        /// Full path of the config file, set once by the static constructor and shared by Load and
        /// Save.
        /// </summary>
        private static string _cfgPath = null;

        /// <summary>
        /// Runs before the first access to any member. Field initializers have already run, so
        /// LogDirectory is still null when the check below fills it.
        /// </summary>
        static ClassGlobals()
        {
            // 配置存储在用户AppData目录下
            var appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QX2Box");
            // The folder must exist before Save can write into it.
            if (!Directory.Exists(appData)) Directory.CreateDirectory(appData);
            _cfgPath = Path.Combine(appData, "player.cfg");

            // 默认日志目录
            if (string.IsNullOrWhiteSpace(LogDirectory))
            {
                LogDirectory = Path.Combine(Path.GetTempPath(), "QX2PlayerLogs");
            }
        }

        /// <summary>
        /// Fields whose keys are absent from the file keep their current values, so a field changed
        /// in code is not reset unless the file names that key. Keys are matched case-sensitively.
        /// </summary>
        public static void Load()
        {
            if (!File.Exists(_cfgPath))
            {
                // 创建默认配置文件
                Save();
                // Save has just written the current values, so there is nothing to read back.
                return;
            }

            var lines = File.ReadAllLines(_cfgPath);
            foreach (var raw in lines)
            {
                var line = raw.Trim();
                if (string.IsNullOrEmpty(line)) continue;
                if (line.StartsWith("#")) continue;

                var idx = line.IndexOf('=');
                // Drops lines with no '=' and lines that begin with '=', which would give an empty
                // key. Only the first '=' splits the line, so "LogDirectory=C:\a=b" keeps "C:\a=b"
                // as the value.
                if (idx <= 0) continue;

                var key = line.Substring(0, idx).Trim();
                var val = line.Substring(idx + 1).Trim();
                int i;
                double d;

                // Unknown keys are ignored. If a key appears twice, the last occurrence wins (for a
                // number, the last one that parses).
                switch (key)
                {
                    case nameof(RtspOverTcp):
                        // A bool is true only for "1" or "true" in any case. Any other text, such
                        // as "yes", sets it false rather than leaving it unchanged, unlike the
                        // numeric keys.
                        RtspOverTcp = val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase);
                        break;
                    case nameof(NetworkCachingMs):
                        // A value that fails to parse leaves the field unchanged. Integers are
                        // parsed with the current culture, while the doubles use the invariant
                        // culture.
                        if (int.TryParse(val, out i)) NetworkCachingMs = i;
                        break;
                    case nameof(Fps):
                        if (int.TryParse(val, out i)) Fps = i;
                        break;
                    case nameof(Scale):
                        // NumberStyles.Any lets the value carry a sign or an exponent, so "-1" and
                        // "1e0" both parse.
                        if (double.TryParse(val, NumberStyles.Any, CultureInfo.InvariantCulture, out d)) Scale = d;
                        break;
                    case nameof(Loop):
                        Loop = val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase);
                        break;

                    // 编解码与画质
                    case nameof(HardwareDecode):
                        HardwareDecode = val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase);
                        break;
                    case nameof(SemAudio):
                        SemAudio = val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase);
                        break;
                    case nameof(DropLateFrames):
                        DropLateFrames = val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase);
                        break;
                    case nameof(SkipFrames):
                        SkipFrames = val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase);
                        break;
                    case nameof(ClockJitterZero):
                        ClockJitterZero = val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase);
                        break;
                    case nameof(ClockSynchroZero):
                        ClockSynchroZero = val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase);
                        break;

                    // 看门狗与重试参数
                    case nameof(WatchdogTickMs):
                        if (int.TryParse(val, out i)) WatchdogTickMs = i;
                        break;
                    case nameof(StaleFrameThresholdMs):
                        if (int.TryParse(val, out i)) StaleFrameThresholdMs = i;
                        break;
                    case nameof(FirstRetryDelayMs):
                        if (int.TryParse(val, out i)) FirstRetryDelayMs = i;
                        break;
                    case nameof(BackoffMultiplier):
                        if (double.TryParse(val, NumberStyles.Any, CultureInfo.InvariantCulture, out d)) BackoffMultiplier = d;
                        break;
                    case nameof(MaxRetryDelayMs):
                        if (int.TryParse(val, out i)) MaxRetryDelayMs = i;
                        break;
                    case nameof(CooldownAfterSuccessMs):
                        if (int.TryParse(val, out i)) CooldownAfterSuccessMs = i;
                        break;
                    case nameof(MaxConsecutiveRetries):
                        if (int.TryParse(val, out i)) MaxConsecutiveRetries = i;
                        break;
                    case nameof(JitterMs):
                        if (int.TryParse(val, out i)) JitterMs = i;
                        break;
                    case nameof(MinReconnectIntervalMs):
                        if (int.TryParse(val, out i)) MinReconnectIntervalMs = i;
                        break;

                    // 日志
                    case nameof(LogEnabled):
                        LogEnabled = val == "1" || val.Equals("true", StringComparison.OrdinalIgnoreCase);
                        break;
                    case nameof(LogDirectory):
                        // A blank value clears the field here, and the fallback after the loop
                        // then fills in the temp-folder path.
                        LogDirectory = string.IsNullOrWhiteSpace(val) ? null : val;
                        break;
                }
            }

            // For example, the line "LogDirectory=" sets null above, and this step swaps in the
            // temp path, so callers never see a blank directory after Load.
            if (string.IsNullOrWhiteSpace(LogDirectory))
            {
                LogDirectory = Path.Combine(Path.GetTempPath(), "QX2PlayerLogs");
            }
        }

        /// <summary>
        /// Overwrites the whole file from the current field values, so comments or unknown keys
        /// added by hand are lost. Bools are written as 1/0, which Load reads back to the same
        /// value.
        /// </summary>
        public static void Save()
        {
            // Integers use the current culture, matching how Load parses them, while the two
            // doubles use the invariant culture on both sides.
            var lines = new[]
            {
                "# QX2Box Player Config",
                nameof(RtspOverTcp) + "=" + (RtspOverTcp ? "1" : "0"),
                nameof(NetworkCachingMs) + "=" + NetworkCachingMs.ToString(),
                nameof(Fps) + "=" + Fps.ToString(),
                nameof(Scale) + "=" + Scale.ToString(CultureInfo.InvariantCulture),
                nameof(Loop) + "=" + (Loop ? "1" : "0"),

                // 编解码与画质
                nameof(HardwareDecode) + "=" + (HardwareDecode ? "1" : "0"),
                nameof(SemAudio) + "=" + (SemAudio ? "1" : "0"),
                nameof(DropLateFrames) + "=" + (DropLateFrames ? "1" : "0"),
                nameof(SkipFrames) + "=" + (SkipFrames ? "1" : "0"),
                nameof(ClockJitterZero) + "=" + (ClockJitterZero ? "1" : "0"),
                nameof(ClockSynchroZero) + "=" + (ClockSynchroZero ? "1" : "0"),

                nameof(WatchdogTickMs) + "=" + WatchdogTickMs.ToString(),
                nameof(StaleFrameThresholdMs) + "=" + StaleFrameThresholdMs.ToString(),
                nameof(FirstRetryDelayMs) + "=" + FirstRetryDelayMs.ToString(),
                nameof(BackoffMultiplier) + "=" + BackoffMultiplier.ToString(CultureInfo.InvariantCulture),
                nameof(MaxRetryDelayMs) + "=" + MaxRetryDelayMs.ToString(),
                nameof(CooldownAfterSuccessMs) + "=" + CooldownAfterSuccessMs.ToString(),
                nameof(MaxConsecutiveRetries) + "=" + MaxConsecutiveRetries.ToString(),
                nameof(JitterMs) + "=" + JitterMs.ToString(),
                nameof(MinReconnectIntervalMs) + "=" + MinReconnectIntervalMs.ToString(),

                nameof(LogEnabled) + "=" + (LogEnabled ? "1" : "0"),
                nameof(LogDirectory) + "=" + (LogDirectory ?? "")
            };

            // An exception from the write propagates to the caller, which on a first run includes
            // callers of Load.
            File.WriteAllLines(_cfgPath, lines);
        }
    }
}
