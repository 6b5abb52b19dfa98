/*
 * Two test classes. ContentTests builds a TestGame for each test and runs one frame so a
 * GraphicsDevice exists, then loads every name from Assets with ContentManager.Load, calling it
 * through reflection with each asset's type; after that it checks each sprite map against its
 * sheet and draws letters a font may lack. LocalizationTests reads Localization's non-public
 * static string properties and its resource set through reflection, then builds levels, stash
 * items and missions and checks that their texts exist and format with the arguments their callers
 * pass.
 */
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Renlevan.Common.Localization;

namespace Renlevan.Tests
{
    /// <summary>
    /// The content the game loads (a real window and GraphicsDevice: run under Xvfb, with
    /// ALSOFT_DRIVERS=null for sound).
    /// </summary>
    [Collection("GraphicsDevice")]
    public class ContentTests : IDisposable
    {
        /// <summary>
        /// Created in the constructor and disposed in Dispose, so each test gets a new window and
        /// device.
        /// </summary>
        readonly TestGame _game;

        public ContentTests()
        {
            _game = new TestGame();
            // One frame runs the game's start-up, so the graphics device exists before any content
            // is loaded.
            _game.RunOneFrame();
        }

        public void Dispose()
        {
            _game.Dispose();
        }

        /// <summary>
        /// Each sheet name gives two assets: a spritesheet_ texture and a spritemap_ rectangle
        /// dictionary of the same name.
        /// </summary>
        static readonly string[] Sheets = { "game_color", "game_monocolor", "game_gameboy", "game_office", "game_vector", "game_common", "level", "mysterybox", "ui" };

        static readonly string[] Sounds =
        {
            "fruit", "multipoint", "multiplier", "fruitbomb", "snail", "supersizer", "crash", "fruitmagnet", "plasmacatch",
            "paradisebonus", "pollenator", "trailblazer", "trailblazer_step_c", "trailblazer_step_cup", "trailblazer_step_d",
            "trailblazer_step_dup", "trailblazer_step_e", "trailblazer_step_f", "trailblazer_step_fup", "trailblazer_step_g",
            "trailblazer_step_gup", "trailblazer_step_a", "trailblazer_step_aup", "trailblazer_step_b", "trailblazer_arrow",
            "trailblazer_completed", "trailblazer_failed", "pointcube", "impact", "paradise_entry", "mysterybox",
            "mission_completed", "all_missions_completed", "paradise_delay", "overtake", "mysterybox_award", "button",
            "level_unlock", "level_reward", "blink", "heartbeat", "onetwothreetechno", "upgrade", "stashfruit"
        };

        static readonly string[] Songs =
        {
            "laidback3", "laidback5", "laidback1", "rescue", "atmosphere", "happy_organ", "shang_background1", "bud_peculiar",
            "moongazer", "laidback2", "office", "live_wire"
        };

        static readonly string[] Rasters =
        {
            "raster_scanline", "raster_scanline_rotated", "raster_led", "raster_led_highlight", "raster_ledgrid", "raster_lcd1",
            "raster_lcd4", "raster_lcd4_highlight", "raster_gameboy"
        };

        /// <summary>
        /// Every asset name the code loads, with the type it loads it as.
        /// </summary>
        static List<(Type Type, string Name)> Assets()
        {
            List<(Type, string)> assets = new List<(Type, string)>();
            foreach (string sheet in Sheets)
            {
                assets.Add((typeof(Texture2D), "Graphics/spritesheet_" + sheet));
                assets.Add((typeof(Dictionary<string, Rectangle>), "Graphics/spritemap_" + sheet));
            }
            assets.AddRange(Rasters.Select(r => (typeof(Texture2D), "Graphics/Effects/" + r)));
            // The last three textures sit at the content root, not under Graphics.
            assets.AddRange(new[] { "Graphics/Particles/4x4pixel", "blank", "explosion", "smoke" }.Select(t => (typeof(Texture2D), t)));
            assets.AddRange(new[] { "resolveShadowsEffect", "reductionEffect", "2xMultiBlend" }.Select(e => (typeof(Effect), e)));
            assets.AddRange(new[] { "Fonts/snake_score", "Fonts/snake_multiplier", "menufont" }.Select(f => (typeof(SpriteFont), f)));
            assets.AddRange(Sounds.Select(s => (typeof(SoundEffect), "Sounds/" + s)));
            assets.AddRange(Songs.Select(s => (typeof(Song), "Sounds/Music/" + s)));
            return assets;
        }

