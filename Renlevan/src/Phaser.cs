/*
 * Tweens one int, float, Color or Vector2 value from a start to an end over a number of
 * milliseconds, reshaping progress with an easing curve. A caller starts a phase with one of the
 * Start overloads and then calls Update once per frame. Update counts down any delay, advances a
 * 0–1 progress fraction by elapsed time over phase length, eases it with UpdateFunction and writes
 * the interpolated value with UpdateType. When progress reaches 1, EndPhase applies the routine
 * (stop, restart, or swap start and end to play back) and raises the ended handler. Only the value
 * for the current phase type changes; the others keep their last values.
 */
namespace Renlevan
{
    using System;
    using Microsoft.Xna.Framework;

    public class Phaser
    {
        /// <summary>
        /// None marks that no phase is running, which is what IsEnded tests.
        /// </summary>
        public enum PhaseType
        {
            None,
            IntPhase,
            FloatPhase,
            ColorPhase,
            Vector2Phase
        }
        
        public enum PhaseFunction
        {
            Linear,
            Power,
            InversePower,
            SmoothStep,
            SmoothStepBackEnd,
            Power4,
            Sine,
            Cosine
        };
        
        /// <summary>
        /// Single stops at the end, Loop restarts from the start, Return plays once back to the
        /// start and then stops, and ReturnLoop keeps swapping direction without stopping.
        /// </summary>
        public enum PhaseRoutine
        {
            Single,
            Loop,
            Return,
            ReturnLoop
        };

        /// <summary>
        /// Milliseconds to wait before progress begins. It is set only by the overloads that take a
        /// delay, so the shorter overloads leave whatever value is already here.
        /// </summary>
        private int _delayTime;
        private int _phaseTime;
        private PhaseType _phaseType;
        private PhaseFunction _phaseFunction;
        /// <summary>
        /// Linear progress from 0 to 1. _functionAmount below is the same progress after the easing
        /// curve.
        /// </summary>
        private float _phaseAmount;
        private float _functionAmount;
        private int _startInt;
        private int _endInt;
        private int _currentInt;
        private float _startFloat;
        private float _endFloat;
        private float _currentFloat;
        /// <summary>
        /// Starts as white, so a color phase that begins from CurrentColor before any color phase
        /// has run fades from white.
        /// </summary>
        private Color _currentColor = Color.White;
        private Color _startColor;
        private Color _endColor;
        private Vector2 _currentVector2 = Vector2.Zero;
        private Vector2 _startVector2;
        private Vector2 _endVector2;
        /// <summary>
        /// Used only by the Return routine: true during the backward leg, so the second call to
        /// EndPhase finishes the phase.
        /// </summary>
        private bool _returning;
        /// <summary>
        /// Defaults to Single, the first member. It stays in effect across later starts until one
        /// of the long overloads sets it again.
        /// </summary>
        private PhaseRoutine _phaseRoutine;
        private EventHandler<EventArgs> _phaserEndedEvent;
        
        public int CurrentInt
        {
            get
            {
                return _currentInt;
            }
        }
        public float CurrentFloat
        {
            get
            {
                return _currentFloat;
            }
        }
        public Color CurrentColor
        {
            get
            {
                return _currentColor;
            }
        }
        public Vector2 CurrentVector2
        {
            get
            {
                return _currentVector2;
            }
        }
        public PhaseType CurrentPhase
        {
            get
            {
                return _phaseType;
            }
        }
        public int EndInt
        {
            get
            {
                return _endInt;
            }
        }
        public float EndFloat
        {
            get
            {
                return _endFloat;
            }
        }
        public Vector2 EndVector2
        {
            get
            {
                return _endVector2;
            }
        }
        /// <summary>
        /// Both times are derived from the fraction. With a 1000 ms phase at progress 0.25,
        /// ElapsedTime is 250 and RemainingTime is 750. Both are 0 after a finished phase because
        /// EndPhase zeroes _phaseTime.
        /// </summary>
        public int ElapsedTime
        {
            get
            {
                return (int)((float)_phaseTime * _phaseAmount);
            }
        }
        public int RemainingTime
        {
            get
            {
                return (int)((float)_phaseTime * (1f - _phaseAmount));
            }
        }
        
        
        public Phaser()
        {
        }
    		
