/*
 * Stores player progress in two places. Level, currency and player fields go to Settings
 * key/values; a snapshot of a game in progress goes to an XML file in isolated storage. Currency
 * is written as "amount-Getcem(amount)" and loads only when the suffix matches a fresh Getcem of
 * the amount. The snapshot carries Ehdem from Getsem, which Deserialize compares on load.
 * Deserialize deletes the file whatever the outcome, so a snapshot can be restored only once.
 */
using System;
using System.Collections.Generic;
using GameStateManagement;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using System.IO;
using Microsoft.Xna.Framework;
using PlatformSupport;
using System.Linq;

namespace Renlevan
{
    /// <summary>
    /// Public fields so that XmlSerializer writes them all. Ehdem holds the Getsem value from save
    /// time.
    /// </summary>
    public class SerializeData
    {
        public List<Point> SnakeGridPositions;
        public float SnakeHeadPercentage;
        public float SnakeTailPercentage;
        public int SnakeTargetLength;
        public int SnakeState;
        public int SnakeDirection;
        public float SnakeHeadSpeed;
        public float SnakeTailSpeed;
        public float SnakeUpdateIntervalFloat;

        public List<Point> FruitPositionList;
        public List<FruitType> FruitTypeList;
        public List<int> FruitTimeList;
        public List<FruitType> FruitAddQueue;
        public List<int> FruitAddLifeTime;

        public float MagnetActiveValue;
        public int MagnetElapsedTime;
        public int TrailsFinished;
        public int LastTrailIndex;
        public bool LastTrailFinished;
        public bool TrailBlazerWasActive;

        public int GameFruitCollected;
        public int GameScoreMultiplier;
        public int GamePointsCollected;
        public bool GameToParadise;
        public int GameRewindCount;
        public bool GameFreeRewindAvailable;
        public int GameSnakeOriginalLength;
        public int GameMysteryBoxesOffered;

        public string Ehdem;
    }

    public class GameState: IGameState
    {
        public SerializeData GameStateData;

        [XmlIgnoreAttribute]
        public int LastUnlockedLevel;
        [XmlIgnoreAttribute]
        public int CurrentlyPlayingLevel;
        [XmlIgnoreAttribute]
        public int Currency;
        [XmlIgnoreAttribute]
        public string PlayerId;
        [XmlIgnoreAttribute]
        public string PlayerName;

        public GameState()
        {
            // Set before any currency handling, because Getcem hashes the amount only when
            // GameStateData is not null.
            GameStateData = new SerializeData();

            LastUnlockedLevel = Settings.ReadSetting<int>("unlockedlevel", 0);
            CurrentlyPlayingLevel = Settings.ReadSetting<int>("playlevel", 0);
            Currency = 0;
           
            try
            {
                if (!Settings.ExistsSetting<string>("currency"))
                {
                    // With no currency setting at all, the balance starts at 100 and is saved at
                    // once in the suffixed string form.
                    Currency = 100;
                    SetCurrency(Currency);
                }
                else
                {
                    string readAmount = Settings.ReadSetting<string>("currency", "0");
                    string[] val = readAmount.Split('-');
                    // The stored value must split into exactly two parts, and the part after '-'
                    // must equal Getcem of the parsed amount. Anything else leaves Currency at 0.
                    if (val.Length == 2)
                    {
                        int amount = 0;
                        int.TryParse(val[0], out amount);
                        if (Getcem(amount) == val[1])
                        {
                            Currency = amount;
                        }
                    }
                }
            }
            catch (InvalidCastException)
            {
                // Reached when the setting is held as an int rather than a string. The int is read
                // (default 100), removed, and rewritten in the suffixed string form.
                Currency = Settings.ReadSetting<int>("currency", 100);
                Settings.RemoveSetting<int>("currency");
                SetCurrency(Currency);
            }
        }
  
