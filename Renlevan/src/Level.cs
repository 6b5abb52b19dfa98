/*
 * Holds the configuration for one level: its identity, localized name and description, mission
 * ids, content asset names, colors and blend states, effect lists, trail note timings and one
 * special graphic. A `Level` is built by the constructor and then filled in through the `Set*`
 * methods, each of which overwrites a related group of public fields. Any group that is never set
 * keeps its field initializer default. `SetTrailBlazerNotes` is the one method that adds to
 * existing state rather than replacing it. The display properties look up their resource keys each
 * time they are read, so they follow whatever culture is current at that moment.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;
using Renlevan.Common.Localization;

namespace Renlevan
{
    public class Level
    {
        /// <summary>
        /// In XNA, multiplying a `Color` by a float scales all four channels, alpha included. Each
        /// channel becomes about a quarter of its value (253 becomes about 63, and alpha 255
        /// becomes about 64). This value is the default for `CrashWaveColor` and `PlasmaBallColor`.
        /// </summary>
        public static Color DefaultPlasmaBallColorWithAlpha = new Color(253, 70, 176) * 0.25f;
        /// <summary>
        /// Same RGB as the value above, but at full opacity.
        /// </summary>
        public static Color DefaultPlasmaBallColor = new Color(253, 70, 176);

        public int Id;
        /// <summary>
        /// Holds a resource key rather than display text; the constructor's `displayName` argument
        /// is stored here.
        /// </summary>
        private string _resourceName;
        /// <summary>
        /// Resource key for the description, read by `DisplayDescription`.
        /// </summary>
        private string _resourceDescription;
        public string DisplayName
        {
            get
            {
                // The lookup runs on every read, using `Localization.Culture` as it stands at that
                // moment. `ResourceManager.GetString` returns null when the key is not found.
                return Localization.ResourceManager.GetString(_resourceName, Localization.Culture);
            }
        }
        public string DisplayDescription
        {
            get
            {
                // Same per-read lookup as `DisplayName`, but with the description key.
                return Localization.ResourceManager.GetString(_resourceDescription, Localization.Culture);
            }
        }
        public string UniqueName;
        /// <summary>
        /// The three mission ids are plain values written only by `SetMissions`; nothing here
        /// checks them for range or duplicates.
        /// </summary>
        public int Mission0Id;
        public int Mission1Id;
        public int Mission2Id;
        public int PercentageOffset;
        /// <summary>
        /// Stays 125, with `PercentageOffset` at 0, until `SetSnakePercentage` replaces both.
        /// </summary>
        public int PercentageStep = 125;
        public string SpriteSheetName;
        public string BackgroundName;
        public string ThumbnailName;
        public string MusicName;
        /// <summary>
        /// Defaults to white with alpha blending until `MainSettings` is called.
        /// </summary>
        public Color MainColor = Color.White;
        public BlendState MainBlend = BlendState.AlphaBlend;
        public Color SnakeObjectColor = Color.White;
        public Color FruitObjectColor = Color.White;
        public Color WallObjectColor = Color.White;
        public Color GridLineColor = Color.Transparent;
        public float ShadowObjectAlpha = 0;
        public Vector2 ShadowObjectOffset = Vector2.Zero;

        public Color BorderColor = Color.Transparent;
        public Color CrashWaveColor = DefaultPlasmaBallColorWithAlpha;

        public Color BgTopColor = Color.Black;
        public Color BgMidColor = Color.Black;
        public Color BgBottomColor = Color.Black;
        /// <summary>
        /// With the defaults top 0, mid 1 and bottom 1, only `SetGradientColors` changes these
        /// ratios.
        /// </summary>
        public float BgTopRatio = 0;
        public float BgMidRatio = 1;
        public float BgBottomRatio = 1;
        /// <summary>
        /// No setter writes this field, so it keeps 8000 unless it is assigned directly.
        /// </summary>
        public int RotateFadeInTime = 8000;
        public bool RotateGradient = false;

        public Color ScoreDisplayColor = Color.White;
        public Color ScoreXDisplayColor = Color.Orange;
        public Color FruitDisplayColor = Color.LightGreen;
        public Color FruitXDisplayColor = Color.Green;
        public Color OverTakeColor = Color.White;

        public Color PointIndColor = Color.White;
        public Color PointIndOutlineColor = Color.Transparent;
        public Color ScoreXIndColor = Color.Orange;
        public Color FruitIndColor = Color.LightGreen;
        public Color FruitXIndColor = Color.Green;
        public Color FruitTextIndColor = Color.Red;
        public Color MissionTextIndColor = Color.OrangeRed;

        public Color IndGlowColor = Color.Teal;
        public Color TextIndGlowColor = Color.Teal;
        public float IndGlowScale = 1;
        public float TextIndGlowScale = 2;
        /// <summary>
        /// Defaults to false, which matches the `drawLines` default in `SetFruitMagnet`.
        /// </summary>
        public bool DrawLines;
        public bool DrawFullScreenGrid = false;

        public Color PlasmaBallColor = DefaultPlasmaBallColorWithAlpha;
        public Color EffectColor = Color.White; //Magnet beam
        public BlendState EffectBlendState = BlendState.Additive;
        public bool AllowEffectColorRandom = true;
        public bool DrawSprites = true;
        public bool DrawEndPoints = true;

        public int WobbleTime;
        /// <summary>
        /// The constructor gives this list a one-element array holding the enum's default value, so
        /// it is never null before `SetScreenEffects`. `ParticleEffectList` and `SpecialFruitList`
        /// stay null until their setters run.
        /// </summary>
        public ScreenEffectType[] ScreenEffectList;
        public ParticleEffectType[] ParticleEffectList;
        public FruitType[] SpecialFruitList;

        public Color TrailBlazerColor = Color.White;
        public BlendState TrailBlazerBlendState = BlendState.Additive;
        public string TrailBlazerGraphicKeyBase = "trail";
        public Color TrailBlazerParticleColor = Color.Transparent;
        /// <summary>
        /// Parallel to `TrailBlazerNoteList`: the entry at index i of each list belongs to the same
        /// call of `SetTrailBlazerNotes`.
        /// </summary>
        public List<int> TrailBlazerNoteListStartTime;
        public List<int[]> TrailBlazerNoteList;
        /// <summary>
        /// Stays 1000 until `SetTrailBlazerNotes`' sibling `SetTrailBlazer` supplies an interval.
        /// </summary>
        public int TrailBlazerNoteInterval = 1000;

        public int SpecialGraphicLayer;
        public string SpecialGraphicName;
        public Color SpecialGraphicColor = Color.White;
        public Vector2 SpecialGraphicPosition = Vector2.Zero;
        public Vector2 SpecialGraphicOrigin = Vector2.Zero;
        public Vector2 SpecialGraphicScale = Vector2.One;
        public float SpecialGraphicRotation = 0;

        public bool AllowSmoothRotation;

        /// <summary>
        /// Only identity fields are set here. The rest keep their defaults until the matching
        /// `Set*` call. The two trail lists are created empty so that `SetTrailBlazerNotes` can add
        /// to them straight away.
        /// </summary>
        public Level(int id, string displayName, string displayDescription, string thumbnailName,string uniqueName)
        {
            Id = id;
            _resourceName = displayName;
            _resourceDescription = displayDescription;
            ThumbnailName = thumbnailName;
            UniqueName = uniqueName;

            ScreenEffectList = new ScreenEffectType[1];
            TrailBlazerNoteListStartTime = new List<int>();
            TrailBlazerNoteList = new List<int[]>();
        }

        /// <summary>
        /// Overwrites all three ids together; there is no way to set just one of them.
        /// </summary>
        public void SetMissions(int mission0Id, int mission1Id, int mission2Id)
        {
            Mission0Id = mission0Id;
            Mission1Id = mission1Id;
            Mission2Id = mission2Id;
        }

        public void SetSnakePercentage(int percentageStep, int percentageOffset)
        {
            PercentageStep = percentageStep;
            PercentageOffset = percentageOffset;
        }

        public void SetContent(string spriteSheetName, string backgroundName, string musicName)
        {
            SpriteSheetName = spriteSheetName;
            BackgroundName = backgroundName;
            MusicName = musicName;
        }

        public void MainSettings(Color mainColor, BlendState mainBlend, bool allowSmoothRotation)
        {
            MainColor = mainColor;
            MainBlend = mainBlend;
            AllowSmoothRotation = allowSmoothRotation;
        }

        public void SetGridColors(Color snakeColor, Color fruitColor, Color wallColor, Color gridColor, Color borderColor, Color crashWaveColor, float shadowAlpha, Vector2 shadowObjectOffset)
        {
            SnakeObjectColor = snakeColor;
            FruitObjectColor = fruitColor;
            WallObjectColor = wallColor;
            GridLineColor = gridColor;
            BorderColor = borderColor;
            CrashWaveColor = crashWaveColor;
            ShadowObjectAlpha = shadowAlpha;
            ShadowObjectOffset = shadowObjectOffset;
        }

        /// <summary>
        /// `rotate` is optional, so a call that leaves it out resets `RotateGradient` to false,
        /// even if it was true before.
        /// </summary>
        public void SetGradientColors(Color bgTopColor, Color bgMidColor, Color bgBottomColor, float bgTopRatio, float bgMidRatio, float bgBottomRatio, bool rotate = false)
        {
            BgTopColor = bgTopColor;
            BgMidColor = bgMidColor;
            BgBottomColor = bgBottomColor;
            BgTopRatio = bgTopRatio;
            BgMidRatio = bgMidRatio;
            BgBottomRatio = bgBottomRatio;
            RotateGradient = rotate;
        }

        public void SetDisplayColors(Color scoreColor, Color scoreXColor, Color fruitColor, Color fruitXColor, Color overTakeColor)
        {
            ScoreDisplayColor = scoreColor;
            ScoreXDisplayColor = scoreXColor;
            FruitDisplayColor = fruitColor;
            FruitXDisplayColor = fruitXColor;
            OverTakeColor = overTakeColor;
        }

        /// <summary>
        /// Note that `pointXColor` goes to `ScoreXIndColor`. The eleven arguments map in the order
        /// they are listed onto the indicator and glow fields.
        /// </summary>
        public void SetIndicatorColors(Color pointColor, Color pointIndOutlineColor, Color pointXColor, Color fruitColor, Color fruitXColor, 
            Color fruitTextColor, Color missiontextColor, Color indicatorGlowColor, Color textIndicatorGlowColor, float indicatorGlowScale, float textIndicatorGlowScale)
        {
            PointIndColor = pointColor;
            PointIndOutlineColor = pointIndOutlineColor;
            ScoreXIndColor = pointXColor;
            FruitIndColor = fruitColor;
            FruitXIndColor = fruitXColor;
            FruitTextIndColor = fruitTextColor;
            MissionTextIndColor = missiontextColor;
            IndGlowColor = indicatorGlowColor;
            TextIndGlowColor = textIndicatorGlowColor;
            IndGlowScale = indicatorGlowScale;
            TextIndGlowScale = textIndicatorGlowScale;
        }

        /// <summary>
        /// Because of `params`, a call with no arguments stores an empty array and replaces the
        /// one-element default. An explicit null is stored as null.
        /// </summary>
        public void SetScreenEffects(params ScreenEffectType[] screenEffects)
        {
            ScreenEffectList = screenEffects;
        }

        /// <summary>
        /// Replaces the whole list. A call with no arguments leaves an empty, non-null array.
        /// </summary>
        public void SetParticleEffects(params ParticleEffectType[] particleEffects)
        {
            ParticleEffectList = particleEffects;
        }

        /// <summary>
        /// Same replacement rule as the other list setters: a call with no arguments stores an
        /// empty array.
        /// </summary>
        public void SetSpecialFruit(params FruitType[] specialFruit)
        {
            SpecialFruitList = specialFruit;
        }

        public void SetFruitWobble(int wobbleTime)
        {
            WobbleTime = wobbleTime;
        }

        /// <summary>
        /// The optional flags mirror the field defaults (lines false, sprites true, end points
        /// true). Leaving them out therefore returns those flags to their defaults instead of
        /// keeping earlier values.
        /// </summary>
        public void SetFruitMagnet(BlendState effectBlendState, Color effectColor, Color plasmaBallColor, bool allowEffectColorRandom, bool drawLines = false, bool drawSprites = true, bool drawEndPoints = true)
        {
            EffectBlendState = effectBlendState;
            EffectColor = effectColor;
            PlasmaBallColor = plasmaBallColor;
            AllowEffectColorRandom = allowEffectColorRandom;
            DrawLines = drawLines;
            DrawSprites = drawSprites;
            DrawEndPoints = drawEndPoints;
        }

        /// <summary>
        /// Replaces the trail look and note interval, but leaves the note lists from
        /// `SetTrailBlazerNotes` untouched.
        /// </summary>
        public void SetTrailBlazer(BlendState trailBlazerBlendState, Color trailBlazerColor, Color trailBlazerParticleColor, string trailBlazerGraphicKeyBase, int trailBlazerNoteInterval)
        {
            TrailBlazerBlendState = trailBlazerBlendState;
            TrailBlazerColor = trailBlazerColor;
            TrailBlazerParticleColor = trailBlazerParticleColor;
            TrailBlazerGraphicKeyBase = trailBlazerGraphicKeyBase;
            TrailBlazerNoteInterval = trailBlazerNoteInterval;
        }

        /// <summary>
        /// Each call adds one start time and one note array as a pair. For example, calling `(0, 1,
        /// 2)` and then `(4000, 3)` gives start times [0, 4000] and notes [[1, 2], [3]]. An array
        /// passed directly is stored by reference, not copied.
        /// </summary>
        public void SetTrailBlazerNotes(int trailBlazerNoteListStartTime, params int[] trailBlazerNoteList)
        {
            TrailBlazerNoteListStartTime.Add(trailBlazerNoteListStartTime);
            TrailBlazerNoteList.Add(trailBlazerNoteList);
        }

        /// <summary>
        /// A level holds only one special graphic, so a second call overwrites every field of the
        /// first.
        /// </summary>
        public void SetSpecialGraphic(int layer, string name, Color color, Vector2 position, Vector2 origin, Vector2 scale, float rotation)
        {
            SpecialGraphicLayer = layer;
            SpecialGraphicName = name;
            SpecialGraphicColor = color;
            SpecialGraphicPosition = position;
            SpecialGraphicOrigin = origin;
            SpecialGraphicScale = scale;
            SpecialGraphicRotation = rotation;
        }
    }
}