    	public void SetPhaserEndedEvent(EventHandler<EventArgs> clientEvent)
        {
            _phaserEndedEvent = clientEvent;
        }
    	
		/// <summary>
		/// Resets progress and direction and sets the current value to the start at once, so the
		/// value is valid before the first Update.
		/// </summary>
		public void StartIntPhaser(int phaseTime, int startValue, int endValue, PhaseFunction phaseFunction )
		{
		    _phaseTime = phaseTime;
		    _startInt = startValue;
		    _currentInt = startValue;
		    _endInt = endValue;
		    _phaseType = PhaseType.IntPhase;
		    _phaseFunction = phaseFunction;
		    _phaseAmount = 0f;
			_returning = false;
			// The int phase ends at once only when no delay is pending as well. A zero-length
			// phase with Single then leaves CurrentInt at the end value right after this call.
			if ( _delayTime == 0 &&  phaseTime == 0 )
		    {
				EndPhase();
		    }
		}

		public void StartIntPhaser(int delayTime, int phaseTime, int startValue, int endValue, PhaseFunction phaseFunction )
		{
			_delayTime = delayTime;
			StartIntPhaser( phaseTime, startValue, endValue, phaseFunction );
		}
		
		/// <summary>
		/// The routine and handler set here also apply to later calls of the shorter overloads on
		/// this instance.
		/// </summary>
		public void StartIntPhaser(int delayTime, int phaseTime, int startValue, int endValue, PhaseFunction phaseFunction, PhaseRoutine phaseRoutine, EventHandler<EventArgs> phaserEndedEvent  )
		{
		    _phaseRoutine = phaseRoutine;
		    _phaserEndedEvent = phaserEndedEvent;
		    StartIntPhaser( delayTime, phaseTime, startValue, endValue, phaseFunction );
		}
		
		public void StartFloatPhaser(int phaseTime, float startValue, float endValue, PhaseFunction phaseFunction)
		{
		    _phaseTime = phaseTime;
		    _startFloat = startValue;
		    _currentFloat = startValue;
		    _endFloat = endValue;
		    _phaseType = PhaseType.FloatPhase;
		    _phaseFunction = phaseFunction;
		    _phaseAmount = 0f;
			_returning = false;
			// A zero-length float phase ends here whatever the delay, so CurrentFloat already
			// holds the end value when this returns under Single.
			if ( phaseTime == 0 )
		    {
				EndPhase();
		    }
		}

		public void StartFloatPhaser( int delayTime, int phaseTime, float startValue, float endValue, PhaseFunction phaseFunction)
		{
			_delayTime = delayTime;
			StartFloatPhaser( phaseTime, startValue, endValue, phaseFunction );
		}
		
	    public void StartFloatPhaser(int delayTime, int phaseTime, float startValue, float endValue, PhaseFunction phaseFunction, PhaseRoutine phaseRoutine, EventHandler<EventArgs> phaserEndedEvent )
		{
		    _phaseRoutine = phaseRoutine;
		    _phaserEndedEvent = phaserEndedEvent;
		    StartFloatPhaser( delayTime, phaseTime, startValue, endValue, phaseFunction );
		}

		public void StartColorPhaser(int phaseTime, Color startValue, Color endValue, PhaseFunction phaseFunction)
		{
		    _phaseTime = phaseTime;
		    _startColor = startValue;
		    _currentColor = startValue;
		    _endColor = endValue;
		    _phaseType = PhaseType.ColorPhase;
		    _phaseFunction = phaseFunction;
		    _phaseAmount = 0f;
			_returning = false;
			if ( phaseTime == 0 )
		    {
				EndPhase();
		    }
		}

        public void StartColorPhaser( int delayTime, int phaseTime, Color startValue, Color endValue, PhaseFunction phaseFunction)
        {
			_delayTime = delayTime;
			StartColorPhaser( phaseTime, startValue, endValue, phaseFunction );
        }