        [Fact]
        public void EveryAssetTheGameLoadsLoadsAsItsTypeAndEachMapFitsOnItsSheet()
        {
            // A separate ContentManager with the same root as TestGame, so the game's own Content
            // is not used.
            ContentManager content = new ContentManager(_game.Services, "Android/Assets/Content");
            // Load is generic, and the type is only known per asset at run time, so it is fetched
            // once here and closed over each type with MakeGenericMethod below.
            MethodInfo load = typeof(ContentManager).GetMethod("Load");
            Dictionary<string, object> loaded = new Dictionary<string, object>();

            foreach ((Type type, string name) in Assets())
            {
                // Invoke wraps any exception Load throws in a TargetInvocationException, so a
                // missing or unreadable asset fails the test here.
                object asset = load.MakeGenericMethod(type).Invoke(content, new object[] { name });
                Assert.IsAssignableFrom(type, asset);
                // Kept by name so that the second pass can pair each sheet with its map.
                loaded[name] = asset;
            }

            foreach (string sheet in Sheets)
            {
                Texture2D texture = (Texture2D)loaded["Graphics/spritesheet_" + sheet];
                Dictionary<string, Rectangle> map = (Dictionary<string, Rectangle>)loaded["Graphics/spritemap_" + sheet];
                Assert.NotEmpty(map);
                // Every rectangle must lie wholly inside the texture and must not be the empty
                // rectangle; on a 512×512 sheet, for example, (0, 0, 512, 512) passes but (500, 0,
                // 20, 20) fails. The message names the sheet and the rectangle.
                Assert.All(map.Values, rect => Assert.True(texture.Bounds.Contains(rect) && !rect.IsEmpty, sheet + " " + rect));
            }

            // Player names and network names may hold any letter: an unknown glyph draws the
            // default character instead of throwing.
            foreach (string font in new[] { "Fonts/snake_score", "Fonts/snake_multiplier", "menufont" })
            {
                // A CJK character and an accented letter must measure wider than zero rather than
                // throw.
                Assert.True(((SpriteFont)loaded[font]).MeasureString("\u4E2D\u00C5").X > 0, font);
            }
        }

    }

    /// <summary>
    /// The English strings: every designer property, and the keys the code looks up by name.
    /// </summary>
    public class LocalizationTests
    {
        static readonly Type LocalizationType = typeof(Localization);

        static string Text(string property)
        {
            // The designer properties are internal and static, so NonPublic and a null target are
            // needed.
            return (string)LocalizationType.GetProperty(property, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        [Fact]
        public void EveryLocalizationPropertyHasTextButTheHiddenContributors()
        {
            // Only string properties count, which leaves out ResourceManager and any other
            // non-text members.
            PropertyInfo[] properties = LocalizationType.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.PropertyType == typeof(string)).ToArray();

            // Guards against an empty array, on which Assert.All would pass without checking
            // anything.
            Assert.True(properties.Length > 300);
            Assert.All(properties, p => Assert.NotNull(p.GetValue(null)));
            // The code hides the contributors' names behind String_ContributorNN keys: those stay blank.
            Assert.All(Localization.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true).Cast<DictionaryEntry>(),
                e => Assert.True((string)e.Value != "" || Regex.IsMatch((string)e.Key, "^String_Contributor[0-9]{2}$"), (string)e.Key));
        }

        [Fact]
        public void TextsLookedUpByKeyExistAndFormatWithTheArgumentsTheirCallersPass()
        {
            LevelManager levels = new LevelManager();
            levels.InitLevels();
            Assert.All(levels.GetLevels(), level =>
                Assert.False(string.IsNullOrEmpty(level.DisplayName) || string.IsNullOrEmpty(level.DisplayDescription)));

            StashManager stash = new StashManager();
            // The two departments are combined as flags, so items from both come back.
            List<StashItem> items = stash.GetStashItemList(StashDepartment.Boosters | StashDepartment.Extras);
            Assert.NotEmpty(items);
            Assert.All(items, item =>
            {
                Assert.False(string.IsNullOrEmpty(item.Title) || string.IsNullOrEmpty(item.GeneralDescription), item.Id);
                Assert.All(item.GetUpgradeList(), upgrade => Assert.False(string.IsNullOrEmpty(upgrade), item.Id));
            });

            // Mission descriptions are formatted with the mission's two parameters.
            MissionManager missions = new MissionManager(3);
            missions.InitMissions();
            // Mission ids are probed from 1 to 20000, and ids with no mission return null and are
            // dropped.
            List<Mission> all = Enumerable.Range(1, 20000).Select(missions.GetMission).Where(m => m != null).ToList();
            Assert.True(all.Count > 50);
            // A "{" left in a description means a placeholder was not filled by the mission's
            // parameters.
            Assert.All(all, mission => Assert.DoesNotContain("{", mission.Description));

            // Texts the screens format with one argument must show it and not ask for more.
            foreach (string property in new[] { "String_ScoreLabel", "String_StashLabel", "String_StashLabelSplit", "String_CollectedLabel",
                "String_ToGo", "String_With", "String_Brackets1", "String_DailyReward_Description", "String_RankGlobalDownTopN",
                "String_UpgradeBoosterQuestion" })
            {
                Assert.Contains("\u0001", string.Format(Text(property), "\u0001"));
            }
            // String_Brackets3 takes three arguments, for example 1, 2 and 3 giving "(1, 2, 3)".
            Assert.Equal("(1, 2, 3)", string.Format(Text("String_Brackets3"), 1, 2, 3));
        }
    }
}
