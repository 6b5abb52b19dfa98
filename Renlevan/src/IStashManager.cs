/*
 * Declares the stash contract: items listed per department, a level with a maximum for each
 * setting, and one active item per item group.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace Renlevan
{
	#region INTERFACE IStashManager

	internal interface IStashManager
	{
		void InitStash();

		List<StashItem> GetStashItemList(StashDepartment department);

        IEnumerable<StashDepartment> GetStashDepartmentList();

        string GetStashDepartmentName(StashDepartment department);
		
		/// <summary>
		/// Levels are keyed by settingId strings, and active items by itemGroupId.
		/// </summary>
		void SetItemLevel(string settingId, int level);
		
		int GetItemLevel(string settingId);
		
		int GetItemMaxLevel(string settingId);
		
		void SetActiveItem(string itemGroupId, string itemId);

		string GetActiveItem(string itemGroupId);
	}
	
	#endregion INTERFACE IStashManager
}
