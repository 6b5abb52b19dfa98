/*
 * Wraps a MatoObject as a fruit and drives its scale and alpha. After construction the fruit grows
 * linearly from nothing to full size over 500 ms. Once a remaining time is set, Update counts it
 * down. In the last three seconds the alpha falls from 1 toward 0.3 across each second, then jumps
 * back. Shadow caster ids are only stored and handed back for other code to use.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Renlevan
{
    public class FruitObject
    {
        public MatoObject AttachedMatoObject;

        public FruitType FruitObjectType = FruitType.Point;

        public bool ShadowCastersNeedRotation = true;
        public Color ParticleColor1 = Color.White;
        public Color ParticleColor2 = Color.White;

        private List<int> _shadowCasterIdList;

        /// <summary>
        /// A value of 0 means no countdown, so there is no blinking.
        /// </summary>
        private int _remainingTime;

        private Phaser _growPhaser;

        public FruitObject(MatoObject matoObject, FruitType fruitType)
        {
            AttachedMatoObject = matoObject;
            AttachedMatoObject.Alpha = 1;

            FruitObjectType = fruitType;
            ShadowCastersNeedRotation = true;

            _shadowCasterIdList = new List<int>();

            _remainingTime = 0;

            _growPhaser = new Phaser();
            _growPhaser.StartFloatPhaser(500, 0.0f, 1.0f, Phaser.PhaseFunction.Linear);

            // Applies the starting scale of 0 at once, so the fruit does not show at full size
            // before its first Update.
            AttachedMatoObject.TextureScale.X = _growPhaser.CurrentFloat;
            AttachedMatoObject.TextureScale.Y = _growPhaser.CurrentFloat;
        }

        public void SetRemainingTime(int milliseconds)
        {
            _remainingTime = milliseconds;
        }
        public int GetRemainingTime()
        {
            return _remainingTime;
        }

        public void AddShadowCasterId(int id)
        {
            _shadowCasterIdList.Add(id);
        }
        public List<int> GetShadowCasterList()
        {
            return _shadowCasterIdList;
        }
        public void ClearShadowCasterList()
        {
            _shadowCasterIdList.Clear();
        }

        #region Update

        public void Update(GameTime gameTime)
        {
            //
            // Blinking animation
            //
            if (_remainingTime > 0)
            {
                // Clamped at 0 so the countdown never goes negative. Once it reaches 0, the outer
                // check stops further blinking.
                _remainingTime = _remainingTime - gameTime.ElapsedGameTime.Milliseconds;
                _remainingTime = MathHelper.Clamp(_remainingTime, 0, Int32.MaxValue);

                // Blink
                int seconds;
                float milliseconds;
                // Example: 2450 ms left gives seconds 2 and fraction 0.45, so alpha is 0.3 + 0.315
                // = 0.615. On the frame it hits 0, alpha is set to 0.3 and stays there.
                if (_remainingTime <= 3000)
                {
                    seconds = _remainingTime / 1000;
                    milliseconds = (_remainingTime - (seconds * 1000.0f)) / 1000.0f;

                    AttachedMatoObject.Alpha = 0.3f + (0.7f * (milliseconds));
                }                
            }

            //
            // Update grow phaser
            //
            _growPhaser.Update(gameTime);
            AttachedMatoObject.TextureScale.X = _growPhaser.CurrentFloat;
            AttachedMatoObject.TextureScale.Y = _growPhaser.CurrentFloat;
        }

        #endregion
    }
}
