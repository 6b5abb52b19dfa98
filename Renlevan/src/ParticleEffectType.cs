/*
 * Names three particle effects: snake trail, fruit break and fruit spawn.
 */
namespace Renlevan
{
    public enum ParticleEffectType { SnakeTrail, FruitBreak, FruitSpawn }
}
