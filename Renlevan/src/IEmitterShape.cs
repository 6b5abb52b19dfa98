/*
 * Computes one particle's position from a random source, a float index and the emitter position.
 */
using System;

using Microsoft.Xna.Framework;

namespace Renlevan
{
	#region INTERFACE IEmitterShape
	
	public interface IEmitterShape
	{
		Vector2 CalculateParticlePosition(Random random, float index, Vector2 emitterPosition);
	}
	
	#endregion INTERFACE IEmitterShape
}
