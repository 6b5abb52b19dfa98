/*
 * Builds the game's fixed set of Level objects in memory and hands them out as a list or by id.
 * The constructor only creates an empty list. InitLevels is the only code that fills it, so it
 * must run before GetLevel, GetLevels or GetLastLevelId return anything useful. InitLevels reuses
 * one local variable for every level: it creates the level, configures it through a chain of
 * setter calls, and appends it. As a result, list position and the id passed to each constructor
 * both run 0 to 11. The lookup methods read that shared list and never change it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// Implements ILevelManager around a single list. No member here removes or reorders entries,
    /// and InitLevels only appends, so calling InitLevels a second time would place a second full
    /// set of twelve levels after the first.
    /// </summary>
    public class LevelManager : ILevelManager
    {
        /// <summary>
        /// Shared store that InitLevels fills and every other member reads. It is assigned only in
        /// the constructor, so it is never null afterwards.
        /// </summary>
        private List<Level> _levelList;

        /// <summary>
        /// Returns the same list instance as GetLevels, not a copy. A caller that adds or removes
        /// entries through it changes what GetLevel and GetLastLevelId report.
        /// </summary>
        public List<Level> LevelList
        {
            get { return _levelList; }
        }

        /// <summary>
        /// Leaves the list empty, so until InitLevels runs GetLevel returns null for every id and
        /// GetLastLevelId returns -1.
        /// </summary>
        public LevelManager()
        {
            _levelList = new List<Level>();
        }

        /// <summary>
        /// Appends twelve configured levels in id order. Each block constructs a Level, calls
        /// setters on it, then adds it, but blocks differ in which setters they call. For example,
        /// level 6 makes no SetGridColors or SetGradientColors call, so it keeps whatever the Level
        /// object holds without those calls. Nothing checks for a repeated id or string key; levels
        /// 0 and 10 already share their second argument.
        /// </summary>
        public void InitLevels()
        {

            //----------------------------------
            // NORMAL LEVELS CONTINUE NUMBERING
            // Start at 0
            //----------------------------------


                Color backColor;
                // Built from integer channels, so alpha is the full 255. The same value feeds all
                // three gradient colors and the second indicator color below, which keeps them
                // matching.
                Color bgColor = new Color(50,0,0);
                // The leading 0 is this block's id. Ids must stay consecutive from 0 in insertion
                // order, because GetLastLevelId counts entries rather than reading ids.
                var level = new Level(0, "String_1967", "String_DarkAges", "level_dark", "level_dark");
            // Every block follows the same mission numbering: ten times (id + 1), plus 1 to 3.
            // Level 0 gets 11 to 13, level 9 gets 101 to 103, and level 11 gets 121 to 123.
            level.SetMissions(11, 12, 13);
                level.SetScreenEffects(ScreenEffectType.Shadow, ScreenEffectType.Light);
                level.SetContent("color", null, "laidback3");
                level.MainSettings(Color.White, BlendState.Additive, false);
                // Multiplying a Color by a float scales all four channels, alpha included.
                // Color.White * 0.2f therefore becomes (51, 51, 51, 51), a dim, mostly transparent
                // white rather than an opaque grey.
                level.SetGridColors(Color.White, Color.White, Color.White, Color.White * 0.2f,
                    Color.Transparent, Level.DefaultPlasmaBallColorWithAlpha, 0, Vector2.Zero);
                // All three colors are the same bgColor, so the positions 0, 0 and 1 have no
                // differing colors to spread between. This call takes six arguments, while levels
                // 1 to 11 pass a seventh boolean, so the last parameter here comes from a default
                // or another overload.
                level.SetGradientColors(bgColor, bgColor, bgColor, 0, 0, 1);
                // Scaling by 0.1f and 0.3f lowers alpha along with the color, so the eighth and
                // ninth arguments are faint translucent oranges rather than solid ones.
                level.SetIndicatorColors(Color.White, bgColor, Color.Orange, Color.LightGreen, Color.Green, Color.Red, Color.OrangeRed, Color.DarkOrange * 0.1f, Color.Orange*0.3f, 0f, 1.3f);
                level.SetFruitMagnet(BlendState.Additive, Color.Gray, Level.DefaultPlasmaBallColorWithAlpha, true, false, true);
                // The second trail color, new Color(18, 191, 191), is written out again on levels
                // 3 and 6 rather than shared. The trailing number is set per level, ranging from
                // 800 to 2000 across the blocks.
                level.SetTrailBlazer(BlendState.Additive, Color.White, new Color(18, 191, 191), "trail", 1240);
                // Every level registers a note set at key 0. Levels with several sets (4, 6, 8 and
                // 9) list them from the highest key down to 0.
                level.SetTrailBlazerNotes(0, new[] { 0, 2, 7 });
                // Add stores a reference to this Level. The next block points the local at a new
                // object, so later setter calls cannot reach this one. If a block lost its new
                // Level line, its setters would modify the previous level, and Add would put that
                // same object into the list twice.
                _levelList.Add(level);

                // Declared without a value at the top of the method and first assigned here; only
                // level 1 uses it.
                backColor = new Color(0, 180, 180);
                Color col2 = new Color(0, 100, 100);
                // Level 1 passes different strings as its last two arguments, whereas levels 0, 2,
                // 5, 8, 9, 10 and 11 repeat one string for both.
                level = new Level(1, "String_1988", "String_BlueLed", "level_blueled", "level_ultrablue");
            level.SetMissions(21, 22, 23);
                // Only levels 1, 4 and 5 call SetSnakePercentage. All three pass 125 as the second
                // value; level 4 passes 500 as the first where the other two pass 250.
                level.SetSnakePercentage(250, 125);
                level.SetScreenEffects(ScreenEffectType.LEDRaster, ScreenEffectType.Light);
            level.SetContent("color", null, "laidback5");
                level.MainSettings(Color.White, BlendState.Additive, false);
                level.SetGridColors(backColor, Color.White, backColor, Color.Transparent,
                    Color.Transparent, Color.Teal * 0.4f, 0, Vector2.Zero);
                level.SetIndicatorColors(Color.White, Color.Transparent, Color.Orange, Color.LightGreen, Color.Green, Color.Red, Color.OrangeRed, Color.Teal * 0.8f, Color.Teal * 0.5f, 1, 1.5f);
                // Positions 0.35f, 0.6f and 0.7f lie between 0 and 1 in increasing order, as do
                // the positions in every other gradient call in this method.
                level.SetGradientColors(Color.Black, col2, Color.Black, 0.35f, 0.6f, 0.7f, true);
                {level.RotateFadeInTime = 3000; }
                level.SetFruitMagnet(BlendState.Additive, Color.Gray, Level.DefaultPlasmaBallColor * 0.4f, true, false, true); 
                level.SetTrailBlazer(BlendState.AlphaBlend, new Color(150, 255, 150)*0.7f, Color.Transparent, "trail_simple", 1080);
                level.SetTrailBlazerNotes(0, new[] { 0, 5, 7 }); // 0 5 7
                _levelList.Add(level);

                level = new Level(2, "String_1983", "String_GreenMonitor", "level_green", "level_green");
            level.SetMissions(31, 32, 33);
                level.SetScreenEffects(ScreenEffectType.Scanline, ScreenEffectType.Distortion, ScreenEffectType.Light, ScreenEffectType.Border);
                level.SetContent("monocolor", null, "laidback1");
                level.MainSettings(Color.LimeGreen, BlendState.Additive, true);
                level.SetGridColors(Color.LimeGreen, Color.LimeGreen, Color.LimeGreen, Color.Transparent,
                    Color.Black, Color.LimeGreen * 0.2f, 0, Vector2.Zero);
                level.SetGradientColors(new Color(0, 30, 0), Color.DarkGreen, Color.Black, 0.2f, 0.3f, 0.8f, true); 
                // SetDisplayColors is called only on levels 2, 5, 7, 9, 10 and 11. Color.Lerp with
                // 0.5f mixes Orange and LimeGreen halfway, channel by channel. The next line
                // passes the identical mix as its third indicator color, so both places show the
                // same tint.
                level.SetDisplayColors(Color.White, Color.Lerp(Color.Orange, Color.LimeGreen, 0.5f), Color.LightGreen, Color.Green, Color.White);
                level.SetIndicatorColors(Color.White, Color.Transparent, Color.Lerp(Color.Orange, Color.LimeGreen, 0.5f), Color.LightGreen, Color.Green, Color.White, Color.White, Color.LimeGreen*0.6f, Color.LimeGreen * 0.3f, 1, 2);
                level.SetFruitMagnet(BlendState.Additive, Color.LimeGreen, Color.LimeGreen * 0.4f, false, false, true);
                level.SetTrailBlazer(BlendState.AlphaBlend, Color.LimeGreen, Color.LimeGreen, "trail", 1260);
                level.SetTrailBlazerNotes(0, new[] {0, 2, 7});

                // new Vector2(3.1f) sets both X and Y to 3.1. Levels 2, 4 and 8 pass 1 as the
                // first argument; levels 7 and 10 pass 2.
                level.SetSpecialGraphic(1, "grid", Color.LimeGreen, Vector2.Zero, Vector2.Zero, new Vector2(3.1f), 0f);

                _levelList.Add(level);

                level = new Level(3, "String_1991", "String_Gameboy", "level_playboy", "level_advancedboy");
            level.SetMissions(41, 42, 43);
                level.SetScreenEffects(ScreenEffectType.GameboyRaster, ScreenEffectType.Light, ScreenEffectType.Border);
                level.SetContent("gameboy", null, "rescue");
                // MainSettings here uses AlphaBlend while the fruit magnet below stays Additive.
                // Blend modes are therefore set per call, not once per level.
                level.MainSettings(Color.White, BlendState.AlphaBlend, true);
                // Only levels 3 and 9 pass a nonzero seventh grid argument together with a nonzero
                // Vector2: 0.7f with (2, 4) here, and 0.2f with (4, 4) on level 9.
                level.SetGridColors(Color.Salmon, Color.White, Color.LightGray, Color.Transparent,
                    Color.Black * 0.5f, Color.Teal * 0.2f, 0.7f, new Vector2(2, 4));
                level.SetGradientColors(new Color(20, 49, 48), new Color(72, 128, 128), new Color(143, 149, 148), 0.2f, 0.6f, 0.8f,
                    false); 
                level.SetIndicatorColors(Color.White, Color.Black, Color.Orange, Color.LightGreen, Color.Green, Color.Red, Color.OrangeRed, Color.Transparent, Color.Transparent, 0,0);
                level.SetFruitMagnet(BlendState.Additive, Color.Gray, Level.DefaultPlasmaBallColor * 0.5f, true, false, true); 
                level.SetTrailBlazer(BlendState.AlphaBlend, Color.White, new Color(18, 191, 191), "trail", 1100);
                level.SetTrailBlazerNotes(0, new[] { 3, 5, 10 });
                // SetFruitWobble and AllowSmoothRotation appear only on this level.
                level.SetFruitWobble(500);
                level.AllowSmoothRotation = true;
                _levelList.Add(level);

                // Reused for the grid, its 0.2f form and the trail at 0.5f. col3 * 0.2f yields
                // (33, 33, 51, 51), because the full alpha of 255 is scaled too.
                Color col3 = new Color(165, 165, 255);
                level = new Level(4, "String_1986", "String_ComputerSpace", "level_c64", "level_captain64");
            level.SetMissions(51, 52, 53);
                level.SetSnakePercentage(500, 125);
                level.SetScreenEffects(ScreenEffectType.Border);
            level.SetContent("color", null, "atmosphere");
                level.MainSettings(Color.White, BlendState.AlphaBlend, true);
                level.SetGridColors(col3, Color.White, col3, Color.Transparent,
                    col3, col3*0.2f, 0, Vector2.Zero);
                level.SetGradientColors(new Color(60, 60, 225), new Color(66, 66, 231), new Color(72, 72, 237), 0, 0.5f, 1f,
                    false);
                level.SetIndicatorColors(Color.White, Color.Transparent, Color.Orange, Color.LightGreen, Color.Green, Color.Red, Color.OrangeRed, Color.Transparent, Color.Transparent, 0, 0);
                level.SetFruitMagnet(BlendState.Additive, Color.Gray, Level.DefaultPlasmaBallColorWithAlpha, true, false, true); 
                level.SetTrailBlazer(BlendState.AlphaBlend, col3 * 0.5f, Color.Transparent, "trail_simple", 948);
                // Level 4 carries twenty-three note sets, keyed from 83 down to 0 in steps of two
                // to four.
                level.SetTrailBlazerNotes(83, new[] { 0, 4, 7 }); // 0 4 7
                level.SetTrailBlazerNotes(79, new[] { 0, 2, 9 }); // 0 2 9
                level.SetTrailBlazerNotes(75, new[] { 0,4,7 });
                level.SetTrailBlazerNotes(72, new[] { 2,7,9 });
                level.SetTrailBlazerNotes(68, new[] { 0,4, 7 });
                level.SetTrailBlazerNotes(64, new[] { 0, 2, 7, 9 });
                level.SetTrailBlazerNotes(60, new[] { 0, 4 });
                level.SetTrailBlazerNotes(56, new[] { 2, 7 });
                level.SetTrailBlazerNotes(52, new[] { 0, 4, 7 });
                level.SetTrailBlazerNotes(48, new[] { 0, 2 });
                level.SetTrailBlazerNotes(44, new[] { 4,7 });
                level.SetTrailBlazerNotes(40, new[] { 0, 2, 5, 9 });
                level.SetTrailBlazerNotes(36, new[] { 4, 7 });
                level.SetTrailBlazerNotes(32, new[] { 5, 9 });
                level.SetTrailBlazerNotes(29, new[] { 0, 5,9 });
                level.SetTrailBlazerNotes(25, new[] { 0,2 });
                level.SetTrailBlazerNotes(21, new[] { 4,7 });
                level.SetTrailBlazerNotes(17, new[] { 0, 2, 7, 9 });
                level.SetTrailBlazerNotes(13, new[] { 4, 7 });
                level.SetTrailBlazerNotes(10, new[] { 0, 2, 9 });
                level.SetTrailBlazerNotes(6, new[] { 0, 4, 7 });
                level.SetTrailBlazerNotes(2, new[] { 0,2,7 });
                level.SetTrailBlazerNotes(0, new[] { 4,7 });
                level.SetSpecialGraphic(1,"basicbytes", Color.White, new Vector2(0, -295), Vector2.Zero, new Vector2(1.5f), 0f);

                _levelList.Add(level);

                // Declares two colors on one line. red2 fills all three gradient colors, as
                // bgColor does on level 0.
                Color red = new Color(255, 40, 40), red2 = new Color(80,20,20);
                level = new Level(5, "String_1989", "String_RedLed", "level_redled", "level_redled");
            level.SetMissions(61, 62, 63);
                level.SetSnakePercentage(250, 125);
                level.SetScreenEffects(ScreenEffectType.LEDRaster, ScreenEffectType.Border);
            level.SetContent("monocolor", null, "happy_organ");
                level.MainSettings(red, BlendState.AlphaBlend, false);
                // red * 0.4f scales (255, 40, 40, 255) to (102, 16, 16, 102), so the sixth grid
                // color is a translucent dark red.
                level.SetGridColors(red, red, red, Color.Transparent,
                    Color.Black, red * 0.4f, 0, Vector2.Zero);
                level.SetGradientColors(red2, red2, red2, 0, 1, 1, false);
                // Each Lerp with 0.2f keeps 80 percent of the first color and takes 20 percent
                // from red, pulling the orange and greens toward this level's palette. The next
                // line passes the same three mixes to the indicators.
                level.SetDisplayColors(Color.White, Color.Lerp(Color.Orange, Color.Red, 0.2f), Color.Lerp(Color.LightGreen, Color.Red, 0.2f), Color.Lerp(Color.Green, Color.Red, 0.2f), Color.White);
                level.SetIndicatorColors(Color.White, Color.Transparent, Color.Lerp(Color.Orange, Color.Red, 0.2f), Color.Lerp(Color.LightGreen, Color.Red, 0.2f), Color.Lerp(Color.Green, Color.Red, 0.2f), Color.Red, Color.Red, Color.Black*0.5f, Color.Black * 0.5f, 1, 2);
                // red * 0.25f also cuts alpha to a quarter, so the magnet's second color is a
                // faint, translucent version of the first.
                level.SetFruitMagnet(BlendState.Additive, red,red*0.25f, false, false, true); 
                level.SetTrailBlazer(BlendState.AlphaBlend, red, Color.Transparent, "trail_simple", 1212);
                level.SetTrailBlazerNotes(0, new[] { 0, 4, 7, 9 }); // 0 4 7 9
                _levelList.Add(level);

                level = new Level(6, "String_1984", "String_CathodRayTube", "level_crt", "level_cathodraytube");
            level.SetMissions(71, 72, 73);
                level.SetScreenEffects(ScreenEffectType.Distortion, ScreenEffectType.Light, ScreenEffectType.Scanline, ScreenEffectType.RGBShift);
            level.SetContent("color", null, "shang_background1");
                level.MainSettings(Color.White, BlendState.Additive, true);
                level.SetIndicatorColors(Color.White, Color.Transparent, Color.Orange, Color.LightGreen, Color.Green, Color.Red, Color.OrangeRed, Color.Teal, Color.Teal * 0.5f, 1, 1.5f);
                level.SetFruitMagnet(BlendState.Additive, Color.Gray, Level.DefaultPlasmaBallColor*0.6f, true, false, true); 
                level.SetTrailBlazer(BlendState.Additive, Color.White, new Color(18, 191, 191), "trail", 1600);
                // Level 6 registers fourteen note sets, keyed from 85 down to 0.
                level.SetTrailBlazerNotes(85, new[] { 3, 7 });  // 3 7
                level.SetTrailBlazerNotes(82, new[] { 2, 7});  // 2 7
                level.SetTrailBlazerNotes(71, new[] { 3, 5, 8}); // 3 5 8
                level.SetTrailBlazerNotes(64, new[] { 0, 3, 7 });  // 0 3 7
                level.SetTrailBlazerNotes(58, new[] { 3, 7, 8}); // 3 7 8
                level.SetTrailBlazerNotes(52, new[] { 0, 3, 7 });  // 0 3 7
                level.SetTrailBlazerNotes(38, new[] { 2, 5, 8}); // 2 5 8
                level.SetTrailBlazerNotes(36, new[] { 0, 3, 7 });  // 0 3 7
                level.SetTrailBlazerNotes(32, new[] { 3, 7 });  // 3 7
                level.SetTrailBlazerNotes(26, new[] { 2, 5 });  // 2 5
                level.SetTrailBlazerNotes(23, new[] { 0, 3, 7 });  // 0 3 7
                level.SetTrailBlazerNotes(19, new[] { 3, 7 });  // 3 7
                level.SetTrailBlazerNotes(10, new[] { 2, 7 });  // 2 7
                level.SetTrailBlazerNotes(0, new[] { 0, 3, 7 });  // 0 3 7
                _levelList.Add(level);

                // Reused for the main tint, the grid, the magnet and the trail, and mixed at 0.2f
                // into the display and indicator greens.
                Color col37 = new Color(240, 210, 100);
                level = new Level(7, "String_1984", "String_AmberMonitor", "level_amber", "level_p3phosphor");
            level.SetMissions(81, 82, 83);
                level.SetScreenEffects(ScreenEffectType.Scanline, ScreenEffectType.Light, ScreenEffectType.Border, ScreenEffectType.Rollbar);
                level.SetContent("monocolor", null, "bud_peculiar");
                level.MainSettings(col37, BlendState.AlphaBlend, true);
                level.SetGridColors(col37, col37, col37, Color.White * 0.3f,
                    Color.Black, col37 * 0.2f, 0, Vector2.Zero);
                level.SetGradientColors(new Color(88, 54, 19), new Color(138, 94, 49), new Color(68, 34, 0), 0.2f, 0.4f, 0.8f,
                    false);
                level.SetDisplayColors(Color.White, Color.Orange, Color.Lerp(Color.LightGreen, col37, 0.2f), Color.Lerp(Color.Green, col37, 0.2f), Color.White);
                level.SetIndicatorColors(Color.White, Color.Transparent, Color.Orange, Color.Lerp(Color.LightGreen, col37, 0.2f), Color.Lerp(Color.Green, col37, 0.2f), Color.White, Color.White, Color.Transparent, Color.Transparent, 0, 0);
                level.SetFruitMagnet(BlendState.Additive, col37, col37*0.25f, false, false, true); 
                level.SetTrailBlazer(BlendState.AlphaBlend, col37, col37, "trail", 1100);
                level.SetTrailBlazerNotes(0, new[] { 4, 7, 9 }); // 4 7 9
                // new Vector2(1) gives an unscaled graphic. The last argument, -1, matches level
                // 8, while levels 2, 4 and 10 pass 0.
                level.SetSpecialGraphic(2, "reflection", Color.White, Vector2.Zero, new Vector2(210, 210), new Vector2(1),
                    -1);

                _levelList.Add(level);

                // Level 8 is the only one that calls SetParticleEffects, and it passes two
                // particle types.
                level = new Level(8, "String_1987", "String_StarDust", "level_stardust", "level_stardust");
            level.SetMissions(91, 92, 93);
                level.SetScreenEffects(ScreenEffectType.Light);
                level.SetParticleEffects(new[] {ParticleEffectType.FruitBreak, ParticleEffectType.FruitSpawn});
            level.SetContent("color", null, "moongazer");
                level.MainSettings(Color.White, BlendState.Additive, true);
                level.SetGradientColors(Color.Black, Color.DarkSlateBlue, new Color(150, 110, 110), 0.3f, 0.7f, 0.75f,
                    true);
                level.SetIndicatorColors(Color.White, Color.Transparent, Color.Orange, Color.LightGreen, Color.Green, Color.Red, Color.OrangeRed, Color.PaleVioletRed*0.2f, Color.DeepPink * 0.2f, 1,1.5f);
                level.SetFruitMagnet(BlendState.Additive, Color.Gray, Level.DefaultPlasmaBallColorWithAlpha, true, false, true); 
                level.SetTrailBlazer(BlendState.Additive, Color.White, Color.Transparent, "trail", 800);
                // Level 8 has the longest schedule: twenty-eight sets keyed from 208 down to 0.
                // The sets at keys 131 down to 112 reappear in the same order at keys 70 down to
                // 51.
                level.SetTrailBlazerNotes(208, new[] { 0, 3, 8, 10}); // 0 3 8 10
                level.SetTrailBlazerNotes(170, new[] { 0, 3, 5, 8, 10 });
                level.SetTrailBlazerNotes(165, new[] { 0, 3, 7 });
                level.SetTrailBlazerNotes(162, new[] { 0, 3, 5 });
                level.SetTrailBlazerNotes(160, new[] { 0 });
                level.SetTrailBlazerNotes(157, new[] { 7 });
                level.SetTrailBlazerNotes(156, new[] { 2 });
                level.SetTrailBlazerNotes(154, new[] { 0 });
                level.SetTrailBlazerNotes(133, new[] { 0, 3, 5 });
                level.SetTrailBlazerNotes(131, new[] { 8 });
                level.SetTrailBlazerNotes(127, new[] { 0, 4, 7 });
                level.SetTrailBlazerNotes(125, new[] { 8 });
                level.SetTrailBlazerNotes(123, new[] { 5, 10 });
                level.SetTrailBlazerNotes(121, new[] { 8 });
                level.SetTrailBlazerNotes(118, new[] { 6, 9 });
                level.SetTrailBlazerNotes(116, new[] { 8 });
                level.SetTrailBlazerNotes(112, new[] { 5, 10 });
                level.SetTrailBlazerNotes(72, new[] { 0, 3, 8, 10 });
                level.SetTrailBlazerNotes(70, new[] { 8 });
                level.SetTrailBlazerNotes(66, new[] { 0, 4, 7 });
                level.SetTrailBlazerNotes(64, new[] { 8 });
                level.SetTrailBlazerNotes(62, new[] { 5, 10 });
                level.SetTrailBlazerNotes(60, new[] { 8 });
                level.SetTrailBlazerNotes(56, new[] { 6, 9 });
                level.SetTrailBlazerNotes(54, new[] { 8 });
                level.SetTrailBlazerNotes(51, new[] { 5, 10 });
                level.SetTrailBlazerNotes(48, new[] { 8 });
                level.SetTrailBlazerNotes(0, new[] { 0, 3, 8, 10 });
                level.SetSpecialGraphic(1, "moon", Color.White* 0.2f, Vector2.Zero, new Vector2(-50, 120), new Vector2(2), -1);

                _levelList.Add(level);

                level = new Level(9, "String_1997", "String_6110Classic", "level_classic", "level_classic");
            level.SetMissions(101, 102, 103);
                level.SetScreenEffects(ScreenEffectType.LCDRaster, ScreenEffectType.Border);
                level.SetContent("monocolor", null, "laidback2");
                level.MainSettings(Color.Black, BlendState.AlphaBlend, true);
                level.SetGridColors(Color.Black, Color.Black, Color.Black, Color.Transparent,
                    Color.Transparent, Color.Black * 0.2f, 0.2f,new Vector2(4,4));
                level.SetGradientColors(new Color(183, 212, 168), new Color(166, 195, 151), new Color(155, 185, 141), 0.2f, 0.6f, 0.8f,
                    true);
                level.SetDisplayColors(Color.White, Color.DarkOrange, Color.Green, Color.DarkGreen, Color.Black);
                level.SetIndicatorColors(Color.Black, Color.Transparent, Color.Black, Color.Black, Color.Black, Color.Black, Color.Black, Color.Transparent, Color.Transparent, 0, 0);
            
                // Level 9 passes four arguments to SetFruitMagnet and level 10 passes five, where
                // the other levels pass six. The omitted trailing parameters come from defaults or
                // another overload.
                level.SetFruitMagnet(BlendState.AlphaBlend, Color.Gray, Color.Black * 0.3f, false);
                level.SetTrailBlazer(BlendState.AlphaBlend, Color.Black, Color.Black, "trail", 2000);
                // Level 9 registers twenty-two sets from 90 down to 0, with no key between 78 and
                // 44.
                level.SetTrailBlazerNotes(90, new[] { 0, 2, 4, 7 });  // 0 2 4 7
                level.SetTrailBlazerNotes(87, new[] { 4, 7 });  // 4 7
                level.SetTrailBlazerNotes(84, new[] { 2, 5 });  // 2 5
                level.SetTrailBlazerNotes(81, new[] { 4, 7 });  // 4 7
                level.SetTrailBlazerNotes(78, new[] { 2, 5 });  // 2 5
                level.SetTrailBlazerNotes(44, new[] { 0, 2, 4, 7 });  // 0 2 4 7
                level.SetTrailBlazerNotes(41, new[] { 4, 7 });  // 4 7
                level.SetTrailBlazerNotes(38, new[] { 2, 5 });  // 2 5
                level.SetTrailBlazerNotes(35, new[] { 0, 9 });  // 0 9
                level.SetTrailBlazerNotes(33, new[] { 2, 5 });  // 2 5
                level.SetTrailBlazerNotes(30, new[] { 4, 7 });  // 4 7
                level.SetTrailBlazerNotes(27, new[] { 2, 5 });  // 2 5
                level.SetTrailBlazerNotes(24, new[] { 0, 9 });  // 0 9
                level.SetTrailBlazerNotes(21, new[] { 2, 5 });  // 2 5
                level.SetTrailBlazerNotes(19, new[] { 0, 4 });  // 0 4
                level.SetTrailBlazerNotes(16, new[] { 0, 2, 4, 7 });  // 0 2 4 7
                level.SetTrailBlazerNotes(13, new[] { 4, 7 });  // 4 7
                level.SetTrailBlazerNotes(10, new[] { 0 });  // 0
                level.SetTrailBlazerNotes(8, new[] { 4 });  // 4
                level.SetTrailBlazerNotes(5, new[] { 0, 2, 7});  // 0 2 7
                level.SetTrailBlazerNotes(2, new[] { 4, 7});  // 4 7
                level.SetTrailBlazerNotes(0, new[] { 0,7 });  // 0 7
                _levelList.Add(level);

                // Declares three level-10 colors on one line. boxColor4 reaches the magnet only in
                // its 0.3f and 0.2f scaled forms.
                Color backColor4 = new Color(50, 50, 100), fgColor4 = new Color(200, 100, 0), boxColor4 = Color.DarkRed;
                level = new Level(10, "String_1967", "String_RenlevanOffice", "level_office", "level_office");
            level.SetMissions(111, 112,113);
                // This is the only block that makes no SetScreenEffects call.
                level.SetContent("office", null, "office");
                level.MainSettings(Color.White, BlendState.AlphaBlend, true);
                level.SetGridColors(Color.Black, Color.White, backColor4, backColor4*0.2f, Color.Transparent,
                    Color.DarkRed*0.1f, 0, Vector2.Zero);
                // DrawFullScreenGrid is assigned only on this level.
                level.DrawFullScreenGrid = true;
                level.SetGradientColors(Color.Gray, Color.LightGray, Color.Gray, 0, 0.6f, 1, false);
                level.SetFruitMagnet(BlendState.AlphaBlend, boxColor4 * 0.3f, boxColor4 * 0.2f, true, true); 
                level.SetIndicatorColors(Color.White, Color.Transparent, fgColor4, Color.DarkGreen, Color.DarkGreen, Color.DarkRed, Color.DarkRed, Color.Transparent, Color.Transparent, 0, 0);
                level.SetDisplayColors(Color.White, fgColor4, Color.Green, Color.DarkGreen, Color.White);
                level.SetTrailBlazer(BlendState.AlphaBlend, Color.DarkRed, Color.Transparent, "trail_simple", 1212);
                level.SetTrailBlazerNotes(0, new[] { 4, 5, 7, 8 });  // 4 5 7 8
                level.RotateFadeInTime = 3000;
                level.SetSpecialGraphic(2, "stationary", Color.White, new Vector2(0, 380), new Vector2(140,50), new Vector2(1),
                    0);

                _levelList.Add(level);

            Color vectorColor = new Color(220, 255, 150);
            // Level 11 passes the same key as both its second and third arguments. As the last
            // block added, its position gives 11 as GetLastLevelId's result after InitLevels.
            level = new Level(11, "String_RattleZone", "String_RattleZone", "level_vector", "level_vector");
            level.SetMissions(121, 122, 123);
                level.SetScreenEffects(ScreenEffectType.Light);
                level.SetContent("vector", null, "live_wire");
                level.MainSettings(vectorColor, BlendState.Additive, true);
                level.SetGridColors(vectorColor, vectorColor, vectorColor, Color.Transparent,
                   Color.Black, vectorColor*0.2f, 0, Vector2.Zero);
                level.SetGradientColors(Color.Black, new Color(0,20,0), Color.Black, 0, 0.6f, 0.8f, true);
                level.SetDisplayColors(Color.White, Color.Lerp(Color.Orange, vectorColor, 0.5f), Color.LightGreen, Color.Green, Color.White);
                level.SetIndicatorColors(vectorColor, Color.Transparent, Color.Lerp(Color.Orange, vectorColor, 0.5f), Color.LightGreen, Color.Green, Color.White, Color.White, Color.Transparent, Color.Transparent, 1, 2);
                // The last three magnet flags here (false, true, false) form a combination no
                // other level uses.
                level.SetFruitMagnet(BlendState.Additive, vectorColor, vectorColor * 0.4f, false, true, false);
                level.SetTrailBlazer(BlendState.AlphaBlend, vectorColor, vectorColor, "trail", 1260);
                level.SetTrailBlazerNotes(0, new[] { 0, 4, 7, 11 });  // 0 4 7 11
                _levelList.Add(level);
        }

        /// <summary>
        /// Returns the live list, the same instance LevelList exposes.
        /// </summary>
        public List<Level> GetLevels()
        {
            return _levelList;
        }

        /// <summary>
        /// Scans the list in insertion order and returns the first Level whose Id equals id, or
        /// null when none matches. After InitLevels, GetLevel(4) returns the fifth entry and
        /// GetLevel(12) returns null, so callers must handle null.
        /// </summary>
        public Level GetLevel(int id)
        {
            Level level = null;
            foreach (Level l in _levelList)
                if (l.Id == id)
                {
                    // With duplicate ids the earlier entry wins, because the loop breaks on the
                    // first match.
                    level = l;
                    break;
                }
            return level;
        }

        /// <summary>
        /// Derives the answer from the entry count, not from the ids: twelve levels give 11, and an
        /// empty list gives -1. It names the last id only while ids run 0 to n-1 in list order.
        /// </summary>
        public int GetLastLevelId()
        {
            return _levelList.Count -1;
        }
    }
}
