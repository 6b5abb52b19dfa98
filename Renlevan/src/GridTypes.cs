/*
 * Declares the grid enums: movement directions, fruit kinds, and the event kinds for snake, grid,
 * magnet, trail blazer and smart bomb activity.
 */
using System.Xml.Serialization;

namespace Renlevan
{
	#region ENUM Direction
	
	/// <summary>
	/// Single bits 1, 2, 4 and 8, with None as 0, so a set of directions fits in one int mask.
	/// </summary>
	public enum Direction
	{
		[XmlEnum("None")]None = 0,
		[XmlEnum("Up")]Up = 1,
		[XmlEnum("Right")]Right = 2,
		[XmlEnum("Down")]Down = 4,
		[XmlEnum("Left")]Left = 8,
	}
	
	#endregion ENUM Direction
	
	#region ENUM FruitType
	
	/// <summary>
	/// Values run from 0 to 12 in sequence and are not bit flags. XmlSerializer reads and writes
	/// the XmlEnum string, so a member can be renamed in code without changing serialized text, but
	/// editing the string changes that text.
	/// </summary>
	public enum FruitType
	{
		[XmlEnum("None")]None = 0,
		[XmlEnum("Point")]Point = 1,
		[XmlEnum("MultiPoint")]MultiPoint = 2,
		[XmlEnum("ScoreMultiplier")]ScoreMultiplier = 3,
		[XmlEnum("HeadStartBox")]HeadStartBox = 4,
		[XmlEnum("MysteryBox")]MysteryBox = 5,
		[XmlEnum("TrailBlazer")]TrailBlazer = 6,
		[XmlEnum("FruitMagnet")]FruitMagnet = 7,
		[XmlEnum("SuperSize")]SuperSize = 8,
		[XmlEnum("FruitBomb")]FruitBomb = 9,
		[XmlEnum("SnailSnake")]SnailSnake = 10,
		[XmlEnum("ParadiseBonus")]ParadiseBonus = 11,
		[XmlEnum("Pollenator")]Pollenator = 12,
	}
	
	#endregion ENUM FruitType
	
	#region ENUM GridEventType
	
	public enum GridEventType
	{
		SnakeEatingFruit,
		SnakeHeadMoved,
		SnakeTailMoved,
		SnakeCrashing,
		SnakeImpactShield,
		SnakeCrashed,
		SnakeDirectionAccepted,
		SnakeRewindStart,
		SnakeRewindEnd,
		
		GridFull,
		FruitTimeout,
		
		MagnetStarted,
		MagnetStopped,
		MagnetEatingFruit,
		MagnetConnectingFruit,
		MagnetDisconnectingFruit,
		
		TrailBlazerStarted,
		TrailBlazerArrowBlink,
		TrailBlazerStep,
		TrailBlazerCompleted,
		TrailBlazerFailed,
		
		SmartBombEatingFruit,
	}
	
	#endregion ENUM GridEventType
}
