/*
 * Displays the "rewind" frame of the "ui" animation, mirrored horizontally and spinning. A looping
 * linear phaser set up with the range 0 to 2π drives the spin; each Update first runs the base
 * animation, then copies the phaser's current value into the inherited rotation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Renlevan
{
    public class UISpinner : UIAnimation    
    {
        #region _FIELDS
        private Phaser _spinPhaser = null;
        #endregion

        #region _CONSTRUCTORS
        public UISpinner(ContentManager contentManager, Vector2 scale)
            : base(contentManager)  
        {
            _spinPhaser = new Phaser();
            // The Loop routine lets the rotation keep cycling for as long as Update is called.
            _spinPhaser.StartFloatPhaser(0, 3000, 0, MathHelper.TwoPi,
                Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Loop, null);

            SetAnimName("ui", "rewind");

            // The flip is set once here and is never changed by this class.
            _spriteEffects = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally; 
        }
        #endregion

        #region _FUNCTIONS
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            _spinPhaser.Update(gameTime);
            // Copying after the base Update means this rotation is the one in place once Update
            // returns.
            _effectRotation = _spinPhaser.CurrentFloat;
        }

        #endregion
    }
}
