namespace Renlevan
{
    /// <summary>
    /// None is 0, so an unset award defaults to no award.
    /// </summary>
    public enum MysteryBoxAwardType
    {
        None,
        Points, //Add points to the total
        Fruit, //Increase fruit counter
        ScoreMultiplier, //Increases the score multiplier for a while
        FruitMultiplier, //Fruit are worth more for a while
        FreeRewind, //Granted a free rewind
    }
}
