namespace Video_Player.Tests
{
    using Video_Player.Properties;
    using Xunit;

    public class SettingsTests
    {
        /// <summary>
        /// The windows read these defaults as unset: the slider keeps its volume, the menus their
        /// font size, the settings window falls back to French, and the first start shows the terms.
        /// </summary>
        [Fact]
        public void DefaultsAreReadAsUnsetByTheWindows()
        {
            Settings settings = Settings.Default;

            Assert.Equal("-1", settings["VolumeMediaElement"].ToString());
            Assert.Equal("0", settings["FontSize"].ToString());
            Assert.Equal(19, settings.TranslateIndex);
            Assert.Equal("fr", settings.TranslateCode);
            Assert.NotEqual("MediaElement", settings["VlcLocation"].ToString());
        }
    }
}
