/*
 * Base for leaf components that carry a draw color and scale and can blink. Subclasses set the
 * draw size before calling CalculateDrawPosition, which then builds local bounds from that size.
 * BlinkAlpha supplies a Phaser's value for subclasses to multiply into their draw alpha.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Renlevan
{
    public abstract class UIContent : UIComponent
    {
        protected Color _drawColor = Color.White;

        public virtual Vector2 Scale
        {
            set { _scale = value; }
        }

        public Color DrawColor
        {
            set { _drawColor = value; }
        }

        protected float BlinkAlpha
        {
            // Stays at full opacity, 1, until StartBlink creates the phaser. After StopBlink the
            // phaser keeps supplying the value.
            get
            {
                if (_blink != null)
                {
                    return _blink.CurrentFloat;
                }
                else
                {
                    return 1f;
                }
            }
        }

        public UIContent(ContentManager contentManager)
            : base(contentManager)
        {
        }

        public override void CalculateDrawPosition(UICollection parentContainer, UIComponent previousChild, int positionTransitionTime = 0)
        {
            base.CalculateDrawPosition(parentContainer, previousChild, positionTransitionTime);
            // The bounds are local and start at the origin: a 48x24 draw size gives the rectangle
            // (0, 0, 48, 24).
            _boundsOfContainer = new Rectangle(0, 0, (int)_drawSize.X, (int)_drawSize.Y);
        }

        private Phaser _blink;

        public void StartBlink(int time, EventHandler<EventArgs> blinkHandler)
        {
            // Created once and reused, so starting a new blink replaces the running phase.
            if (_blink == null)
            {
                _blink = new Phaser();
            }

            _blink.StartFloatPhaser(1000, time, 0, 1, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.ReturnLoop, blinkHandler);
        }

        public void StopBlink()
        {
            if (_blink != null)
            {
                // Passes the current value and 1 with a single phase in place of a loop, so the
                // blink ends rather than repeating.
                _blink.StartFloatPhaser(0, 500, _blink.CurrentFloat, 1, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, null);
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (_blink != null)
            {
                _blink.Update(gameTime);
            }
        }
    }
}
