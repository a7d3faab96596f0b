using System;
using System.Globalization;
using Vlc.DotNet.Forms;

namespace JalneVo
{
    public enum VlcPerfil
    {
        Estavel,          // arquivo local / VOD
        BaixaLatencia,    // sinais ao vivo (câmera, TS)
        Mosaico,          // múltiplas cameras pequenas
        LinkInstavel      // LTE/4G com quedas
    }

    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }

    /// <summary>
    /// Options with a leading ':' apply to one media item; options with "--" in ExtraPlayerOptions
    /// apply to the whole player.
    /// </summary>
    public static class VlcPlayerHelper
    {
        /// <summary>
        /// Constrói os options de mídia (prefixados com ':') para :input e :rtsp.
        /// Use com ctrl.Play(uri, options) – URI completo (ex.: rtsp://ip:554/...).
        /// </summary>
        public static string[] MediaOptions(
            VlcPerfil perfil,
            bool rtspOverTcp = true,
            int? networkCachingMs = null,
            int? fps = null,
            double? scale = null,
            bool loop = false)
        {
            var opts = new System.Collections.Generic.List<string>();

            // transporte RTSP
            opts.Add(rtspOverTcp ? ":rtsp-tcp" : ":rtsp-udp");

            // caching por perfil (padrão 200 ms)
            int cacheMs;
            switch (perfil)
            {
                case VlcPerfil.BaixaLatencia:
                    cacheMs = 100;
                    break;
                case VlcPerfil.Mosaico:
                    cacheMs = 150;
                    break;
                case VlcPerfil.LinkInstavel:
                    cacheMs = 500;
                    break;
                default:
                    cacheMs = 200;
                    break;
            }
            // An explicit networkCachingMs always wins over the profile default, even zero; for
            // example LinkInstavel with 300 gives ":network-caching=300", not 500.
            opts.Add(":network-caching=" + (networkCachingMs ?? cacheMs));

            // headroom menor e pipeline mais leve
            if (fps.HasValue)
                opts.Add(":fps=" + fps.Value);
            else if (perfil == VlcPerfil.Mosaico || perfil == VlcPerfil.BaixaLatencia)
                opts.Add(":fps=15");

            // Invariant culture keeps the decimal point, so 0.75 becomes ":scale=0.75" instead of
            // "0,75" on a Portuguese system.
            if (scale.HasValue)
                opts.Add(":scale=" + scale.Value.ToString(CultureInfo.InvariantCulture));
            else if (perfil == VlcPerfil.Mosaico)
                opts.Add(":scale=0.5");

            // loop no caso de uso do MP4 "para emular tempo real"
            if (loop)
                opts.Add(":input-repeat=65535");

            return opts.ToArray();
        }

        /// <summary>
        /// Extra options do player (ctrl.VlcMediaplayerOptions).
        /// </summary>
        public static string[] ExtraPlayerOptions(VlcPerfil perfil, bool semAudio = false)
        {
            // The title overlay is always suppressed, whatever the profile.
            var e = new System.Collections.Generic.List<string> { "--no-video-title-show" };

            if (semAudio) e.Add("--no-audio");

            // Estavel adds nothing beyond the base options.
            switch (perfil)
            {
                case VlcPerfil.BaixaLatencia:
                case VlcPerfil.Mosaico:
                    e.Add("--drop-late-frames");
                    e.Add("--skip-frames");
                    break;
                case VlcPerfil.LinkInstavel:
                    e.Add("--http-reconnect");
                    // The TCP connection timeout is in milliseconds, so 15000 is 15 seconds.
                    e.Add("--ipv4-timeout=15000");
                    break;
            }
            return e.ToArray();
        }

        /// <summary>
        /// Conveniência: monta os options de mídia e roda com perfil.
        /// </summary>
        public static void PlayWithProfile(
            VlcControl ctrl,
            System.Uri uri,
            VlcPerfil perfil = VlcPerfil.Estavel,
            bool rtspOverTcp = true,
            int? networkCachingMs = null,
            int? fps = null,
            double? scale = null,
            bool loop = false)
        {
            // The extra player options are not applied here; the caller must set them on the
            // control separately.
            var opts = MediaOptions(perfil, rtspOverTcp, networkCachingMs, fps, scale, loop);
            ctrl.Play(uri, opts);
        }
    }
}