        public int GetCurrentlyPlayingLevel()
        {
            return CurrentlyPlayingLevel;
        }
        public int SetCurrentlyPlayingLevel(int index)
        {
            CurrentlyPlayingLevel = index;
            Settings.WriteSetting("playlevel", CurrentlyPlayingLevel);

            return CurrentlyPlayingLevel;
        }
        public int GetLastUnlockedLevel()
        {
            return LastUnlockedLevel;
        }
        /// <summary>
        /// Unlocks only the next level in sequence. Example: with LastUnlockedLevel 3,
        /// UnlockLevel(4) returns true and UnlockLevel(5) returns false without writing anything.
        /// </summary>
        public bool UnlockLevel(int index)
        {
            bool result = false;

            if (index == LastUnlockedLevel + 1)
            {
                LastUnlockedLevel = index;
                result = true;

                Settings.WriteSetting("unlockedlevel", LastUnlockedLevel);
            }

            return result;
        }
        public bool IsLevelUnlocked(int index)
        {
            bool result = false;

            // Every index at or below the last unlocked level counts as unlocked.
            if (index <= LastUnlockedLevel)
            {
                result = true;
            }

            return result;
        }

        public int GetCurrencyBalance()
        {
            return Currency;
        }
        public void SetCurrency(int amount)
        {
            Currency = amount;
            // Each currency change is written to Settings immediately, with the suffix recomputed
            // for the new amount.
            Settings.WriteSetting("currency", Currency.ToString() + "-" + Getcem(Currency));
        }
        public int DepositCurrency(int amount)
        {
            Currency = Currency + amount;
            Settings.WriteSetting("currency", Currency.ToString() + "-" + Getcem(Currency));
            return Currency;
        }
        public int WithdrawCurrency(int amount)
        {
            Currency = Currency - amount;
            Settings.WriteSetting("currency", Currency.ToString() + "-" + Getcem(Currency));
            return Currency;
        }

        /// <summary>
        /// Reads the setting lazily and keeps it once it is non-null. While it stays null, every
        /// call reads Settings again.
        /// </summary>
        public string GetPlayerId()
        {
            if (PlayerId == null)
            {
                PlayerId = Settings.ReadSetting<string>("playerid", null);
            }
            return PlayerId;
        }
        public void SetPlayerId(string id)
        {
            // Null clears both the cached value and the stored setting.
            if (id != null)
            {
                PlayerId = id;
                Settings.WriteSetting("playerid", PlayerId);
            }
            else
            {
                PlayerId = null;
                Settings.RemoveSetting<string>("playerid");
            }
        }
        public string GetPlayerName()
        {
            if (PlayerName == null)
            {
                PlayerName = Settings.ReadSetting<string>("playername", null);
            }
            return PlayerName;
        }
        public void SetPlayerName(string name)
        {
            PlayerName = name;
            Settings.WriteSetting("playername", PlayerName);
        }

        public SerializeData GetGameStateData()
        {
            return GameStateData;
        }

        public bool Serialize()
        {
            bool result = false;

            using (IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    // FileMode.Create overwrites any earlier snapshot.
                    using (IsolatedStorageFileStream storageStream = storageFile.OpenFile("gamestate.xml", FileMode.Create))
                    {
                        // Recomputed just before writing, so it matches the fields exactly as
                        // saved.
                        GameStateData.Ehdem = Getsem();

                        XmlSerializer xml = new XmlSerializer(typeof(SerializeData));
                        xml.Serialize(storageStream, GameStateData);
                        result = true;
                    }
                }
                catch (Exception)
                {
                    // Any storage or serialization error is reported as false instead of being
                    // thrown.
                    result = false;
                }
            }

            return result;
        }

