/*
 * Holds fixed integer tables for trail designs as public static arrays, with no methods and no
 * code that reads them. Each array opens with a colour count, usually followed by a steps count.
 * The remaining values are laid out mostly in four-wide rows: the first row carries the colour
 * marker noted inline, and many tables end on a two-value row. The arrays are built once, when the
 * class is first used, and every reader gets the same instances, so writing into an element
 * changes that design for all later users.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;
using System.Xml.Serialization;
using PlatformSupport;


namespace Renlevan
{
    /// <summary>
    /// Eight tables have a colour count of 0: one radiator, one maze, one square, two cactus and
    /// three Eezy designs. They are exactly the tables whose first row has 18, 19 or 20 as its
    /// second value; every table with a count of 1 uses 16 or less there. In every four-value row
    /// after the first, the second and third values are 0.
    /// </summary>
    public static class Trails
    {
        #region _DEFINE_TRAILS
        /////////////////////
        // Snake Design Trails
        /////////////////////
        public static int[] TrailLine = new int[]
        {
            1, // number of colours
            5, 6, 14, 0, -6 // colour 0
        };

        /// <summary>
        /// 28 ints: header 1 and 24, the first row, five four-value rows, and a closing two-value
        /// row. Unlike most tables, its first row is marked as colour -2.
        /// </summary>
        public static int[] HelmetKnightSimple = new int[]
        {
            1, // number of colours
            24, // steps
            6,  15, 0, -5, // colour -2 
            -2, 0, 0, -1,
            5, 0, 0, 1,
            -2, 0, 0, 5,
            3, 0, 0, -9,
            -7, 0, 0, 9,
            2, 0
        };

        /// <summary>
        /// 34 ints: header 1 and 36, the first row and seven more four-value rows, with no closing
        /// two-value row.
        /// </summary>
        public static int[] HelmetKnightSpartan = new int[]
        {
            1, // number of colours
            36, // steps
            6,  15, 0, -6, // colour -2 
            -2, 0, 0, 2,
            1, 0, 0, 4,
            -2, 0, 0, -9,
            7, 0, 0, 9,
            -2, 0, 0, -4,
            1, 0, 0, -2,
            -2, 0, 0, 6
        };

        /// <summary>
        /// 62 ints: header 1 and 70, the first row and fourteen more four-value rows. Most of the
        /// middle rows alternate between -1 with -2 and -1 with 2.
        /// </summary>
        public static int[] HelmetKnightGrill = new int[]
        {
            1, // number of colours
            70, // steps
            10,  8, 0, -2, // colour -2 
            -1, 0, 0, -1,
            -6, 0, 0, 1,
            -1, 0, 0, 3,
            9, 0, 0, 3,
            -1, 0, 0, -2,
            -1, 0, 0, 2,
            -1, 0, 0, -2,
            -1, 0, 0, 2,
            -1, 0, 0, -2,
            -1, 0, 0, 2,
            -1, 0, 0, -2,
            -1, 0, 0, 3,
            7, 0, 0, 3,
            -8, 0, 0, -6
        };

        /// <summary>
        /// 28 ints, with the same shape as HelmetKnightSimple: header 1 and 24, five four-value
        /// rows after the first, and a closing -6, 0.
        /// </summary>
        public static int[] HelmetBatman = new int[]
        {
            1, // number of colours
            24, // steps
            3,  15, 0, -10, // colour -2 
            1, 0, 0, 1,
            5, 0, 0, -1,
            1, 0, 0, 4,
            -6, 0, 0, 1, 
            6, 0, 0, 5,
            -6, 0
        };

        /// <summary>
        /// 72 ints: header 1 and 66, sixteen four-value rows after the first, and a closing -10, 0.
        /// Its first row, 1, 16, 0, -11, is shared with TrailMazeMediumSwirl, TrailSquareBig,
        /// TrailMagnet and TrailCastle.
        /// </summary>
        public static int[] TrailMazeMediumBalanced = new int[]
        {
            1, // number of colours
            66, // steps
            1,  16, 0, -11, // colour 0 
            11, 0, 0, 1,
            -2, 0, 0, 4,
            -4, 0, 0, 3,
            4, 0, 0, 1,
            -7, 0, 0, -1, 
            2, 0, 0, -4,
            4, 0, 0, -3,
            -5, 0, 0, 1,
            4, 0, 0, 1,
            -4, 0, 0, 4,
            -1, 0, 0, -6,
            -1, 0, 0, 9,
            9, 0, 0, -3,
            -4, 0, 0, -1,
            4, 0, 0, -4,
            1, 0, 0, 9,
            -10, 0
        };

        /// <summary>
        /// 50 ints: header 1 and 44, then eleven rows. Their paired magnitudes shrink 11, 9, 7, 5,
        /// 3, then grow again 3, 5, 7, 9, with the signs alternating.
        /// </summary>
        public static int[] TrailMazeMediumSwirl = new int[]
        {
            1, // number of colours
            44, // steps
            1,  16, 0, -11, // colour 0 
            11, 0, 0, 11,
            -9, 0, 0, -9,
            7, 0, 0, 7,
            -5, 0, 0, -5,
            3, 0, 0, 3,
            -1, 0, 0, -2,
            -1, 0, 0, 3,
            3, 0, 0, -5,
            -5, 0, 0, 7,
            7, 0, 0, -9,
            -9, 0, 0, 10
        };

        /// <summary>
        /// 48 ints: header 1 and 72, ten four-value rows after the first, and a closing 7, 0.
        /// </summary>
        public static int[] TrailSubmarine = new int[]
        {
            1, // number of colours
            72, // steps
            12,  14, 0, -3, // colour 0 
            -2, 0, 0, -1,
            -1, 0, 0, -3,
            1, 0, 0, -1,
            -2, 0, 0, 4,
            -1, 0, 0, 1,
            -3, 0, 0, 1,
            -2, 0, 0, -1,
            -1, 0, 0, 3,
            1, 0, 0, -1,
            2, 0, 0, 1,
            7, 0
        };

        /// <summary>
        /// 72 ints: header 1 and 86, sixteen four-value rows after the first, and a closing -1, 0.
        /// </summary>
        public static int[] TrailDonaldDuck = new int[]
        {
            1, // number of colours
            86, // steps
            2,  16, 0, -2, // colour 0 
            -1, 0, 0, -1,
            4, 0, 0, -4,
            -2, 0, 0, 3,
            -1, 0, 0, -4,
            6, 0, 0, -1,
            -7, 0, 0, -2,
            9, 0, 0, 1,
            1, 0, 0, 3,
            -1, 0, 0, -2,
            -1, 0, 0, 5,
            -1, 0, 0, -3,
            -2, 0, 0, 4,
            4, 0, 0, 1,
            -1, 0, 0, 2,
            -2, 0, 0, -1,
            -3, 0, 0, 1,
            -1, 0
        };

        /// <summary>
        /// 94 ints: header 1 and 176, twenty-two four-value rows after the first, and no closing
        /// two-value row.
        /// </summary>
        public static int[] TrailMickeyMouse = new int[]
        {
            1, // number of colours
            176, // steps
            3,  12, 0, -2, // colour 0 
            -1, 0, 0, -1,
            -1, 0, 0, -3,
            1, 0, 0, -1,
            2, 0, 0, 1,
            1, 0, 0, 1,
            3, 0, 0, -1,
            1, 0, 0, -1,
            2, 0, 0, 1,
            1, 0, 0, 3,
            -1, 0, 0, 1,
            -1, 0, 0, 2,
            -1, 0, 0, 2,
            -1, 0, 0, 1,
            -3, 0, 0, -1,
            -1, 0, 0, -1,
            2, 0, 0, -1,
            1, 0, 0, 1,
            1, 0, 0, -2,
            1, 0, 0, -2,
            -2, 0, 0, 1,
            -1, 0, 0, -1,
            -2, 0, 0, 3
        };

        /// <summary>
        /// 76 ints: header 1 and 174, seventeen four-value rows after the first, and a closing -4,
        /// 0.
        /// </summary>
        public static int[] TrailPacMan = new int[]
        {
            1, // number of colours
            174, // steps
            4,  16, 0, -1, // colour 0 
            -1, 0, 0, -1,
            -1, 0, 0, -1,
            -1, 0, 0, -5,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            5, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            -2, 0, 0, 1,
            -1, 0, 0, 1,
            -1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            2, 0, 0, 1,
            -1, 0, 0, 1,
            -1, 0, 0, 1,
            -4, 0
        };

        /// <summary>
        /// 78 ints: header 1 and 110, eighteen four-value rows after the first, and no closing
        /// two-value row.
        /// </summary>
        public static int[] TrailAlienSpaceInvader = new int[]
        {
            1, // number of colours
            110, // steps
            1,  15, 0, -6, // colour 0 
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, 1,
            3, 0, 0, -1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 6,
            -1, 0, 0, -5,
            -1, 0, 0, 3,
            -3, 0, 0, -1,
            2, 0, 0, -1,
            -5, 0, 0, 1,
            2, 0, 0, 1,
            -3, 0, 0, -3,
            -1, 0, 0, 5
        };

        /// <summary>
        /// 98 ints: header 1 and 188, twenty-three four-value rows after the first, and no closing
        /// two-value row.
        /// </summary>
        public static int[] TrailAlienDefender = new int[]
        {
            1, // number of colours
            188, // steps
            6,  15, 0, -3, // colour 0 
            -1, 0, 0, 1,
            -1, 0, 0, 1,
            -1, 0, 0, 1,
            -2, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            -1, 0, 0, -1,
            -1, 0, 0, -3,
            1, 0, 0, -1,
            1, 0, 0, -1,
            5, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 3,
            -1, 0, 0, 1,
            -1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            -2, 0, 0, -1,
            -1, 0, 0, -1,
            -1, 0, 0, -1,
            -1, 0, 0, 3
        };

        /// <summary>
        /// 76 ints: header 1 and 116, seventeen four-value rows after the first, and a closing -2,
        /// 0.
        /// </summary>
        public static int[] TrailDogFace = new int[]
        {
            1, // number of colours
            116, // steps
            3,  16, 0, -3, // colour 0 
            -1, 0, 0, -3,
            2, 0, 0, 1,
            2, 0, 0, -2,
            -4, 0, 0, -4,
            1, 0, 0, 1,
            1, 0, 0, 1,
            5, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, 4,
            -4, 0, 0, 2,
            2, 0, 0, -1,
            2, 0, 0, 3,
            -1, 0, 0, 3,
            -3, 0, 0, -3,
            1, 0, 0, -1,
            -3, 0, 0, 1,
            1, 0, 0, 3,
            -2, 0
        };

        /// <summary>
        /// 108 ints: header 1 and 230, the largest steps value in the class, then twenty-five
        /// four-value rows after the first and a closing 1, 0.
        /// </summary>
        public static int[] TrailCatFace = new int[]
        {
            1, // number of colours
            230, // steps
            6,  15, 0, -1, // colour 0 
            -1, 0, 0, -2,
            -1, 0, 0, -1,
            -1, 0, 0, -1,
            2, 0, 0, 1,
            1, 0, 0, 2,
            1, 0, 0, -2,
            1, 0, 0, -1,
            2, 0, 0, 1,
            -1, 0, 0, 1,
            -1, 0, 0, 2,
            -1, 0, 0, 1,
            2, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -7,
            -1, 0, 0, 1,
            -1, 0, 0, 1,
            -1, 0, 0, 1,
            -5, 0, 0, -1,
            -1, 0, 0, -1,
            -1, 0, 0, -1,
            -1, 0, 0, 7,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0
        };
        
        /// <summary>
        /// 94 ints, with colour count 0 and steps 40. Eleven rows led by 1 alternate 4 and -5, one
        /// row holds 1 and -10, and ten rows led by -1 alternate 5 and -4.
        /// </summary>
        public static int[] TrailRadiatorBig = new int[]
        {
            0, // number of colours
            40, // steps
            1,  18, 0, -5, // colour 0 
            1, 0, 0, 4,
            1, 0, 0, -5,
            1, 0, 0, 4,
            1, 0, 0, -5,
            1, 0, 0, 4,
            1, 0, 0, -5,
            1, 0, 0, 4,
            1, 0, 0, -5,
            1, 0, 0, 4,
            1, 0, 0, -5,
            1, 0, 0, 4,
            1, 0, 0, -10,
            -1, 0, 0, 5,
            -1, 0, 0, -4,
            -1, 0, 0, 5,
            -1, 0, 0, -4,
            -1, 0, 0, 5,
            -1, 0, 0, -4,
            -1, 0, 0, 5,
            -1, 0, 0, -4,
            -1, 0, 0, 5,
            -1, 0, 0, -4            
        };

        /// <summary>
        /// 34 ints: header 1 and 28, then seven rows whose leading value runs 5, then ±9
        /// alternating, then 5 again.
        /// </summary>
        public static int[] TrailRadiatorSmall = new int[]
        {
            1, // number of colours
            28, // steps
            6,  15, 0, -2, // colour 0 
            5, 0, 0, -1,
            -9, 0, 0, -1,
            9, 0, 0, -1,
            -9, 0, 0, -1,
            9, 0, 0, -1,
            -9, 0, 0, -1,
            5, 0, 0, -2
        };

        /// <summary>
        /// 12 ints: header 1 and 12, the first row, a single 11, 0, 0, 11 row, and a closing -10,
        /// 0.
        /// </summary>
        public static int[] TrailSquareBig = new int[]
        {
            1, // number of colours
            12, // steps
            1,  16, 0, -11, // colour 0 
            11, 0, 0, 11,
            -10, 0
        };

        /// <summary>
        /// 12 ints: header 1 and 10, the first row, one four-value row, and a closing -4, 0.
        /// </summary>
        public static int[] TrailSquareMedium = new int[]
        {
            1, // number of colours
            10, // steps
            4,  13, 0, -5, // colour 0 
            5, 0, 0, 5,
            -4, 0
        };

        /// <summary>
        /// 20 ints: header 1 and 16, three four-value rows after the first, and a closing -2, 0.
        /// Its first two rows and its ending match TrailPollenator.
        /// </summary>
        public static int[] TrailTrailBlazer = new int[]
        {
            1, // number of colours
            16, // steps
            5,  16, 0, -8, // colour 0 
            -4, 0, 0, -3,
            11, 0, 0, 3,
            -4, 0, 0, 8,
            -2, 0
        };

        /// <summary>
        /// 28 ints: header 1 and 20, five four-value rows after the first that alternate about ±8,
        /// and a closing 8, 0.
        /// </summary>
        public static int[] TrailLetterSMedium = new int[]
        {
            1, // number of colours
            20, // steps
            11,  15, 0, -5, // colour 0 
            -8, 0, 0, -3,
            8, 0, 0, -1,
            -9, 0, 0, 5,
            8, 0, 0, 3,
            -8, 0, 0, 1,
            8, 0
        };

        /// <summary>
        /// 22 ints: header 1 and 16, then four four-value rows after the first, and no closing
        /// two-value row.
        /// </summary>
        public static int[] TrailKnobEasy = new int[]
        {
            1, // number of colours
            16, // steps
            2,  16, 0, -4, // colour 0 
            5, 0, 0, 4,
            4, 0, 0, -11,
            -4, 0, 0, 4,
            -5, 0, 0, -4
        };

        /// <summary>
        /// 46 ints: header 1 and 96, ten four-value rows after the first, and no closing two-value
        /// row.
        /// </summary>
        public static int[] TrailLollipop = new int[]
        {
            1, // number of colours
            96, // steps
            3,  8, 0, -2, // colour 0 
            1, 0, 0, -1,
            5, 0, 0, 1,
            1, 0, 0, 4,
            -1, 0, 0, 1,
            -1, 0, 0, 1,
            -1, 0, 0, 3,
            -1, 0, 0, -3,
            -1, 0, 0, -1,
            -1, 0, 0, -1,
            -1, 0, 0, -1
        };

        /// <summary>
        /// 26 ints: its first row holds six values instead of four, so every later value sits two
        /// positions further from the start than in the other tables. Four rows of ±11 follow, then
        /// a closing -11, 0.
        /// </summary>
        public static int[] TrailRadiatorSmallEasy = new int[]
        {
            1, // number of colours
            20, // steps
            1,  16, 11, 0, 0, -2, // colour 0 
            -11, 0, 0, -2,
            11, 0, 0, -2,
            -11, 0, 0, -2,
            11, 0, 0, -2,
            -11, 0
        };

        /// <summary>
        /// 26 ints: header 1 and 20, five four-value rows after the first, all built from
        /// magnitudes 1 and 5.
        /// </summary>
        public static int[] TrailThinCross = new int[]
        {
            1, // number of colours
            20, // steps
            7,  16, 0, -5, // colour 0 
            5, 0, 0, -1,
            -5, 0, 0, -5,
            -1, 0, 0, 5,
            -5, 0, 0, 1,
            5, 0, 0, 5
        };

        /// <summary>
        /// 28 ints: header 1 and 22, five four-value rows after the first, and a closing -2, 0.
        /// </summary>
        public static int[] TrailMultipoint = new int[]
        {
            1, // number of colours
            22, // steps
            5,  16, 0, -4, // colour 0 
            -4, 0, 0, -3,
            4, 0, 0, -4,
            3, 0, 0, 4,
            4, 0, 0, 3,
            -4, 0, 0, 4,
            -2, 0
        };

        /// <summary>
        /// 20 ints: header 1 and 14, three four-value rows after the first, and a closing -10, 0.
        /// </summary>
        public static int[] TrailFruitBomb = new int[]
        {
            1, // number of colours
            14, // steps
            1,  16, 0, -7, // colour 0 
            4, 0, 0, -4,
            3, 0, 0, 4,
            4, 0, 0, 7,
            -10, 0
        };

        /// <summary>
        /// 16 ints: header 1 and 10, two four-value rows after the first, and a closing -4, 0.
        /// </summary>
        public static int[] TrailSnail = new int[]
        {
            1, // number of colours
            10, // steps
            8,  12, 0, -7, // colour 0 
            -7, 0, 0, 11,
            11, 0, 0, -3,
            -4, 0
        };

        /// <summary>
        /// 26 ints: header 1 and 20, five four-value rows after the first, and no closing two-value
        /// row.
        /// </summary>
        public static int[] TrailLetterH = new int[]
        {
            1, // number of colours
            20, // steps
            6,  10, 0, -3, // colour 0 
            -3, 0, 0, 7,
            3, 0, 0, -3,
            1, 0, 0, 3,
            3, 0, 0, -7,
            -3, 0, 0, 3
        };

        /// <summary>
        /// 26 ints: header 1 and 44, five four-value rows after the first, and no closing two-value
        /// row.
        /// </summary>
        public static int[] TrailSquareRounded = new int[]
        {
            1, // number of colours
            44, // steps
            2,  14, 0, -7, // colour 0 
            1, 0, 0, -1,
            7, 0, 0, 1,
            1, 0, 0, 7,
            -1, 0, 0, 1,
            -7, 0, 0, -1
        };

        /// <summary>
        /// 20 ints: header 1 and 14, three four-value rows after the first, and a closing -2, 0.
        /// </summary>
        public static int[] TrailMagnet = new int[]
        {
            1, // number of colours
            14, // steps
            1,  16, 0, -11, // colour 0 
            11, 0, 0, 11,
            -3, 0, 0, -8,
            -5, 0, 0, 8,
            -2, 0
        };

        /// <summary>
        /// 20 ints: header 1 and 14, three four-value rows after the first, and a closing 3, 0.
        /// </summary>
        public static int[] TrailSuperSizer = new int[]
        {
            1, // number of colours
            14, // steps
            5,  13, 0, -8, // colour 0 
            7, 0, 0, 3,
            -4, 0, 0, 8,
            -7, 0, 0, -3,
            3, 0 
        };

        /// <summary>
        /// 44 ints: header 1 and 38, nine four-value rows after the first, and a closing -3, 0.
        /// </summary>
        public static int[] TrailMultiplier = new int[]
        {
            1, // number of colours
            38, // steps
            8,  16, 0, -3, // colour 0 
            -3, 0, 0, 3,
            -4, 0, 0, -4,
            3, 0, 0, -3,
            -3, 0, 0, -4,
            4, 0, 0, 3,
            3, 0, 0, -3,
            4, 0, 0, 4,
            -3, 0, 0, 3,
            3, 0, 0, 4,
            -3, 0
        };

        /// <summary>
        /// 26 ints: header 1 and 20, five rows that all lead with 2, and no closing two-value row.
        /// </summary>
        public static int[] TrailRadiatorSmallUnbalanced = new int[]
        {
            1, // number of colours
            20, // steps
            2,  15, 0, -9, // colour 0 
            2, 0, 0, 8,
            2, 0, 0, -6,
            2, 0, 0, 4,
            2, 0, 0, -6,
            2, 0, 0, 9
        };

        /// <summary>
        /// 24 ints: header 1 and 18, four four-value rows after the first, and a closing -7, 0.
        /// </summary>
        public static int[] TrailSwirl1 = new int[]
        {
            1, // number of colours
            18, // steps
            8,  10, 0, -2, // colour 0 
            -3, 0, 0, 3,
            3, 0, 0, 2,
            -5, 0, 0, -7,
            7, 0, 0, 9,
            -7, 0
        };

        /// <summary>
        /// 114 ints, with colour count 0 and steps 142: twenty-seven four-value rows after the
        /// first, and no closing two-value row.
        /// </summary>
        public static int[] TrailMazeBigOpenCenter = new int[]
        {
            0, // number of colours
            142, // steps
            6,  20, 0, -8, // colour 0 
            -1, 0, 0, -3,
            3, 0, 0, 3,
            -1, 0, 0, 3,
            3, 0, 0, 2,
            -1, 0, 0, 2,
            2, 0, 0, -5,
            -3, 0, 0, -1,
            3, 0, 0, -11,
            -9, 0, 0, 17,
            2, 0, 0, -1,
            -1, 0, 0, -2,
            1, 0, 0, -2,
            -1, 0, 0, -11,
            2, 0, 0, 2,
            -1, 0, 0, 2,
            5, 0, 0, -1,
            -3, 0, 0, -1,
            3, 0, 0, -1,
            -3, 0, 0, -1,
            4, 0, 0, 9,
            -1, 0, 0, -4,
            -5, 0, 0, 5,
            1, 0, 0, 7,
            -4, 0, 0, -19,
            11, 0, 0, 19,
            -4, 0, 0, -4,
            -1, 0, 0, 4
        };

        /// <summary>
        /// 12 ints, with colour count 0 and steps 8: the first row, a single 11, 0, 0, 19 row, and
        /// a closing -10, 0.
        /// </summary>
        public static int[] TrailSquareBiggest = new int[]
        {
            0, // number of colours
            8, // steps
            1,  20, 0, -19, // colour 0 
            11, 0, 0, 19,
            -10, 0        
        };

        /// <summary>
        /// 48 ints, with colour count 0 and steps 46: ten four-value rows after the first, and a
        /// closing -8, 0.
        /// </summary>
        public static int[] TrailSaguaroCactusBig = new int[]
        {
            0, // number of colours
            46, // steps
            2,  20, 0, -2, // colour 0 
            2, 0, 0, 1,            
            2, 0, 0, -8,
            -4, 0, 0, -6,
            2, 0, 0, 4,
            2, 0, 0, -8,
            2, 0, 0, 12,
            1, 0, 0, -3,
            2, 0, 0, 5,
            -3, 0, 0, 4,
            3, 0, 0, 1,
            -8, 0
        };

        /// <summary>
        /// 78 ints, with colour count 0 and steps 72: eighteen four-value rows after the first, and
        /// no closing two-value row.
        /// </summary>
        public static int[] TrailSaguaroCactusThinBig = new int[]
        {
            0, // number of colours
            72, // steps
            6,  20, 0, -2, // colour 0 
            -4, 0, 0, -4,
            1, 0, 0, 3,
            3, 0, 0, -4,
            -2, 0, 0, -3,
            1, 0, 0, 2,
            1, 0, 0, -5,
            -3, 0, 0, -3,
            1, 0, 0, 2,
            2, 0, 0, -5,
            1, 0, 0, 3,
            1, 0, 0, 1,
            -1, 0, 0, 4,
            1, 0, 0, -1,
            1, 0, 0, 2,
            -2, 0, 0, 6,
            2, 0, 0, -4,
            1, 0, 0, 5,
            -3, 0, 0, 3
        };

        /// <summary>
        /// 10 ints, with colour count 0. The comma after the last value is allowed in a C# array
        /// initialiser and adds no element.
        /// </summary>
        public static int[] TrailEezy1Big = new int[]
        {
            0, // number of colours
            6, // steps
            2,  19, 0, -9, // colour 0 
            9, 0, 0, -8,
        };

        /// <summary>
        /// 14 ints, with colour count 0 and steps 11: two four-value rows after the first, with a
        /// trailing comma that adds nothing.
        /// </summary>
        public static int[] TrailEezy2Big = new int[]
        {
            0, // number of colours
            11, // steps
            2,  19, 0, -13, // colour 0 
            4, 0, 0, 9,
            4, 0, 0, -13,
        };

        /// <summary>
        /// 18 ints, with colour count 0 and steps 14: three four-value rows after the first, with a
        /// trailing comma that adds nothing.
        /// </summary>
        public static int[] TrailEezy3Big = new int[]
        {
            0, // number of colours
            14, // steps
            6,  19, 0, -7, // colour 0 
            -4, 0, 0, -1,
            9, 0, 0, -1,
            -4, 0, 0, -8,
        };

        /// <summary>
        /// 56 ints: header 1 and 68, twelve four-value rows after the first, and a closing -9, 0.
        /// Like the helmet tables, its first row is marked as colour -2.
        /// </summary>
        public static int[] TrailThumbsUp = new int[]
        {
            1, // number of colours
            68, // steps
            1,  16, 0, -7, // colour -2 
            3, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -2,
            2, 0, 0, 3,
            -1, 0, 0, 1,
            5, 0, 0, 1,
            -3, 0, 0, 1,
            3, 0, 0, 1,
            -3, 0, 0, 1,
            3, 0, 0, 1,
            -3, 0, 0, 1,
            2, 0, 0, 1,
            -9, 0
        };

        /// <summary>
        /// 28 ints: header 1 and 26, five four-value rows after the first, and a closing -6, 0.
        /// </summary>
        public static int[] TrailZigguratSmall = new int[]
        {
            1, // number of colours
            26, // steps
            3,  15, 0, -3, // colour 0 
            1, 0, 0, -2,
            1, 0, 0, -3,
            3, 0, 0, 3,
            1, 0, 0, 2,
            1, 0, 0, 3,
            -6, 0 
        };

        /// <summary>
        /// 28 ints: header 1 and 22, five four-value rows after the first, and a closing -2, 0. It
        /// shares its opening rows and ending with TrailTrailBlazer.
        /// </summary>
        public static int[] TrailPollenator = new int[]
        {
            1, // number of colours
            22, // steps
            5,  16, 0, -8, // colour 0 
            -4, 0, 0, -3,
            3, 0, 0, 2,
            5, 0, 0, -2,
            3, 0, 0, 3,
            -4, 0, 0, 8,
            -2, 0
        };

        /// <summary>
        /// 60 ints: header 1 and 120, thirteen four-value rows after the first, and a closing -2,
        /// 0. Its steps value and length match TrailHouse.
        /// </summary>
        public static int[] TrailOak = new int[]
        {
            1, // number of colours
            120, // steps
            5,  16, 0, -3, // colour 0 
            -1, 0, 0, -1,
            -1, 0, 0, -1,
            -1, 0, 0, -3,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            3, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 3,
            -1, 0, 0, 1,
            -1, 0, 0, 1,
            -1, 0, 0, 3,
            -2, 0
        };

        /// <summary>
        /// 68 ints: header 1 and 86, fifteen four-value rows after the first, and a closing -2, 0.
        /// </summary>
        public static int[] TrailMoose = new int[]
        {
            1, // number of colours
            86, // steps
            5,  16, 0, -4, // colour 0 
            -1, 0, 0, -2,
            1, 0, 0, -1,
            -1, 0, 0, -1,
            -3, 0, 0, -3,
            1, 0, 0, 2,
            1, 0, 0, -2,
            1, 0, 0, 2,
            5, 0, 0, -2,
            1, 0, 0, 2,
            1, 0, 0, -2,
            1, 0, 0, 3,
            -3, 0, 0, 1,
            -1, 0, 0, 1,
            1, 0, 0, 2,
            -1, 0, 0, 4,
            -2, 0
        };

        /// <summary>
        /// 34 ints: header 1 and 28, as in TrailRadiatorSmall. Here the leading value stays 1 while
        /// the last value alternates ±7 over seven rows.
        /// </summary>
        public static int[] TrailRadiatorSmallVertical = new int[]
        {
            1, // number of colours
            28, // steps
            3,  14, 0, -7, // colour 0 
            1, 0, 0, 7,
            1, 0, 0, -7,
            1, 0, 0, 7,
            1, 0, 0, -7,
            1, 0, 0, 7,
            1, 0, 0, -7,
            1, 0, 0, 7
        };

        /// <summary>
        /// 44 ints: header 1 and 38. The group of rows 3/2, -2/2, 3/-4 appears twice; the third
        /// time its last row is 2/1. A closing -10, 0 follows.
        /// </summary>
        public static int[] TrailWaves = new int[]
        {
            1, // number of colours
            38, // steps
            1,  13, 0, -5, // colour 0 
            3, 0, 0, 2,
            -2, 0, 0, 2,
            3, 0, 0, -4,
            3, 0, 0, 2,
            -2, 0, 0, 2,
            3, 0, 0, -4,
            3, 0, 0, 2,
            -2, 0, 0, 2,
            2, 0, 0, 1,
            -10, 0
        };

        /// <summary>
        /// 28 ints: header 1 and 30, five four-value rows after the first, and a closing -6, 0.
        /// </summary>
        public static int[] TrailPusla = new int[]
        {
            1, // number of colours
            30, // steps
            3,  14, 0, -2, // colour 0 
            1, 0, 0, -3,
            -1, 0, 0, -2,
            7, 0, 0, 2,
            -1, 0, 0, 3,
            1, 0, 0, 2,
            -6, 0
        };

        /// <summary>
        /// 18 ints: header 1 and 12, three four-value rows after the first whose last values
        /// alternate ±9.
        /// </summary>
        public static int[] TrailPoles = new int[]
        {
            1, // number of colours
            12, // steps
            2,  15, 0, -9, // colour 0 
            2, 0, 0, 9,
            5, 0, 0, -9,
            2, 0, 0, 9

        };

        /// <summary>
        /// 20 ints: header 1 and 14, three four-value rows after the first, and a closing -3, 0.
        /// </summary>
        public static int[] TrailButtonSideways = new int[]
        {
            1, // number of colours
            14, // steps
            3,  14, 0, -7, // colour 0 
            4, 0, 0, 2,
            3, 0, 0, 3,
            -3, 0, 0, 2,
            -3, 0
        };

        /// <summary>
        /// 44 ints: header 1 and 38. Three pairs of 2/2 and 1/-2 rows come first, then three more
        /// rows and a closing -4, 0.
        /// </summary>
        public static int[] TrailCastle = new int[]
        {
            1, // number of colours
            38, // steps
            1,  16, 0, -11, // colour 0 
            2, 0, 0, 2,
            1, 0, 0, -2,
            2, 0, 0, 2,
            1, 0, 0, -2,
            2, 0, 0, 2,
            1, 0, 0, -2,
            2, 0, 0, 11,
            -3, 0, 0, -4,
            -3, 0, 0, 4,
            -4, 0
        };

        /// <summary>
        /// 60 ints: header 1 and 120. Five 1/-1 rows and five 1/1 rows lie between its other rows,
        /// and it ends with a closing -3, 0.
        /// </summary>
        public static int[] TrailHouse = new int[]
        {
            1, // number of colours
            120, // steps
            3,  14, 0, -3, // colour 0 
            -1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            -1, 0, 0, 3,
            -1, 0, 0, -2,
            -2, 0, 0, 2,
            -3, 0
        };

        /// <summary>
        /// 70 ints: header 1 and 60, sixteen four-value rows after the first, and no closing
        /// two-value row.
        /// </summary>
        public static int[] TrailMazeSmall = new int[]
        {
            1, // number of colours
            60, // steps
            6,  15, 0, -7, // colour 0 
            -1, 0, 0, 2,
            -1, 0, 0, -3,
            3, 0, 0, 2,
            1, 0, 0, -3,
            -5, 0, 0, 5,
            2, 0, 0, 1,
            -2, 0, 0, 1,
            2, 0, 0, 1,
            -3, 0, 0, -9,
            7, 0, 0, 6,
            1, 0, 0, -6,
            1, 0, 0, 7,
            -3, 0, 0, -2,
            -1, 0, 0, 3,
            4, 0, 0, 1,
            -4, 0, 0, 1
        };

        /// <summary>
        /// 68 ints: header 1 and 134. One row is followed by five 1/-1 rows and six 1/1 rows, then
        /// three more rows and a closing -2, 0.
        /// </summary>
        public static int[] TrailUmbrella = new int[]
        {
            1, // number of colours
            134, // steps
            6,  16, 0, -5, // colour 0 
            -5, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, -1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            1, 0, 0, 1,
            -5, 0, 0, 4,
            1, 0, 0, -1,
            1, 0, 0, 2,
            -2, 0  
        };

        /// <summary>
        /// 32 ints: header 1 and 26, then six rows whose magnitudes fall from 11 to 6 by one each
        /// with alternating signs, and a closing 5, 0.
        /// </summary>
        public static int[] TrailSpiral = new int[]
        {
            1, // number of colours
            26, // steps
            1,  13, 0, -6, // colour 0 
            11, 0, 0, 6,
            -10, 0, 0, -5,
            9, 0, 0, 4,
            -8, 0, 0, -3,
            7, 0, 0, 2,
            -6, 0, 0, -1,
            5, 0
        };
        #endregion
    }
}
