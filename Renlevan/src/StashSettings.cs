/*
 * Persisted stash state. The dictionaries are XmlIgnore and rebuilt from the '#'-joined string
 * lists, which XmlSerializer writes together with Ehdem.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Renlevan
{
    public class StashSettings
    {


        [XmlIgnore]
        public Dictionary<string, int> ItemLevels;

        [XmlIgnore]
        public Dictionary<string, string> ActiveItems;

        //serialized format: "<itemid>#<level>"
        public List<string> SerializedItemLevels;

        //serialized foramt: "<itemgroupid>#<itemid>"
        public List<string> SerializedActiveItems;

        public string Ehdem;
    }
}
