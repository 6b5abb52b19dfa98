/*
 * Base for full-screen effects driven by a float that a Phaser moves toward 1 when phasing in and
 * toward 0 when phasing out. PhaseIn and PhaseOut flip the active flag and start that move from
 * the phaser's current value. Update advances it only while a phase is running, so Update must
 * keep being called for the change to progress. Derived effects override the empty content methods
 * and use the shared protected fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using PlatformSupport;


namespace Renlevan
{
    public class ScreenEffect
    {
        protected GraphicsDevice _graphicsDevice;
        protected SpriteBatch _spriteBatch;
        protected Texture2D _spriteSheet;
        protected Dictionary<string, Rectangle> _spriteMap;

        protected Camera2D _camera;
        protected Phaser _phaser;
        protected Random _random;

        protected bool _active;

        protected int _defaultPhaseInTime;
        protected int _defaultPhaseOutTime;
        protected float _defaultPercentage;
        protected Phaser.PhaseFunction _phaseInFunction;
        protected Phaser.PhaseFunction _phaseOutFunction;

        protected int _customPhaseTime;
        protected float _customPercentage;

        public bool IsActive
        {
            get { return _active; }
        }

        public ScreenEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch)
        {
            _graphicsDevice = graphicsDevice;
            _spriteBatch = spriteBatch;

            _camera = (Camera2D)GlobalData.Camera;
            _phaser = new Phaser();
            _random = new Random();

            _defaultPhaseInTime = 3000;
            _defaultPhaseOutTime = 1000;
            _defaultPercentage = 1f;
            _phaseInFunction = Phaser.PhaseFunction.Linear;
            _phaseOutFunction = Phaser.PhaseFunction.Linear;

            _customPhaseTime = 0;
            _customPercentage = 0f;

            _active = false;
        }

        public virtual void LoadContent(ContentManager content)
        {
        }

        public virtual void UnloadContent()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
            if (_phaser.CurrentPhase != Phaser.PhaseType.None)
            {
                _phaser.Update(gameTime);
            }
        }

        /// <summary>
        /// The values apply only to the next PhaseIn or PhaseOut, since both clear them afterwards;
        /// returning this allows SetCustomPhaseIn(500, 0.5f).PhaseIn().
        /// </summary>
        public virtual ScreenEffect SetCustomPhaseIn(int time, float percentage)
        {
            _customPhaseTime = time;
            _customPercentage = percentage;
            return this;
        }

        /// <summary>
        /// When already active, the phaser is left alone but the custom settings are still cleared.
        /// A nonzero ElapsedTime from the phaser replaces the requested time, and the phase starts
        /// from CurrentFloat, so a reversal partway through continues from the current value.
        /// </summary>
        public virtual void PhaseIn(int time) 
        {
            if (!_active)
            {
                _active = true;
                int phaseTime = _phaser.ElapsedTime == 0 ? time : _phaser.ElapsedTime;
                _phaser.StartFloatPhaser(phaseTime, _phaser.CurrentFloat, 1f, _phaseInFunction);
            }

            _customPhaseTime = 0;
            _customPercentage = 0f;
        }

        public virtual void PhaseIn()
        {
            // A custom time of 0 counts as unset and falls back to the default.
            int phaseInTime = _customPhaseTime != 0 ? _customPhaseTime : _defaultPhaseInTime;
            PhaseIn(phaseInTime);
        }

        public virtual void PhaseOut(int time)
        {
            if (_active)
            {
                _active = false;
                int phaseTime = _phaser.ElapsedTime == 0 ? time : _phaser.ElapsedTime;
                _phaser.StartFloatPhaser(phaseTime, _phaser.CurrentFloat, 0f, _phaseOutFunction);
            }

            _customPhaseTime = 0;
            _customPercentage = 0f;
        }

        public virtual void PhaseOut()
        {
            int phaseOutTime = _customPhaseTime != 0 ? _customPhaseTime : _defaultPhaseOutTime;
            PhaseOut(phaseOutTime);
        }
    }
}
