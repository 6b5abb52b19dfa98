namespace Renlevan.Tests
{
    /// <summary>
    /// PlatformSupport.Settings on the Android host's shared preferences, kept in a temporary folder.
    /// GlobalData.Context and the folder are process-wide, so these tests share one collection.
    /// </summary>
    [Collection("GlobalData.Context")]
    public class PlatformSupportTests : HostTest
    {
        [Fact]
        public void EachStoredTypeIsWrittenReadBackAndExists()
        {
            Assert.False(Settings.ExistsSetting("flag"));
            Assert.Equal(7, Settings.ReadSetting<int>("count", 7));

            Settings.WriteSetting<bool>("flag", true);
            Settings.WriteSetting<string>("name", "SNAKE");
            Settings.WriteSetting<int>("count", -12);
            Settings.WriteSetting<uint>("big", 4000000000u);
            Settings.WriteSetting<float>("scale", 1.25f);

            foreach (string key in new[] { "flag", "name", "count", "big", "scale" })
            {
                Assert.True(Settings.ExistsSetting<object>(key), key);
            }
            Assert.True(Settings.ReadSetting<bool>("flag", false));
            Assert.Equal("SNAKE", Settings.ReadSetting<string>("name"));
            Assert.Equal(-12, Settings.ReadSetting<int>("count", 0));
            Assert.Equal(4000000000u, Settings.ReadSetting<uint>("big", 0u));
            Assert.Equal(1.25f, Settings.ReadSetting<float>("scale", 0f));

            // Writing null removes the key.
            Settings.WriteSetting<string>("name", null);
            Assert.False(Settings.ExistsSetting("name"));
            Assert.Null(Settings.ReadSetting<string>("name"));
        }

        [Fact]
        public void ValuesSurviveANewRun()
        {
            Settings.WriteSetting<string>("playername", "ADA");
            Settings.BeginAtomicSetting(true);
            Settings.WriteAtomicSetting<int>("playcount", 3);
            Settings.WriteAtomicSetting<bool>("lasttrailfinished", true);
            Settings.EndAtomicSetting();

            // A new activity is a new run of the app: it reads the preferences from their file.
            GlobalData.Context = new AndroidGameActivity();

            Assert.Equal("ADA", Settings.ReadSetting<string>("playername", null));
            Settings.BeginAtomicSetting(false);
            Assert.Equal(3, Settings.ReadAtomicSetting<int>("playcount", 0));
            Assert.True(Settings.ReadAtomicSetting<bool>("lasttrailfinished", false));
            Settings.EndAtomicSetting();
        }
    }
}
