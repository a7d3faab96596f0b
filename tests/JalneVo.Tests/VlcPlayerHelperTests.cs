/*
 * Pins the option strings VlcPlayerHelper builds for each VlcPerfil: the per-media ":" options and
 * the player-wide "--" options.
 */
using Xunit;

namespace JalneVo.Tests
{
    public class VlcPlayerHelperTests
    {
        [Fact]
        public void MediaOptionsFollowTheProfileUnlessAValueIsGiven()
        {
            // Defaults by profile: Estavel uses 200 ms caching and no fps, BaixaLatencia uses 100
            // ms with 15 fps, and Mosaico adds scale 0.5.
            Assert.Equal(new[] { ":rtsp-tcp", ":network-caching=200" }, VlcPlayerHelper.MediaOptions(VlcPerfil.Estavel));
            Assert.Equal(new[] { ":rtsp-tcp", ":network-caching=100", ":fps=15" },
                         VlcPlayerHelper.MediaOptions(VlcPerfil.BaixaLatencia));
            Assert.Equal(new[] { ":rtsp-udp", ":network-caching=150", ":fps=15", ":scale=0.5" },
                         VlcPlayerHelper.MediaOptions(VlcPerfil.Mosaico, rtspOverTcp: false));
            // Given values replace the profile's own, 0 ms caching included, and looping becomes
            // input-repeat=65535.
            Assert.Equal(new[] { ":rtsp-tcp", ":network-caching=0", ":fps=25", ":scale=0.75", ":input-repeat=65535" },
                         VlcPlayerHelper.MediaOptions(VlcPerfil.LinkInstavel, true, 0, 25, 0.75, true));
        }

        [Fact]
        public void ExtraPlayerOptionsAddWhatEachProfileNeeds()
        {
            // Each profile starts with --no-video-title-show; passing true adds --no-audio.
            Assert.Equal(new[] { "--no-video-title-show" }, VlcPlayerHelper.ExtraPlayerOptions(VlcPerfil.Estavel));
            Assert.Equal(new[] { "--no-video-title-show", "--no-audio", "--drop-late-frames", "--skip-frames" },
                         VlcPlayerHelper.ExtraPlayerOptions(VlcPerfil.Mosaico, true));
            Assert.Equal(new[] { "--no-video-title-show", "--http-reconnect", "--ipv4-timeout=15000" },
                         VlcPlayerHelper.ExtraPlayerOptions(VlcPerfil.LinkInstavel));
        }
    }
}
