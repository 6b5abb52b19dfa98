/*
 * Declares the game-state contract: level selection and unlocking, a currency balance that is set
 * directly or changed by deposit and withdrawal, player id and name, and saving and loading
 * through Serialize and Deserialize. Two of the level checks take the Game instance.
 */
using System.Xml.Serialization;

namespace Renlevan
{
	#region INTERFACE IGameState
	
	public interface IGameState
	{
		int GetCurrentlyPlayingLevel();
		int SetCurrentlyPlayingLevel(int index);
		int GetLastUnlockedLevel();
		
		bool UnlockLevel(int index);
		bool IsLevelUnlocked(int index);
		
		void CheckLevelUnlockIntegrity(Microsoft.Xna.Framework.Game game);
		int MissionsBelongToLevel(Microsoft.Xna.Framework.Game game);
		
		int GetCurrencyBalance();
		
		void SetCurrency(int amount);
		int DepositCurrency(int amount);
		int WithdrawCurrency(int amount);
		
		string GetPlayerId();
		void SetPlayerId(string id);
		
		string GetPlayerName();
		void SetPlayerName(string name);
		
		SerializeData GetGameStateData();
		
		bool Serialize();
		bool Deserialize();
		
		void Unserialize();
	}
	
	#endregion INTERFACE
}
