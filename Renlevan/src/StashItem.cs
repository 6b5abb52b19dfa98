/*
 * Holds one stash entry's fixed definition: its department, ids, level cap, graphic and upgrade
 * prices. It also stores resource keys that are turned into text through
 * Localization.ResourceManager with Localization.Culture each time a title, description or upgrade
 * list is read.
 */
using System.Collections.Generic;
using Renlevan.Common.Localization;

namespace Renlevan
{
    public class StashItem
    {
        public StashDepartment Department;
        public string Id;
        public string SettingId;
        public int MaxLevel;

        private string _resourceTitle;
        public string Title
        {
            get
            {
                // The key is looked up on every read, so the text follows the current culture; a
                // key absent from the resources gives null.
                return Localization.ResourceManager.GetString(_resourceTitle, Localization.Culture);
            }
        }

        public string GraphicName;

        private string _resourceDescription;
        public string GeneralDescription
        {
            get
            {
                return Localization.ResourceManager.GetString(_resourceDescription, Localization.Culture);
            }
        }

        private List<string> _resourceUpgrade;
        public List<int> UpgradePrice;

        /// <summary>
        /// Only resource keys are stored, never text. MaxLevel is passed in separately, so nothing
        /// here ties it to the length of UpgradePrice.
        /// </summary>
        public StashItem(StashDepartment department, string id, int maxLevel, string title, string graphicName, string generalDescription, List<string> upgradeDescription, List<int> upgradePrice, string settingId)
        {
            Department = department;
            Id = id;
            SettingId = settingId;
            MaxLevel = maxLevel;
            _resourceTitle = title;
            GraphicName = graphicName;
            _resourceDescription = generalDescription;
            _resourceUpgrade = upgradeDescription;
            UpgradePrice = upgradePrice;
        }

        /// <summary>
        /// Returns a new list on each call, with one resolved string per stored key in the same
        /// order.
        /// </summary>
        public List<string> GetUpgradeList()
        {
            List<string> retVal = new List<string>();
            
            foreach (var item in _resourceUpgrade)
            {
                retVal.Add(Localization.ResourceManager.GetString(item, Localization.Culture));
            }

            return retVal;
        }
    
    }
}