		public void StartColorPhaser(int delayTime, int phaseTime, Color startValue, Color endValue, PhaseFunction phaseFunction, PhaseRoutine phaseRoutine, EventHandler<EventArgs> phaserEndedEvent )
		{
		    _phaseRoutine = phaseRoutine;
		    _phaserEndedEvent = phaserEndedEvent;
		    StartColorPhaser( delayTime, phaseTime, startValue, endValue, phaseFunction );
		}

        public void StartVector2Phaser(int phaseTime, Vector2 startValue, Vector2 endValue, PhaseFunction phaseFunction)
        {
            _phaseTime = phaseTime;
            _startVector2 = startValue;
            _currentVector2 = startValue;
            _endVector2 = endValue;
            _phaseType = PhaseType.Vector2Phase;
            _phaseFunction = phaseFunction;
            _phaseAmount = 0f;
			_returning = false;
			if ( phaseTime == 0 )
            {
				EndPhase();
            }
        }

        public void StartVector2Phaser( int delayTime, int phaseTime, Vector2 startValue, Vector2 endValue, PhaseFunction phaseFunction)
        {
			_delayTime = delayTime;
			StartVector2Phaser( phaseTime, startValue, endValue, phaseFunction );
        }

		public void StartVector2Phaser(int delayTime, int phaseTime, Vector2 startValue, Vector2 endValue, PhaseFunction phaseFunction, PhaseRoutine phaseRoutine, EventHandler<EventArgs> phaserEndedEvent )
		{
		    _phaseRoutine = phaseRoutine;
		    _phaserEndedEvent = phaserEndedEvent;
		    StartVector2Phaser( delayTime, phaseTime, startValue, endValue, phaseFunction );
		}

        /// <summary>
        /// Also true before any phase has been started. It never becomes true under Loop or
        /// ReturnLoop.
        /// </summary>
        public bool IsEnded()
        {
            return _phaseType == PhaseType.None;
        }
        
        public void Update(GameTime gameTime)
        {
            if ( _phaseType != PhaseType.None )
            {
            	// While a delay is pending, the frame only counts it down. Progress starts on the
            	// next Update after the delay reaches zero or below, and any overshoot is not
            	// carried into the phase.
            	if ( _delayTime > 0 )
            	{
					_delayTime -= gameTime.ElapsedGameTime.Milliseconds;
					return;
            	}
				
				// For example, a 500 ms phase at 16 ms frames gains 0.032 per frame. After 32
				// frames it reaches 1.024, which is clamped to 1 so the last value lands exactly
				// on the end.
				_phaseAmount += gameTime.ElapsedGameTime.Milliseconds / (float)_phaseTime;
				_phaseAmount = MathHelper.Clamp(_phaseAmount, 0f, 1f);
				_functionAmount = UpdateFunction(_phaseAmount);
				UpdateType(_functionAmount);

				// The value for the final frame is written before EndPhase runs, so the end value
				// is reached even when a routine then restarts the phase.
				if ( _phaseAmount >= 1f )
				{
				    EndPhase();
				}
			}
        }
        