        public bool Deserialize()
        {
            bool result = false;
            using (IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storageFile.FileExists("gamestate.xml"))
                {
                    try
                    {
                        using (IsolatedStorageFileStream storageStream = storageFile.OpenFile("gamestate.xml", FileMode.Open))
                        {
                            XmlSerializer xml = new XmlSerializer(typeof(SerializeData));
                            // GameStateData is replaced by whatever was parsed, even when the
                            // Ehdem check below fails. Callers must rely on the return value, not
                            // on the data.
                            GameStateData = xml.Deserialize(storageStream) as SerializeData;
                        }
                        if (GameStateData != null)
                        {
                            if (GameStateData.Ehdem == Getsem())
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }

            // Runs on every path, including a missing file, an error or a failed check.
            Unserialize();

            return result;
        }

        public void Unserialize()
        {
            // Deletes the snapshot file and ignores any error.
            using (IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    if (storageFile.FileExists("gamestate.xml"))
                    {
                        storageFile.DeleteFile("gamestate.xml");
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Raises LastUnlockedLevel to the level whose missions are all active, and never lowers
        /// it. A result of -1 changes nothing.
        /// </summary>
        public void CheckLevelUnlockIntegrity(Microsoft.Xna.Framework.Game game)
        {
            int levelId = MissionsBelongToLevel(game);

            if (LastUnlockedLevel < levelId)
            {
                LastUnlockedLevel = levelId;
                Settings.WriteSetting("unlockedlevel", LastUnlockedLevel);
            }
        }

        public int MissionsBelongToLevel(Microsoft.Xna.Framework.Game game)
        {
            // Expects both services to be registered on the game.
            ILevelManager levelManager = (ILevelManager)game.Services.GetService(typeof(ILevelManager));
            IMissionManager missionManager = (IMissionManager)game.Services.GetService(typeof(IMissionManager));

            int levelId = -1;
            foreach (Level level in levelManager.GetLevels())
            {
                // A level matches only when all three mission slots match the active missions. The
                // first match wins.
                if (level.Mission0Id == missionManager.GetActiveMission(0).Id &&
                    level.Mission1Id == missionManager.GetActiveMission(1).Id &&
                    level.Mission2Id == missionManager.GetActiveMission(2).Id)
                {
                    levelId = level.Id;
                    break;
                }
            }

            return levelId;
        }

        public string Getsem()
        {
            // Builds a string from "13", selected game and snake fields joined by fixed
            // separators, and, when present, the first and last fruit positions. Changing any of
            // these fields or their order changes the result.
            string source = "13";
            if (GameStateData != null)
            {
                source += GameStateData.GameFruitCollected.ToString();
                source += "5";
                source += GameStateData.GamePointsCollected.ToString();
                source += "3";
                source += GameStateData.GameToParadise.ToString();
                source += "12";
                source += GameStateData.GameToParadise.ToString();
                source += "1";
                source += GameStateData.GameRewindCount.ToString();
                source += "13";
                source += GameStateData.GameFreeRewindAvailable.ToString();
                source += "11";
                source += GameStateData.GameSnakeOriginalLength.ToString();
                source += "0";
                source += GameStateData.GameMysteryBoxesOffered.ToString();
                source += "051";
                source += GameStateData.GamePointsCollected.ToString();
                source += "3";
                
                source += GameStateData.SnakeTargetLength.ToString();
                source += "0";
                source += GameStateData.SnakeState.ToString();
                source += "13";
                source += GameStateData.SnakeHeadSpeed.ToString();
                source += "10";
                source += GameStateData.SnakeTailSpeed.ToString();
                source += "01";
                source += GameStateData.SnakeUpdateIntervalFloat.ToString();
                if (GameStateData.FruitPositionList != null && GameStateData.FruitPositionList.Count > 0)
                {
                    source += "02";
                    source += GameStateData.FruitPositionList[0].ToString();
                    source += "2";
                    source += GameStateData.FruitPositionList[GameStateData.FruitPositionList.Count - 1].ToString();
                }
            }

            long hash = 2863311530;
            for (int i = 0; i < source.Length; i++)
            {
                if ((i & 1) == 0)
                {
                    // By C# precedence the character is multiplied by (hash >> 3) before the XOR.
                    // Shifts and overflow wrap silently in the default unchecked context.
                    hash ^= ((hash << 7) ^ source[i] * (hash >> 3));
                }
                else
                {
                    // By precedence (hash << 11) + character is computed first, then XORed with
                    // (hash >> 5), then complemented.
                    hash ^= (~((hash << 11) + source[i] ^ (hash >> 5)));
                }
            }
            // A negative long formats as its 16-digit two's-complement hex.
            return String.Format("{0:x}", hash);
        }

        /// <summary>
        /// Mixes the amount's decimal digits in reverse order with the same steps as Getsem.
        /// Example: 150 gives the source "311" + "051" + "5" = "3110515".
        /// </summary>
        public string Getcem(int currency)
        {
            string source = "311";
            if (GameStateData != null)
            {
                source += new string(Enumerable.Reverse(currency.ToString()).ToArray());
                source += "5";
            }

            long hash = 2863311530;
            for (int i = 0; i < source.Length; i++)
            {
                if ((i & 1) == 0)
                {
                    hash ^= ((hash << 7) ^ source[i] * (hash >> 3));
                }
                else
                {
                    hash ^= (~((hash << 11) + source[i] ^ (hash >> 5)));
                }
            }
            return String.Format("{0:x}", hash);
        }

    }
}
