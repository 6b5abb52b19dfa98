/*
 * Declares the mission manager contract: activating missions by difficulty or by id, counting
 * progress through ActionDone, reading the prices and rewards of active missions, and saving
 * mission state.
 */
using System;
using System.Xml.Serialization;

namespace Renlevan
{
	#region INTERFACE IMissionManager
	
	internal interface IMissionManager
	{
		int GetMaxActiveMissions();
		int GetCurrentActiveMissions();
		
		void SetClientEvent(EventHandler<MissionEvent> missionCompletedEvent);
		
		void InitMissions();
		void ActionDone(Mission.Action missionAction, int increment);
		void ActionDone(Mission.Action missionAction);
		
		Mission ActivateMission(Mission.Difficulty difficultyLevels);
		Mission ActivateMission(int id);
		
		void ActivateRewardMissions();
		
		/// <summary>
		/// Missions are addressed both by id and by position among the active missions;
		/// GetActiveMissionIndex maps an id to that position.
		/// </summary>
		void DeactivateMissionById(int id);
		void DeactivateMissionByIndex(int index);
		void DeactivateAllMissions();
		
		Mission GetMission(int id);
		Mission GetActiveMission(int index);
		int GetActiveMissionIndex(int id);
		
		int GetActiveMissionsPrice();
		int GetActiveMissionsReward();
		int GetCompletedMissionsReward();
		bool IsAllActiveMissionsCompleted();
		bool IsAnyActiveMissionCompleted();
		int GetUncompletedMissionCount();
		
		void Serialize();
		void Deserialize();
		void Unserialize();
	}
	
	#endregion INTERFACE IMissionManager
}