        /// <summary>
        /// Called from Update when progress hits 1, and from the Start methods for zero-length
        /// phases.
        /// </summary>
        private void EndPhase()
        {
            bool finished = false;
            switch ( _phaseRoutine )
            {
            // Only progress is reset. The current value stays at the end until the next Update
            // recomputes it from the start.
            case PhaseRoutine.Loop:
                _phaseAmount = 0;
                break;
            case PhaseRoutine.Return:
            case PhaseRoutine.ReturnLoop:
                // Return swaps the direction once and marks the backward leg. When that leg ends,
                // it falls into finishing. ReturnLoop skips this check and swaps every time.
                if ( _phaseRoutine == PhaseRoutine.Return )
                {
                    if ( _returning )
                    {
                        finished = true;
                        break;
                    }
	                _returning = true;
                }

	            // All four start/end pairs are swapped whatever the phase type, so the unused
	            // pairs are reversed too.
	            int tempEndInt = _endInt;
	            float tempEndFloat = _endFloat;
	            Color tempEndColor = _endColor;
	            Vector2 tempEndVector2 = _endVector2;
	            
	            _endInt = _startInt;
	            _endFloat = _startFloat;
	            _endColor = _startColor;
	            _endVector2 = _startVector2;
	            
	            _startInt = tempEndInt;
	            _startFloat = tempEndFloat;
	            _startColor = tempEndColor;
	            _startVector2 = tempEndVector2;
	            
	            _phaseAmount = 0;
	            break;
            default:
                finished = true;
                break;
            }

            // Finishing snaps every current value to its end, clears the type so IsEnded turns
            // true, and zeroes the time so ElapsedTime and RemainingTime read 0.
            if ( finished )
            {
                _phaseType = PhaseType.None;
                _phaseTime = 0;
                _currentInt = _endInt;
                _currentFloat = _endFloat;
                _currentColor = _endColor;
                _currentVector2 = _endVector2;
                _returning = false;
            }
            
            // Raised on every call, including each lap of Loop and each swap of ReturnLoop, not
            // only when the phase finishes, and always with null event args.
            if( _phaserEndedEvent != null )
            	_phaserEndedEvent(this, null);
        }
        
        /// <summary>
        /// Each curve maps 0 to 0 and 1 to 1 and differs in between. At 0.5, Power gives 0.25,
        /// Power4 0.0625, InversePower about 0.616, Sine about 0.707 (fast start), Cosine about
        /// 0.293 (slow start), and SmoothStepBackEnd, the cubic 3t²−2t³, gives 0.5.
        /// </summary>
        private float UpdateFunction(float phaseAmount)
        {
            float functionAmount;
            switch ( _phaseFunction )
            {
            case PhaseFunction.Power:
                functionAmount = (float)Math.Pow(phaseAmount, 2);
                break;
            case PhaseFunction.Power4:
                functionAmount = (float)Math.Pow(phaseAmount, 4);
                break;
            case PhaseFunction.InversePower:
                functionAmount = (float)Math.Pow(phaseAmount, 0.7f);
                break;
            case PhaseFunction.SmoothStepBackEnd:
                functionAmount = (float)(Math.Pow(phaseAmount, 2) * (3 - (phaseAmount * 2)));
                break;
            case PhaseFunction.SmoothStep:
                functionAmount = MathHelper.SmoothStep(0f, 1f, phaseAmount);
                break;
            case PhaseFunction.Sine:
                functionAmount = (float)Math.Sin(phaseAmount * Math.PI * 0.5f);
                break;
            case PhaseFunction.Cosine:
                functionAmount = 1f - (float)Math.Cos(phaseAmount * Math.PI * 0.5f);
                break;
            default:
                functionAmount = phaseAmount;
                break;
            }
            return functionAmount;
        }
        
        /// <summary>
        /// The parameter hides the field of the same name. The int and color results are truncated
        /// by the casts, so Lerp(0, 10, 0.55) = 5.5 gives 5.
        /// </summary>
        private void UpdateType(float _functionAmount)
        {
            switch ( _phaseType )
            {
            case PhaseType.IntPhase:
                _currentInt = (int)MathHelper.Lerp(_startInt, _endInt, _functionAmount);
                break;
            case PhaseType.FloatPhase:
                _currentFloat = MathHelper.Lerp(_startFloat, _endFloat, _functionAmount);
                break;
            case PhaseType.ColorPhase:
                _currentColor.R = (byte)MathHelper.Lerp(_startColor.R, _endColor.R, _functionAmount);
                _currentColor.G = (byte)MathHelper.Lerp(_startColor.G, _endColor.G, _functionAmount);
                _currentColor.B = (byte)MathHelper.Lerp(_startColor.B, _endColor.B, _functionAmount);
                _currentColor.A = (byte)MathHelper.Lerp(_startColor.A, _endColor.A, _functionAmount);
                break;
            case PhaseType.Vector2Phase:
                _currentVector2.X = MathHelper.Lerp(_startVector2.X, _endVector2.X, _functionAmount);
                _currentVector2.Y = MathHelper.Lerp(_startVector2.Y, _endVector2.Y, _functionAmount);
                break;
            }
        }
    }
}
