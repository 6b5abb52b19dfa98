/*
 * Keeps a per-category score table sorted from highest to lowest. Each table is saved as XML in
 * isolated storage, one file per category. AddScore inserts a score and shifts the positions of
 * lower entries. Getem mixes the scores into a hex string with the same steps GameState uses. The
 * static Serialize and Deserialize handle the file, and load falls back to an empty board on any
 * failure. Ehdem is serialized along with the board.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;

namespace Renlevan
{
    public class Leaderboard
    {
        public LeaderboardCategory Category;
        public List<LeaderboardItem> ScoreList;

        public string Ehdem;

        public Leaderboard(LeaderboardCategory category)
        {
            Category = category;
        }
        /// <summary>
        /// Parameterless constructor needed by XmlSerializer.
        /// </summary>
        public Leaderboard()
        {
        }

        /// <summary>
        /// Leaves ScoreList null; AddScore creates a new list on its next call.
        /// </summary>
        public void Reset()
        {
            if (ScoreList != null)
            {
                ScoreList.Clear();
                ScoreList = null;
            }
        }

        /// <summary>
        /// Returns the zero-based insert index, or -1 when the score does not fit. A sizeLimit of 0
        /// or less means no limit.
        /// </summary>
        public int AddScore(LeaderboardItem newItem, int sizeLimit)
        {
            int myposition = 0;

            if (ScoreList == null)
            {
                ScoreList = new List<LeaderboardItem>();
            }

            // Find the insert position and Increment by one the position of lower items
            for (int i = 0; i < ScoreList.Count; i++)
            {
                // Only strictly lower scores move down, so a tie places the new item after
                // existing equal scores. Example: with [500, 300, 100], a new 300 goes in at index
                // 2, and 100's Position is incremented.
                if (newItem.Score > ScoreList[i].Score)
                {
                    ScoreList[i].Position++;
                }
                else
                {
                    myposition++;
                }
            }

            // No place in leaderboard
            if (sizeLimit > 0 && myposition >= sizeLimit)
            {
                myposition = -1;
            }
            // Add item
            else
            {
                // A Position of 0 means unset, so it becomes index + 1. A nonzero Position
                // supplied by the caller is kept.
                if (newItem.Position == 0)
                {
                    newItem.Position = myposition + 1;
                }

                ScoreList.Insert(myposition, newItem);

                // Remove excess items
                if (sizeLimit > 0 && ScoreList.Count > sizeLimit)
                {
                    // Trims from the bottom back down to sizeLimit after the insert.
                    ScoreList.RemoveRange(sizeLimit, ScoreList.Count - sizeLimit);
                }
            }

            return myposition;
        }

        public string Getem()
        {
            string source = "13";
            int index = 0;
            char digit;
            int length;
            if (ScoreList != null)
            {
                // Each score is appended to the source, followed by "0".
                for (int i = 0; i < ScoreList.Count; i++)
                {
                    source += ScoreList[i].Score.ToString();
                    var tmpscr = ScoreList[i].Score;
                    length = tmpscr.ToString().Length;
                    index = Math.Abs((length - (3 + (i * 3))) % (length));
                    digit = ScoreList[i].Score.ToString()[index];
                    source.Insert(length - index, digit.ToString());
                    source += "0";
                }
            }

            long keyhole = 2863311530;
            for (int i = 0; i < source.Length; i++)
            {
                if ((i & 1) == 0)
                {
                    // Same mixing steps as GameState.Getsem, with the same operator precedence and
                    // the same fixed starting value.
                    keyhole ^= ((keyhole << 7) ^ source[i] * (keyhole >> 3));
                }
                else
                {
                    keyhole ^= (~((keyhole << 11) + source[i] ^ (keyhole >> 5)));
                }
            }
            return String.Format("{0:x}", keyhole);
        }

        public static void Serialize(Leaderboard leaderboard)
        {          
            // One file per category, named from the enum's ToString.
            string filename = "leaderboard_" + leaderboard.Category.ToString();
            IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication();

            IsolatedStorageFileStream storageStream = null;

            try
            {
                // CreateFile overwrites the old file. Errors are swallowed, and the stream is
                // closed in finally either way.
                storageStream = storageFile.CreateFile(filename);

                XmlSerializer xml = new XmlSerializer(leaderboard.GetType());
                xml.Serialize(storageStream, leaderboard);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (storageStream != null)
                {
                    storageStream.Close();
                    storageStream.Dispose();
                }
            }
        }

        /// <summary>
        /// A missing or unreadable file yields a new board whose ScoreList is null.
        /// </summary>
        public static Leaderboard Deserialize(LeaderboardCategory category)
        {
            string filename = "leaderboard_" + category.ToString();
            Leaderboard leaderboard = null;

            IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication();
            bool fileexists = false;
            try
            {
                fileexists = storageFile.FileExists(filename);
            }
            catch (Exception)
            {
                fileexists = false;
            }
            if (fileexists)
            {
                IsolatedStorageFileStream storageStream = null;

                try
                {
                    storageStream = storageFile.OpenFile(filename, System.IO.FileMode.Open);

                    XmlSerializer xml = new XmlSerializer(typeof(Leaderboard));
                    leaderboard = xml.Deserialize(storageStream) as Leaderboard;
                    // The category comes from the argument and overrides whatever the file held.
                    leaderboard.Category = category;
                }
                catch (Exception)
                {
                    leaderboard = new Leaderboard(category);
                }
                finally
                {
                    if (storageStream != null)
                    {
                        storageStream.Close();
                        storageStream.Dispose();
                    }
                }
            }
            else
            {
                leaderboard = new Leaderboard(category);
            }          
            return leaderboard;
        }
    }

    /// <summary>
    /// Settable properties plus a parameterless constructor, so XmlSerializer can read and write
    /// items. PhotoUri is not set by the other constructor.
    /// </summary>
    public class LeaderboardItem
    {
        public int Position
        {
            get;
            set;
        }

        public int Score
        {
            get;
            set;
        }

        public int RewindCount
        {
            get;
            set;
        }

        public bool IsMyScore
        {
            get;
            set;
        }

        public string PlayerName
        {
            get;
            set;
        }

        public string PhotoUri
        {
            get;
            set;
        }

        public LeaderboardItem(int position, int score, bool isMyScore, string playerName, int rewindCount)
        {
            this.Position = position;
            this.Score = score;
            this.IsMyScore = isMyScore;
            this.PlayerName = playerName;
            this.RewindCount = rewindCount;
        }

        public LeaderboardItem()
        {
        }
    }

    /// <summary>
    /// Event arguments carrying an event type and untyped data.
    /// </summary>
    public class LeaderboardEvent : EventArgs
    {
        public LeaderboardEventType EventType;
        public object EventData;

        public LeaderboardEvent()
        {
        }
    }
}
