/*
 * Keeps the stash catalogue along with the player's saved levels and active picks. The constructor
 * first fills _stashItemDefinitions from hard-coded entries, then loads _stashSettings from the
 * isolated-storage file stash_settings. It falls back to empty settings when that file is missing
 * or unreadable, or when its Ehdem differs from Getsem. Setters change the in-memory dictionaries
 * and rewrite the whole file through SerializeStash, which flattens the dictionaries into
 * '#'-joined strings and stamps Ehdem. The level and active-item methods read only memory and
 * depend on _stashSettings having been set by DeserializeStash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renlevan.Common.Localization;
using System.IO.IsolatedStorage;
using System.IO;
using System.Xml.Serialization;
using PlatformSupport;

namespace Renlevan
{
    public class StashManager : IStashManager
    {
        /// <summary>
        /// The catalogue keyed by item Id; only InitStash writes it.
        /// </summary>
        Dictionary<string, StashItem> _stashItemDefinitions;
        /// <summary>
        /// Player state. After the constructor it is never null, because DeserializeStash ends by
        /// substituting empty settings.
        /// </summary>
        StashSettings _stashSettings;

        /// <summary>
        /// InitStash and DeserializeStash touch separate fields, so their relative order does not
        /// matter, but both must finish before use. Saved ids are not matched against the
        /// catalogue, so levels for ids the catalogue lacks are kept and written back.
        /// </summary>
        public StashManager()
        {
            InitStash();
            DeserializeStash();
        }

        /// <summary>
        /// Rebuilds the catalogue from scratch on each call. Every entry sets MaxLevel to its price
        /// count: boosters get 5 (prices 500 to 10000) and extras get 1. Each upgrade key list
        /// holds one more key than there are prices and ends with String_Upgraded or
        /// String_Purchased. Dictionary.Add throws on a repeated Id, so each new entry needs a
        /// unique Id.
        /// </summary>
        public void InitStash()
        {
            // Scratch variables reused by every entry. Each block must reassign all of them, or
            // the previous entry's value (settingId in particular) carries over into the next
            // item.
            StashItem item = null;
            string Id = null;
            string settingId = null;
            string graphicName = null;
            string titleRes = null;
            string generalDescriptionRes = null;
            List<string> upgradeDescriptionRes = null;
            List<int> upgradePrice = null;
            _stashItemDefinitions = new Dictionary<string, StashItem>();

            // Boosters department
            StashDepartment department = StashDepartment.Boosters;

            // A null settingId means the item names no group; SetActiveItem ignores a null group.
            Id = "fruitmagnet";
            settingId = null;
            graphicName = "fruitmagnet_ui";
            titleRes = "String_FruitMagnet_Title";
            generalDescriptionRes = "String_FruitMagnet_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_FruitMagnet_Upgrade1", 
                "String_FruitMagnet_Upgrade2", 
                "String_FruitMagnet_Upgrade3", 
                "String_FruitMagnet_Upgrade4", 
                "String_FruitMagnet_Upgrade5",
                "String_Upgraded"
            };
            // Five prices give MaxLevel 5, and the sixth upgrade key has no price beside it.
            upgradePrice = new List<int>() { 500, 1000, 2000, 5000, 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "scoremultiplier";
            settingId = null;
            graphicName = "scoremultiplier_ui";
            titleRes = "String_ScoreMultiplier_Title";
            generalDescriptionRes = "String_ScoreMultiplier_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_ScoreMultiplier_Upgrade1", 
                "String_ScoreMultiplier_Upgrade2", 
                "String_ScoreMultiplier_Upgrade3", 
                "String_ScoreMultiplier_Upgrade4", 
                "String_ScoreMultiplier_Upgrade5",
                "String_Upgraded"
            };
            upgradePrice = new List<int>() { 500, 1000, 2000, 5000, 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "rewind_discount";
            settingId = null;
            graphicName = "rewindheart_ui";
            titleRes = "String_RewindDiscount_Title";
            generalDescriptionRes = "String_RewindDiscount_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_RewindDiscount_Upgrade1", 
                "String_RewindDiscount_Upgrade2", 
                "String_RewindDiscount_Upgrade3", 
                "String_RewindDiscount_Upgrade4", 
                "String_RewindDiscount_Upgrade5",
                "String_Upgraded"
            };
            upgradePrice = new List<int>() { 500, 1000, 2000, 5000, 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "trailblazer";
            settingId = null;
            graphicName = "trailblazer_ui";
            titleRes = "String_TrailBlazer_Title";
            generalDescriptionRes = "String_TrailBlazer_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_TrailBlazer_Upgrade1", 
                "String_TrailBlazer_Upgrade2", 
                "String_TrailBlazer_Upgrade3", 
                "String_TrailBlazer_Upgrade4", 
                "String_TrailBlazer_Upgrade5",
                "String_Upgraded"
            };
            upgradePrice = new List<int>() { 500, 1000, 2000, 5000, 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "mysteryboxaward";
            settingId = null;
            graphicName = "mysterybox_ui";
            titleRes = "String_MysteryBox_Title";
            generalDescriptionRes = "String_MysteryBox_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_MysteryBox_Upgrade1", 
                "String_MysteryBox_Upgrade2", 
                "String_MysteryBox_Upgrade3", 
                "String_MysteryBox_Upgrade4", 
                "String_MysteryBox_Upgrade5",
                "String_Upgraded"
            };
            upgradePrice = new List<int>() { 500, 1000, 2000, 5000, 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "supersizer";
            settingId = null;
            graphicName = "supersizer_ui";
            titleRes = "String_SuperSizer_Title";
            generalDescriptionRes = "String_SuperSizer_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_SuperSizer_Upgrade1", 
                "String_SuperSizer_Upgrade2", 
                "String_SuperSizer_Upgrade3", 
                "String_SuperSizer_Upgrade4", 
                "String_SuperSizer_Upgrade5",
                "String_Upgraded"
            };
            upgradePrice = new List<int>() { 500, 1000, 2000, 5000, 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "snail";
            settingId = null;
            graphicName = "snail_ui";
            titleRes = "String_SnailSnake_Title";
            generalDescriptionRes = "String_SnailSnake_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_SnailSnake_Upgrade1", 
                "String_SnailSnake_Upgrade2", 
                "String_SnailSnake_Upgrade3", 
                "String_SnailSnake_Upgrade4", 
                "String_SnailSnake_Upgrade5",
                "String_Upgraded"
            };
            upgradePrice = new List<int>() { 500, 1000, 2000, 5000, 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "crashhelmet";
            settingId = null;
            graphicName = "impactshield_ui";
            titleRes = "String_CrashHelmet_Title";
            generalDescriptionRes = "String_CrashHelmet_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_CrashHelmet_Upgrade1", 
                "String_CrashHelmet_Upgrade2", 
                "String_CrashHelmet_Upgrade3", 
                "String_CrashHelmet_Upgrade4", 
                "String_CrashHelmet_Upgrade5",
                "String_Upgraded"
            };
            upgradePrice = new List<int>() { 500, 1000, 2000, 5000, 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "pollenator";
            settingId = null;
            graphicName = "pollenator_ui";
            titleRes = "String_Pollenator_Title";
            generalDescriptionRes = "String_Pollenator_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_CrashHelmet_Upgrade1", 
                "String_CrashHelmet_Upgrade2", 
                "String_CrashHelmet_Upgrade3", 
                "String_CrashHelmet_Upgrade4", 
                "String_CrashHelmet_Upgrade5",
                "String_Upgraded"
            };
            upgradePrice = new List<int>() { 500, 1000, 2000, 5000, 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            // Extras department
            department = StashDepartment.Extras;
            
            // Extras take a single price, so MaxLevel is 1 and the upgrade key list has two
            // entries.
            Id = "headstart";
            settingId = null;
            graphicName = "pointcube_ui";
            titleRes = "String_HeadStart_Title";
            generalDescriptionRes = "String_HeadStart_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_HeadStart_Title", 
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "fruitgarden";
            settingId = null;
            graphicName = "fruitgarden_ui";
            titleRes = "String_FruitGarden_Title";
            generalDescriptionRes = "String_FruitGarden_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_FruitGarden_Title",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 5000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "pointblazer";
            // pointblazer is the only item in group trailblazertype, while the heads below all
            // share snakehead. ActiveItems is keyed by group, so it holds at most one active item
            // per group.
            settingId = "trailblazertype";
            graphicName = "pointblazer_ui";
            titleRes = "String_PointBlazer_Title";
            generalDescriptionRes = "String_PointBlazer_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_PointBlazer_Title",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 50000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "renlevanhead";
            // Head prices run from 1000 for redhead up to 200000 for queenhead and kinghead.
            settingId = "snakehead";
            graphicName = "head_renlevan_ui";
            titleRes = "String_RenlevanHead_Title";
            generalDescriptionRes = "String_RenlevanHead_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_RenlevanHead_Purchase",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 2000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "redhead";
            settingId = "snakehead";
            graphicName = "head_glow_ui";
            titleRes = "String_RedHead_Title";
            generalDescriptionRes = "String_RedHead_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_RedHead_Purchase",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 1000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "eyeshead";
            settingId = "snakehead";
            graphicName = "head_eyes_ui";
            titleRes = "String_PairOfEyes_Title";
            generalDescriptionRes = "String_PairOfEyes_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_PairOfEyes_Purchase",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 5000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "realsnakehead";
            settingId = "snakehead";
            graphicName = "head_snake_ui";
            titleRes = "String_RealSnakeHead_Title";
            generalDescriptionRes = "String_RealSnakeHead_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_RealSnakeHead_Purchase",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 10000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "ghosthead";
            settingId = "snakehead";
            graphicName = "head_ghost_ui";
            titleRes = "String_GhostHead_Title";
            generalDescriptionRes = "String_GhostHead_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_GhostHead_Purchase",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 20000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "cathead";
            settingId = "snakehead";
            graphicName = "head_cat_ui";
            titleRes = "String_CatHead_Title";
            generalDescriptionRes = "String_CatHead_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_CatHead_Purchase",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 50000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "talkinghead";
            settingId = "snakehead";
            graphicName = "head_talking_ui";
            titleRes = "String_TalkingHead_Title";
            generalDescriptionRes = "String_TalkingHead_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_TalkingHead_Purchase",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 100000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "queenhead";
            settingId = "snakehead";
            graphicName = "head_queen_ui";
            titleRes = "String_SnakeQueen_Title";
            generalDescriptionRes = "String_SnakeQueen_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_SnakeQueen_Purchase",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 200000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);

            Id = "kinghead";
            settingId = "snakehead";
            graphicName = "head_king_ui";
            titleRes = "String_SnakeKing_Title";
            generalDescriptionRes = "String_SnakeKing_Description";
            upgradeDescriptionRes = new List<string>()
            {
                "String_SnakeKing_Purchase",
                "String_Purchased"
            };
            upgradePrice = new List<int>() { 200000 };
            item = new StashItem(department, Id, upgradePrice.Count, titleRes, graphicName, generalDescriptionRes, upgradeDescriptionRes, upgradePrice, settingId);
            _stashItemDefinitions.Add(Id, item);
        }


        /// <summary>
        /// Writes the whole settings object to stash_settings, replacing the previous file. The
        /// serialized lists are rebuilt from the dictionaries first, and Ehdem is computed only
        /// after that, because Getsem hashes SerializedItemLevels. Swapping those steps would stamp
        /// a value for the old levels, and the next load would discard the file. Exceptions are
        /// caught and dropped, so callers get no signal of a failed write, and the in-memory
        /// dictionaries keep the new values either way.
        /// </summary>
        void SerializeStash()
        {
            string filename = "stash_settings";
            var store = IsolatedStorageFile.GetUserStoreForApplication();
            IsolatedStorageFileStream stream = null;
            try
            {
                stream = store.CreateFile(filename);
                XmlSerializer serializer = new XmlSerializer(typeof(StashSettings));

                // Fresh lists on each call, so entries removed from the dictionaries also drop out
                // of the file.
                _stashSettings.SerializedItemLevels = new List<string>();
                _stashSettings.SerializedActiveItems = new List<string>();

                foreach (var kvp in _stashSettings.ItemLevels)
                {
                    // For example, level 3 of fruitmagnet becomes "fruitmagnet#3".
                    // DeserializeStash splits on '#', so an id containing '#' yields three parts
                    // and is skipped on load.
                    _stashSettings.SerializedItemLevels.Add(kvp.Key + "#" + kvp.Value);
                }

                foreach (var kvp in _stashSettings.ActiveItems)
                {
                    _stashSettings.SerializedActiveItems.Add(kvp.Key + "#" + kvp.Value);
                }

                _stashSettings.Ehdem = Getsem();

                serializer.Serialize(stream, _stashSettings);
            }
            catch (Exception e)
            {

            }
            finally
            {
                // stream stays null if CreateFile threw, hence this check.
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads _stashSettings and guarantees it is non-null with both dictionaries set on return.
        /// The steps are: check that the file exists, deserialize it, compare Ehdem with Getsem
        /// recomputed from the loaded SerializedItemLevels, then rebuild the dictionaries. A
        /// mismatch, a thrown exception or a missing file all end in fresh empty settings, which
        /// drops every saved level and active item.
        /// </summary>
        void DeserializeStash()
        {
            // Cleared first so that any early exit reaches the empty-settings fallback at the end.
            _stashSettings = null;

            string filename = "stash_settings";
            IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();

            bool exists = false;
            try
            {
                // An exception from the existence check counts as no file.
                exists = store.FileExists(filename);
            }
            catch (Exception e)
            {
                exists = false;
            }

            if (exists)
            {
                IsolatedStorageFileStream stream = null;
                try
                {
                    stream = store.OpenFile(filename, FileMode.Open);
                    XmlSerializer serializer = new XmlSerializer(typeof(StashSettings));

                    _stashSettings = serializer.Deserialize(stream) as StashSettings;

                    // Getsem reads _stashSettings, which at this point is the just-loaded object.
                    // The comparison therefore runs over the stored level strings, before the
                    // dictionaries exist.
                    if (_stashSettings.Ehdem != Getsem())
                    {
                        _stashSettings = null;
                    }
                    else
                    {
                        // The dictionaries are XmlIgnore, so they come back null and must be
                        // created before they are filled.
                        _stashSettings.ItemLevels = new Dictionary<string, int>();
                        _stashSettings.ActiveItems = new Dictionary<string, string>();

                        foreach (var item in _stashSettings.SerializedItemLevels)
                        {
                            // Only entries with exactly one '#' are used; all others are skipped
                            // without notice.
                            string[] kvp = item.Split('#');
                            if (kvp.Length == 2)
                            {
                                int levelValue;
                                // A non-numeric level makes TryParse set 0, so "snail#x" loads as
                                // level 0.
                                int.TryParse(kvp[1], out levelValue);
                                // On a repeated id the first entry wins.
                                if (!_stashSettings.ItemLevels.ContainsKey(kvp[0]))
                                {
                                    _stashSettings.ItemLevels.Add(kvp[0], levelValue);
                                }
                            }
                        }

                        foreach (var item in _stashSettings.SerializedActiveItems)
                        {
                            string[] kvp = item.Split('#');
                            // The same split rule applies here: the group id comes before '#' and
                            // the item id after it, and the first entry for a group wins.
                            if (kvp.Length == 2 && !_stashSettings.ActiveItems.ContainsKey(kvp[0]))
                            {
                                _stashSettings.ActiveItems.Add(kvp[0], kvp[1]);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure while reading or parsing discards whatever was loaded.
                    _stashSettings = null;
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                        stream.Dispose();
                    }
                }
            }

            // Covers a missing file, an Ehdem mismatch and any failure above. Later calls use both
            // dictionaries without null checks.
            if (_stashSettings == null)
            {
                _stashSettings = new StashSettings();
                _stashSettings.ItemLevels = new Dictionary<string, int>();
                _stashSettings.ActiveItems = new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Derives the Ehdem string from SerializedItemLevels of the current _stashSettings, so
        /// callers must fill that list first; SerializedActiveItems plays no part. The source
        /// string is the fixed prefix, then, for each entry, the entry text followed by the decimal
        /// code of its first character, then '4'. For example, ["snail#2"] appends "snail#2", then
        /// "115" (the code of 's'), then "4".
        /// </summary>
        string Getsem()
        {
            string hashSource = "57454";

            int firstChar = 0;
            foreach (var item in _stashSettings.SerializedItemLevels)
            {
                hashSource += item;
                // An empty entry string would throw here; in DeserializeStash the catch turns that
                // into empty settings.
                firstChar = (int)item[0];
                hashSource += firstChar.ToString();
            }
            hashSource += '4';

            // unchecked lets the shifts, products and sums wrap in 64 bits instead of throwing in
            // a checked build.
            unchecked
            {
                // The result is printed as lowercase hex without leading zeros; a negative long
                // prints all 16 hex digits of its two's-complement form.
                long hash = 0xAAAAAAAA;
                for (int i = 0; i < (int)hashSource.Length; i++)
                {
                    // Even positions XOR in (hash << 7) ^ (char * (hash >> 3)), because * binds
                    // tighter than ^. Odd positions XOR in the complement of ((hash << 11) + char)
                    // ^ (hash >> 5), because + binds tighter than ^. Right shifts on long keep the
                    // sign.
                    if ((i & 1) == 0)
                    {
                        hash ^= ((hash << 7) ^ (hashSource[i]) * (hash >> 3));
                    }
                    else
                    {
                        hash ^= (~((hash << 11) + (hashSource[i]) ^ (hash >> 5)));
                    }
                }
                // convert to hex string
                return String.Format("{0:x}", hash);
            }
        }

        /// <summary>
        /// Stores the level as given and rewrites the whole file on every call.
        /// </summary>
        public void SetItemLevel(string itemId, int level)
        {
            _stashSettings.ItemLevels[itemId] = level;
            SerializeStash();
        }

        /// <summary>
        /// Unknown ids read as 0, since TryGetValue sets the out value to default on a miss.
        /// </summary>
        public int GetItemLevel(string itemId)
        {
            int retVal = 0;
            _stashSettings.ItemLevels.TryGetValue(itemId, out retVal);
            return retVal;
        }
 
        /// <summary>
        /// Reads the catalogue, not the saved settings; an unknown id gives 0.
        /// </summary>
        public int GetItemMaxLevel(string itemId)
        {
            int retVal = 0;

            StashItem item = null;
            _stashItemDefinitions.TryGetValue(itemId, out item);

            if (item != null)
            {
                retVal = item.MaxLevel;
            }

            return retVal;
        }

        /// <summary>
        /// A null group does nothing and saves nothing. A null itemId removes the group's entry,
        /// which GetActiveItem then reports as null. Every call with a non-null group rewrites the
        /// file, even when the removal found nothing.
        /// </summary>
        public void SetActiveItem(string itemGroupId, string itemId)
        {
            if (itemGroupId != null)
            {
                if (itemId == null)
                {
                    _stashSettings.ActiveItems.Remove(itemGroupId);
                }
                else
                {
                    _stashSettings.ActiveItems[itemGroupId] = itemId;
                }

                SerializeStash();
            }
        }

        /// <summary>
        /// Returns null for a null group or for a group with no active item.
        /// </summary>
        public string GetActiveItem(string itemGroupId)
        {
            string retVal = null;

            if (itemGroupId != null)
            {
                _stashSettings.ActiveItems.TryGetValue(itemGroupId, out retVal);
            }

            return retVal;
        }

        /// <summary>
        /// Filters a snapshot of the catalogue values with EnumHelper.HasFlag, passing the
        /// requested department first and the item's department second. Returns a new list on each
        /// call.
        /// </summary>
        public List<StashItem> GetStashItemList(StashDepartment department)
        {
            List<StashItem> retVal = new List<StashItem>();

            foreach (var item in _stashItemDefinitions.Values.ToList())
            {
                if (EnumHelper.HasFlag(department, item.Department))
                {
                    retVal.Add(item);
                }
            }

            return retVal;
        }

        /// <summary>
        /// The list comes from EnumHelper rather than from the catalogue, so it is not limited to
        /// departments that have items; InitStash adds none to Fruit.
        /// </summary>
        public IEnumerable<StashDepartment> GetStashDepartmentList()
        {
            IEnumerable<StashDepartment> retVal = EnumHelper.GetValues<StashDepartment>();

            return retVal;
        }

        /// <summary>
        /// Boosters, Extras and Fruit map to their localized names. Any other value, including a
        /// combination of these, falls through to String_Undefined.
        /// </summary>
        public string GetStashDepartmentName(StashDepartment department)
        {
            string retVal = Localization.String_Undefined;
            switch (department)
            {
                case StashDepartment.Boosters:
                    retVal = Localization.String_Boosters;
                    break;
                case StashDepartment.Extras:
                    retVal = Localization.String_Extras;
                    break;
                case StashDepartment.Fruit:
                    retVal = Localization.String_Fruit;
                    break;
                default:
                    break;
            }

            return retVal;
        }
    }
}
