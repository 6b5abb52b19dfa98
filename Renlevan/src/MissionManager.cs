using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using PlatformSupport;

namespace Renlevan
{
	/// <summary>
	/// Holds the game's missions, activates them and tracks their progress.
	/// </summary>
	/// <remarks>Serializes actual game state to Xml data</remarks>
	/// <seealso cref="PlatformSupport.IMissionManager" />
	public class MissionManager : IMissionManager
	{
        /// <summary>
        /// Flat snapshot with exactly three slots, one group of six public fields per active
        /// mission, which XmlSerializer writes and reads by field name. Within a slot, entry i of
        /// CounterAction pairs with entry i of CounterValue: Serialize fills both from the same
        /// dictionary so their lengths match, and Deserialize zips them back together by index.
        /// </summary>
        public class MissionSerializeData
		{
            // We cannot serialize Dictionaries and lists of dictionaries, so we use two lists
			public int                              Mission0Id;
			public bool                             Mission0Completed;
            public bool                             Mission0Purchased;
            public List<Mission.Action>             Mission0TargetsMet;
            public List<Mission.Action>             Mission0CounterAction;
            public List<int>                        Mission0CounterValue;
            
			public int                              Mission1Id;
			public bool                             Mission1Completed;
            public bool                             Mission1Purchased;
            public List<Mission.Action>             Mission1TargetsMet;
            public List<Mission.Action>             Mission1CounterAction;
            public List<int>                        Mission1CounterValue;
            
			public int                              Mission2Id;
			public bool                             Mission2Completed;
            public bool                             Mission2Purchased;
            public List<Mission.Action>             Mission2TargetsMet;
            public List<Mission.Action>             Mission2CounterAction;
            public List<int>                        Mission2CounterValue;
		}

		#region Data members

        /// <summary>
        /// Each mission sits in one of the two lists at a time, because every move removes it from
        /// one list and adds it to the other. The order of this list defines the index used by
        /// GetActiveMission, DeactivateMissionByIndex, GetActiveMissionIndex and the three
        /// serialization slots.
        /// </summary>
        List<Mission> _activeMissions;                          /// missions in progress
        /// <summary>
        /// Order here matters: ActivateMission(Difficulty) takes the first match, and deactivated
        /// missions are appended at the end, so they are picked after untouched missions of the
        /// same level.
        /// </summary>
        List<Mission> _availableMissions;                       /// available missions
		/// <summary>
		/// Holds at most the one handler last given to SetClientEvent; MissionCompleted invokes it.
		/// </summary>
		EventHandler<MissionEvent> _missionCompletedEvent;      /// client event storage
        /// <summary>
        /// Checked by both ActivateMission overloads and filled exactly by ActivateRewardMissions.
        /// The constructor does not check it, so a cap of 0 makes every activation return null.
        /// </summary>
        int     _maxActiveMissions;                             /// maximum number of active missions
		Random  _rand;                                          /// random used during activation of reward missions

		#endregion
                
        /// <summary>
        /// Initializes a new instance of the <see cref="MissionManager" /> class.
        /// </summary>
        /// <remarks>The client must create an instance of this class at the beginning of the game state GameplayState.LoadContent() method</remarks>
        /// <param name="maxActiveMissions">maximum number of active missions</param>
		public MissionManager(int maxActiveMissions)
		{
            // Both lists start empty, so InitMissions must fill the available list before any
            // activation, including the ones made by Deserialize, can find a mission.
            _rand       = new Random();

			// missions in progress
            _activeMissions = new List<Mission>();

            // missions available for selection
            _availableMissions = new List<Mission>();

			// Max number of missions in progress
			_maxActiveMissions = maxActiveMissions;
		}

        /// <summary>
        /// Sets the client mission completed event
        /// </summary>
        /// <remarks>Any previously set client event is replaced.</remarks>
        /// <param name="missionCompletedEvent">Action to execute after mission completed</param>
		public void SetClientEvent(EventHandler<MissionEvent> missionCompletedEvent)
		{
			// Subtracting a delegate from itself removes its whole invocation list and leaves
			// null, so after the next line only the handler just passed remains. Passing null
			// therefore leaves no handler at all.
			if (_missionCompletedEvent != null)
			{
				_missionCompletedEvent -= _missionCompletedEvent;
			}

			_missionCompletedEvent += missionCompletedEvent;
		}

        /// <summary>
        /// Inits the mission list for a game.
        /// </summary>
        /// <remarks>This can be game specific, and should be called at the GameplayState class initmissions method</remarks>
        public void InitMissions()
        {
            // Scratch values reused by every block below. amount2 only carries meaning in the
            // blocks that assign it just before use; the other blocks pass 0 as the second
            // description number.
            int amount = 0;
            int amount2 = 0;

            // 100 - 
            amount = 25;
            // Each block builds one mission. The constructor takes the id, the difficulty, the
            // MissionCompleted callback that routes completion to the client, and two integers
            // kept by Mission. Then come the target, any restrictions and reset conditions, and a
            // description key with its numbers. Ids must be unique, since GetMission,
            // ActivateMission(int) and the saved state each take the first mission whose id
            // matches.
            Mission newMission = new Mission(11, Renlevan.Mission.Difficulty.Beginner, MissionCompleted, 40, 10);
            // The target count and the description number come from the same variable, so changing
            // amount, here 25, keeps the goal and its text in step.
            newMission.SetTarget(Mission.Action.FruitCollected, amount);
            newMission.SetDescription("String_CollectNFruit", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 3;
            newMission = new Mission(12, Renlevan.Mission.Difficulty.Beginner, MissionCompleted, 20, 5);
            newMission.SetTarget(Mission.Action.Crashed, amount);
            newMission.SetDescription("String_CrashNTimes", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 500;
            newMission = new Mission(13, Renlevan.Mission.Difficulty.Beginner, MissionCompleted, 200, 50);
            newMission.SetTarget(Mission.Action.SquaresMoved, amount);
            newMission.SetDescription("String_TravelNSquares", null, amount, 0, false);
            _availableMissions.Add(newMission);

            // 200

            amount = 3;
            newMission = new Mission(21, Renlevan.Mission.Difficulty.Beginner, MissionCompleted, 40, 10);
            newMission.SetTarget(Mission.Action.SnakeRewound, amount);
            newMission.SetDescription("String_CrashAndRewindNTimes", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 5;
            newMission = new Mission(22, Renlevan.Mission.Difficulty.Beginner, MissionCompleted, 400, 100);
            newMission.SetTarget(Mission.Action.GamesStarted, amount);
            newMission.SetDescription("String_StartNGames", null, amount, 0, false);
            _availableMissions.Add(newMission);

            // 200

            amount = 50;
            newMission = new Mission(23, Renlevan.Mission.Difficulty.Beginner, MissionCompleted, 80, 20);
            newMission.SetTarget(Mission.Action.AnyObjectsCollected, amount);
            newMission.SetDescription("String_CollectNObjects", null, amount, 0, false);
            _availableMissions.Add(newMission);

            // 300

            amount = 3;
            newMission = new Mission(31, Renlevan.Mission.Difficulty.Beginner, MissionCompleted, 400, 100);
            newMission.SetTarget(Mission.Action.MysteryBoxesCollected, amount);
            newMission.SetDescription("String_CollectNMysteryBoxes", null, amount, 0, false);
            _availableMissions.Add(newMission);

            // 300

            amount = 400;
            amount2 = 600;
            newMission = new Mission(32, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 200, 50);
            // Targets a single Crashed action and then registers two restrictions on SquaresMoved:
            // a More bound at 400 and a Less bound at 600. The same pattern with other bounds
            // appears in missions 52, 101, 905 and 10001.
            newMission.SetTarget(Mission.Action.Crashed, 1);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount, Mission.Relation.More);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount2, Mission.Relation.Less);
            // A reset condition on one GamesFinished, which is the pattern used by the missions
            // whose description keys name a single game.
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            // The trailing true is passed only by the crash-between-distances missions; every
            // other SetDescription call passes false.
            newMission.SetDescription("String_CrashBetweenTravelNAndMSquares", null, amount, amount2, true);
            _availableMissions.Add(newMission);

            amount = 1000;
            newMission = new Mission(33, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 800, 200);
            newMission.SetTarget(Mission.Action.PointsCollected, amount);
            newMission.SetDescription("String_CollectNPoints", null, amount, 0, false);
            _availableMissions.Add(newMission);

            // 400

            amount = 2;
            newMission = new Mission(41, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 400, 100);
            newMission.SetTarget(Mission.Action.TrailBlazersCompleted, amount);
            newMission.SetDescription("String_CompleteNTrailBlazers", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 300;
            newMission = new Mission(42, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 400, 100);
            newMission.SetTarget(Mission.Action.SquaresMoved, amount);
            // Two reset conditions on one mission, collecting any object and finishing a game.
            // Mission 92 repeats this pattern with 500 squares.
            newMission.SetResetCondition(Mission.Action.AnyObjectsCollected, 1);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_TravelNOneGameWithoutCollectingAnyObject", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 1;
            newMission = new Mission(43, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 800, 200);
            // The target action MagnetStopped is also one of the two reset conditions, and the
            // Equal restriction at 0 on ObjectsCollectedWithMagnet is combined with them. How
            // these interact is decided inside Mission.
            newMission.SetTarget(Mission.Action.MagnetStopped, amount);
            newMission.SetResetCondition(Mission.Action.FruitMangetsCollected, 1);
            newMission.SetResetCondition(Mission.Action.MagnetStopped, 1);
            newMission.SetTargetRestriction(Mission.Action.ObjectsCollectedWithMagnet, 0, Mission.Relation.Equal);
            newMission.SetDescription("String_CollectMagnetNoObjects", null, amount, 0, false);
            _availableMissions.Add(newMission);

            // 500

            amount = 1000;
            newMission = new Mission(51, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 1600, 400);
            newMission.SetTarget(Mission.Action.AnyObjectsCollected, amount);
            newMission.SetDescription("String_CollectNObjects", null, amount, 0, false);
            _availableMissions.Add(newMission);
			
            amount = 1200;
            amount2 = 1400;
            newMission = new Mission(52, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 400, 1000);
            newMission.SetTarget(Mission.Action.Crashed, 1);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount, Mission.Relation.More);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount2, Mission.Relation.Less);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_CrashBetweenTravelNAndMSquares", null, amount, amount2, true);
            _availableMissions.Add(newMission);

            amount = 5;
            newMission = new Mission(53, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 200, 50);
            newMission.SetTarget(Mission.Action.MultipointsCollected, amount);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_CollectNMultipointsOneGame", null, amount, 0, false);
            _availableMissions.Add(newMission);


            // 600

            amount = 250;
            newMission = new Mission(61, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 1200, 300);
            newMission.SetTarget(Mission.Action.ObjectsCollectedWithMagnet, amount);
            newMission.SetDescription("String_CollectNObjectsWithMagnet", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 1000;
            newMission = new Mission(62, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 1000, 250);
            newMission.SetTarget(Mission.Action.PointsCollected, amount);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_ScoreNPointsOneGame", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 15;
            newMission = new Mission(63, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 400, 100);
            newMission.SetTarget(Mission.Action.MultipliersCollected, amount);
            newMission.SetDescription("String_CollectNScoreMultipliers", null, amount, 0, false);
            _availableMissions.Add(newMission);

            // 700

            amount = 1500;
            newMission = new Mission(71, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 600, 150);
            newMission.SetTarget(Mission.Action.SquaresMoved, amount);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_TravelNSquaresOneGame", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 5;
            newMission = new Mission(72, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 800, 200);
            newMission.SetTarget(Mission.Action.TrailBlazersCompleted, amount);
            newMission.SetDescription("String_CompleteNTrailBlazers", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 50;
            newMission = new Mission(73, Renlevan.Mission.Difficulty.Intermediate, MissionCompleted, 1600, 400);
            newMission.SetTarget(Mission.Action.Crashed, amount);
            newMission.SetDescription("String_CrashNTimes", null, amount, 0, false);
            _availableMissions.Add(newMission);


            // 800

            amount = 10000;
            newMission = new Mission(81, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 2400, 600);
            newMission.SetTarget(Mission.Action.SquaresMoved, amount);
            newMission.SetDescription("String_TravelNSquares", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 100;
            newMission = new Mission(82, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 400, 100);
            newMission.SetTarget(Mission.Action.PointsCollected, amount);
            newMission.SetResetCondition(Mission.Action.MultipliersCollected, 1);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_CollectNPointsOneGameWithoutMultipliers", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 400;
            newMission = new Mission(83, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 2400, 600);
            newMission.SetTarget(Mission.Action.ObjectsCollectedWithBomb, amount);
            newMission.SetDescription("String_CollectNObjectsWithBomb", null, amount, 0, false);
            _availableMissions.Add(newMission);

            // 900

            amount = 100;
            newMission = new Mission(91, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 2400, 600);
            newMission.SetTarget(Mission.Action.MultipointsCollected, amount);
            newMission.SetDescription("String_CollectNMultipoints", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 500;
            newMission = new Mission(92, Renlevan.Mission.Difficulty.Expert, MissionCompleted, 200, 50);
            newMission.SetTarget(Mission.Action.SquaresMoved, amount);
            newMission.SetResetCondition(Mission.Action.AnyObjectsCollected, 1);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_TravelNOneGameWithoutCollectingAnyObject", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 1500;
            amount2 = 1700;
            newMission = new Mission(93, Renlevan.Mission.Difficulty.Expert, MissionCompleted, 1200, 300);
            // Target and reset condition are the same action, GamesFinished with 1. The two
            // restrictions bound PointsCollected at 1500 with More and 1700 with Less.
            newMission.SetTarget(Mission.Action.GamesFinished, 1);
            newMission.SetTargetRestriction(Mission.Action.PointsCollected, amount, Mission.Relation.More);
            newMission.SetTargetRestriction(Mission.Action.PointsCollected, amount2, Mission.Relation.Less);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_ScoreBetweenNMPointsOneGame", null, amount, amount2, false);
            _availableMissions.Add(newMission);

            amount = 2200;
            amount2 = 2400;
            newMission = new Mission(101, Renlevan.Mission.Difficulty.Expert, MissionCompleted, 1200, 300);
            newMission.SetTarget(Mission.Action.Crashed, 1);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount, Mission.Relation.More);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount2, Mission.Relation.Less);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_CrashBetweenTravelNAndMSquares", null, amount, amount2, true);
            _availableMissions.Add(newMission);


            amount = 20;
            newMission = new Mission(102, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 1600, 400);
            newMission.SetTarget(Mission.Action.MysteryBoxesCollected, amount);
            newMission.SetDescription("String_CollectNMysteryBoxes", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 1000;
            newMission = new Mission(103, Renlevan.Mission.Difficulty.Expert, MissionCompleted, 2400, 600);
            newMission.SetTarget(Mission.Action.FruitCollected, amount);
            newMission.SetDescription("String_CollectNFruit", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 50;
            newMission = new Mission(111, Renlevan.Mission.Difficulty.Expert, MissionCompleted, 1200, 300);
            newMission.SetTarget(Mission.Action.SnailsCollected, amount);
            newMission.SetDescription("String_CollectNSnails", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 30000;
            newMission = new Mission(112, Renlevan.Mission.Difficulty.Expert, MissionCompleted, 1600, 400);
            newMission.SetTarget(Mission.Action.PointsCollected, amount);
            newMission.SetDescription("String_CollectNPoints", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 50;
            newMission = new Mission(113, Renlevan.Mission.Difficulty.Expert, MissionCompleted, 2400, 600);
            newMission.SetTarget(Mission.Action.SnakeRewound, amount);
            newMission.SetDescription("String_CrashAndRewindNTimes", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 60;
            newMission = new Mission(121, Renlevan.Mission.Difficulty.Expert, MissionCompleted, 1400, 350);
            newMission.SetTarget(Mission.Action.PollenatorCollected, amount);
            newMission.SetDescription("String_CollectNPollenators", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 15000;
            newMission = new Mission(122, Renlevan.Mission.Difficulty.Expert, MissionCompleted, 2800, 700);
            newMission.SetTarget(Mission.Action.SquaresMoved, amount);
            newMission.SetDescription("String_TravelNSquares", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 200;
            newMission = new Mission(123, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 2400, 600);
            newMission.SetTarget(Mission.Action.GamesStarted, amount);
            newMission.SetDescription("String_StartNGames", null, amount, 0, false);
            _availableMissions.Add(newMission);

            // special missions set as Rewards
            amount = 50;
            // The Reward-level missions from here on form the pool that ActivateRewardMissions
            // draws from at random. ActivateMission(Difficulty) reaches them only when the
            // requested levels pass the flag test against Reward.
            newMission = new Mission(901, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 1200, 300);
            newMission.SetTarget(Mission.Action.GamesStarted, amount);
            newMission.SetDescription("String_StartNGames", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 100;
            newMission = new Mission(902, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 1400, 350);
            newMission.SetTarget(Mission.Action.SnakeRewound, amount);
            newMission.SetDescription("String_CrashAndRewindNTimes", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 40;
            newMission = new Mission(903, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 1600, 400);
            newMission.SetTarget(Mission.Action.SnailsCollected, amount);
            newMission.SetDescription("String_CollectNSnails", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 200;
            newMission = new Mission(904, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 3200, 800);
            newMission.SetTarget(Mission.Action.SuperSizersCollected, amount);
            newMission.SetDescription("String_CollectNSuperSizers", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 1400;
            amount2 = 1500;
            newMission = new Mission(905, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 800, 200);
            newMission.SetTarget(Mission.Action.Crashed, 1);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount, Mission.Relation.More);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount2, Mission.Relation.Less);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_CrashBetweenTravelNAndMSquares", null, amount, amount2, true);
            _availableMissions.Add(newMission);

            amount = 40;
            newMission = new Mission(906, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 3200, 800);
            newMission.SetTarget(Mission.Action.MysteryBoxesCollected, amount);
            newMission.SetDescription("String_CollectNMysteryBoxes", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 1500;
            newMission = new Mission(907, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 3600, 900);
            newMission.SetTarget(Mission.Action.FruitCollected, amount);
            newMission.SetDescription("String_CollectNFruit", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 10000;
            newMission = new Mission(908, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 2000, 500);
            newMission.SetTarget(Mission.Action.SquaresMoved, amount);
            newMission.SetDescription("String_TravelNSquares", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 15000;
            newMission = new Mission(909, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 3600, 800);
            newMission.SetTarget(Mission.Action.PointsCollected, amount);
            newMission.SetDescription("String_CollectNPoints", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 250;
            newMission = new Mission(910, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 4000, 1000);
            newMission.SetTarget(Mission.Action.MultipointsCollected, amount);
            newMission.SetDescription("String_CollectNMultipoints", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 50;
            newMission = new Mission(911, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 1200, 300);
            newMission.SetTarget(Mission.Action.MultipliersCollected, amount);
            newMission.SetDescription("String_CollectNScoreMultipliers", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 1500;
            newMission = new Mission(912, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 2400, 600);
            newMission.SetTarget(Mission.Action.AnyObjectsCollected, amount);
            newMission.SetDescription("String_CollectNObjects", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 200;
            newMission = new Mission(913, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 800, 200);
            newMission.SetTarget(Mission.Action.ObjectsCollectedWithBomb, amount);
            newMission.SetDescription("String_CollectNObjectsWithBomb", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 1500;
            newMission = new Mission(914, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 3200, 800);
            newMission.SetTarget(Mission.Action.ObjectsCollectedWithMagnet, amount);
            newMission.SetDescription("String_CollectNObjectsWithMagnet", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 30;
            newMission = new Mission(915, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 2000, 500);
            newMission.SetTarget(Mission.Action.TrailBlazersCompleted, amount);
            newMission.SetDescription("String_CompleteNTrailBlazers", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 20;
            newMission = new Mission(916, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 2000, 500);
            newMission.SetTarget(Mission.Action.MultipointsCollected, amount);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_CollectNMultipointsOneGame", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 200;
            newMission = new Mission(917, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 2400, 600);
            newMission.SetTarget(Mission.Action.FruitCollected, amount);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_CollectNFruitOneGame", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 75;
            newMission = new Mission(918, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 2400, 600);
            newMission.SetTarget(Mission.Action.PollenatorCollected, amount);
            newMission.SetDescription("String_CollectNPollenators", null, amount, 0, false);
            _availableMissions.Add(newMission);

            amount = 200;
            newMission = new Mission(919, Renlevan.Mission.Difficulty.Reward, MissionCompleted, 1600, 400);
            newMission.SetTarget(Mission.Action.PollenatorFruitPlanted, amount);
            newMission.SetDescription("String_PlantNFruitWithPollenator", null, amount, 0, false);
            _availableMissions.Add(newMission);

			// new missions
			amount = 20;
            amount2 = 40;
            // Appended last, so first-match activation by difficulty reaches this Advanced mission
            // only after every earlier Advanced mission has left the available list.
            newMission = new Mission(10001, Renlevan.Mission.Difficulty.Advanced, MissionCompleted, 400, 1000);
            newMission.SetTarget(Mission.Action.Crashed, 1);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount, Mission.Relation.More);
            newMission.SetTargetRestriction(Mission.Action.SquaresMoved, amount2, Mission.Relation.Less);
            newMission.SetResetCondition(Mission.Action.GamesFinished, 1);
            newMission.SetDescription("String_CrashBetweenTravelNAndMSquares", null, amount, amount2, true);
            _availableMissions.Add(newMission);
		}

		// Serializes actual game state to Xml data
        /// <summary>
        /// Serializes current mission state to isolated storage
        /// </summary>
		public void Serialize()
		{
            // Only the first three active missions are stored, because MissionSerializeData has
            // three slots, and any active missions after them are not saved. With fewer than three
            // active, nothing is written and a file from an earlier call stays as it was.
            if(_activeMissions.Count >= 3)
            {
                using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // Failures while opening or writing are swallowed so play continues. If a
                    // broken file is left behind, a later Deserialize fails to read it and its
                    // catch deletes the file.
                    try
                    {
                        // FileMode.Create replaces any existing file, so no bytes from a longer
                        // earlier save remain after the new XML.
                        using (IsolatedStorageFileStream storageFileStream = isolatedStorage.OpenFile("missionstate.xml", FileMode.Create))
                        {
                            MissionSerializeData SerializeData = new MissionSerializeData();
                            SerializeData.Mission0Id            = _activeMissions[0].Id;
                            SerializeData.Mission0Completed     = _activeMissions[0].IsCompleted;
                            SerializeData.Mission0Purchased     = _activeMissions[0].IsPurchased;
                            SerializeData.Mission0TargetsMet    = _activeMissions[0].MainTargetsMet;
                            Dictionary<Mission.Action, int> dic = _activeMissions[0].CurrentCounters;
                            // A Dictionary's Keys and Values enumerate in matching order, which
                            // keeps the two lists paired. For example, counters for Crashed = 2
                            // and SquaresMoved = 450 become actions [Crashed, SquaresMoved] and
                            // values [2, 450].
                            SerializeData.Mission0CounterAction = dic.Keys.ToList();
                            SerializeData.Mission0CounterValue  = dic.Values.ToList();

                            SerializeData.Mission1Id            = _activeMissions[1].Id;
                            SerializeData.Mission1Completed     = _activeMissions[1].IsCompleted;
                            SerializeData.Mission1Purchased     = _activeMissions[1].IsPurchased;
                            SerializeData.Mission1TargetsMet    = _activeMissions[1].MainTargetsMet;
                            dic = _activeMissions[1].CurrentCounters;
                            SerializeData.Mission1CounterAction = dic.Keys.ToList();
                            SerializeData.Mission1CounterValue  = dic.Values.ToList();

                            SerializeData.Mission2Id            = _activeMissions[2].Id;
                            SerializeData.Mission2Completed     = _activeMissions[2].IsCompleted;
                            SerializeData.Mission2Purchased     = _activeMissions[2].IsPurchased;
                            SerializeData.Mission2TargetsMet    = _activeMissions[2].MainTargetsMet;
                            dic = _activeMissions[2].CurrentCounters;
                            SerializeData.Mission2CounterAction = dic.Keys.ToList();
                            SerializeData.Mission2CounterValue  = dic.Values.ToList();

                            // The serializer writes the public fields of MissionSerializeData,
                            // including the six lists per slot.
                            XmlSerializer Serializer    = new XmlSerializer(typeof(MissionSerializeData));
                            Serializer.Serialize(storageFileStream, SerializeData);
                        }
                    }
                    catch (Exception)
                    {
                        // do nothing: the game will operate without storing
                    }
                }
            }// else do nothing
		}

        /// <summary>
        /// Deserializes the mission state from isolated storage
        /// </summary>
		public void Deserialize()
		{
            if(_activeMissions.Count > 0)
            {
                // Emptying the active list first does two jobs: ActivateMission(int) only searches
                // the available list, and its cap check has to see room for the three restored
                // missions.
                DeactivateAllMissions();
            }

            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Without a saved file, the active list stays empty after the deactivation above;
                // the missions that were active before the call are not brought back.
                if (isolatedStorage.FileExists("missionstate.xml"))
                {
                    try
                    {
                        using (IsolatedStorageFileStream dataFile = isolatedStorage.OpenFile("missionstate.xml", FileMode.Open))
                        {
                            MissionSerializeData SerializeData = new MissionSerializeData();
                            XmlSerializer Serializer = new XmlSerializer(typeof(MissionSerializeData));
                            SerializeData = (MissionSerializeData)Serializer.Deserialize(dataFile);

                            // A new dictionary is created before each later slot as well, so no
                            // slot's entries are added into an earlier slot's dictionary.
                            Dictionary<Mission.Action, int> dic = new Dictionary<Mission.Action, int>();
                            Mission mis = null;
                            
                            // activate missions
                            mis = ActivateMission(SerializeData.Mission0Id);
                            // ActivateMission has already called Restart, so the saved flags,
                            // targets and counters written after it replace the reset values;
                            // doing it the other way round would lose them. If the id is not in
                            // the available list or the cap is reached, ActivateMission returns
                            // null, this assignment throws, and the catch below deletes the file.
                            mis.IsCompleted  = SerializeData.Mission0Completed;
                            mis.IsPurchased  = SerializeData.Mission0Purchased;
                            mis.MainTargetsMet = SerializeData.Mission0TargetsMet;
                            for(int i = 0; i < SerializeData.Mission0CounterAction.Count; i++)
                            {
                                // Add throws on a repeated action, and the indexer throws if the
                                // value list is shorter than the action list; both end in the
                                // catch. Extra entries in a longer value list are ignored.
                                dic.Add(SerializeData.Mission0CounterAction[i], SerializeData.Mission0CounterValue[i]);
                            }
                            mis.CurrentCounters = dic;

                            dic = new Dictionary<Mission.Action, int>();
                            mis = ActivateMission(SerializeData.Mission1Id);
                            mis.IsCompleted = SerializeData.Mission1Completed;
                            mis.IsPurchased = SerializeData.Mission1Purchased;
                            mis.MainTargetsMet = SerializeData.Mission1TargetsMet;
                            for (int i = 0; i < SerializeData.Mission1CounterAction.Count; i++)
                            {
                                dic.Add(SerializeData.Mission1CounterAction[i], SerializeData.Mission1CounterValue[i]);
                            }
                            mis.CurrentCounters = dic;

                            dic = new Dictionary<Mission.Action, int>();
                            mis = ActivateMission(SerializeData.Mission2Id);
                            mis.IsCompleted = SerializeData.Mission2Completed;
                            mis.IsPurchased = SerializeData.Mission2Purchased;
                            mis.MainTargetsMet = SerializeData.Mission2TargetsMet;
                            for (int i = 0; i < SerializeData.Mission2CounterAction.Count; i++)
                            {
                                dic.Add(SerializeData.Mission2CounterAction[i], SerializeData.Mission2CounterValue[i]);
                            }
                            mis.CurrentCounters = dic;
                        }
                    }
                    catch (Exception)
                    {
                        // Any read or restore failure deletes the file, so the next load starts
                        // with no saved state. Missions activated before the failure stay active.
                        Unserialize();
                    }
                }
            }

            // else keep initial state
		}

        /// <summary>
        /// Deletes the serialized mission state from isolated storage.
        /// </summary>
        public void Unserialize()
        {
            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    // The existence check avoids deleting a missing file; any other storage error
                    // is swallowed.
                    if (isolatedStorage.FileExists("missionstate.xml"))
                    {
                        isolatedStorage.DeleteFile("missionstate.xml");
                    }
                }
                catch (Exception)
                {
                    // do nothing: the game will operate without unserializing
                }
            }
        }

        /// <summary>
        /// Notifies the manager that a certain action is done on a certain game state<br/>
        /// The notification depends on the actual active missions
        /// </summary>
        /// <param name="missionAction">Mission's target action</param>
        /// <param name="increment">The increment of the action</param>
		public void ActionDone(Mission.Action missionAction, int increment)
		{
			// Matching missions are gathered first and updated in a second loop over this separate
			// list. If anything reached through IncreaseAmount, such as the completion handler,
			// changes _activeMissions, this enumeration stays valid.
			List<Mission> CopyMissions = new List<Mission>();
            foreach (Mission mis in _activeMissions)
			{
                // A mission is affected when EnumHelper.HasFlag accepts the action against the
                // mission's AffectedActions flags.
                if (EnumHelper.HasFlag(mis.AffectedActions, missionAction))
				{
					CopyMissions.Add(mis);
				}
			}

            foreach (Mission mis in CopyMissions)
			{
				// Completed missions are skipped, so their counters stay where they were at
				// completion. Purchased but uncompleted missions still count.
				if (!mis.IsCompleted)
				{
					// The increment is passed on as given; this method does not check for zero or
					// negative values.
					mis.IncreaseAmount(missionAction, increment);
				}
			}

			CopyMissions.Clear();
		}

        /// <summary>
        /// Called when an action is done
        /// </summary>
        /// <param name="missionAction">Mission's target action</param>
		public void ActionDone(Mission.Action missionAction)
		{
			// For example, ActionDone(Mission.Action.Crashed) adds 1 to the Crashed progress of
			// each affected, uncompleted active mission.
			ActionDone(missionAction, 1);
		}
		#region Activating / deactivating
        /// <summary>
        /// Activates one Mission with at least the required levels. If more Missions could be found, the first one is activated.
        /// </summary>
        /// <param name="difficultyLevels">required level for activating a Mission</param>
        /// <returns>Activated Mission or null if no suitable could be found</returns>
        public Mission ActivateMission(Mission.Difficulty difficultyLevels)
		{
			Mission NewMission = null;
			// At the cap, nothing is searched, null is returned and the available list is
			// unchanged.
			if (_activeMissions.Count < _maxActiveMissions)
			{
                foreach (Mission mis in _availableMissions)
                {
                    // The requested levels are passed first and the mission's own level second;
                    // the first mission in available-list order that passes wins.
                    if (EnumHelper.HasFlag(difficultyLevels, mis.DifficultyLevel))
                    {
						NewMission = mis;
						break;
                    }
                }

				if (NewMission != null)
				{
					// It leaves the available list before joining the active one, and Restart
					// clears any progress left from an earlier activation, since deactivation does
					// not reset it.
					_availableMissions.Remove(NewMission);
					NewMission.Restart();
					_activeMissions.Add(NewMission);
				}
			}
			return NewMission;
		}

        /// <summary>
        /// Activates the mission specified by the id
        /// </summary>
        /// <param name="id">mission id</param>
        /// <returns>Activated Mission or null if no suitable could be found</returns>
        public Mission ActivateMission(int id)
        {
            Mission NewMission = null;
            if (_activeMissions.Count < _maxActiveMissions)
            {
                foreach (Mission mis in _availableMissions)
                {
                    if (mis.Id == id)
                    {
                        NewMission = mis;
                        // Removing from the list being enumerated works here only because the
                        // break right after leaves the loop before the enumerator moves on.
                        _availableMissions.Remove(NewMission);
                        NewMission.Restart();
                        _activeMissions.Add(NewMission);
                        break;
                    }
                }
            }
            return NewMission;
        }

        /// <summary>
        /// Activates the _maxActiveMissions reward missions <br/>
        /// Deactivates the already active missions if neceassary 
        /// </summary>
		public void ActivateRewardMissions()
		{
            // The pool is collected before deactivation, so reward missions that were active when
            // this is called go back to the available list but are not in this pool and cannot be
            // drawn again this time.
            List<Mission> RewardMissions = new List<Mission>();
            foreach (Mission mis in _availableMissions)
            {
                if (EnumHelper.HasFlag(Renlevan.Mission.Difficulty.Reward, mis.DifficultyLevel))
                {
                    RewardMissions.Add(mis);
                }
            }

			if (_activeMissions.Count > 0)
			{
				// Every active mission is returned to the available list, so the loop below fills
				// the full cap with reward missions.
				DeactivateAllMissions();
			}

			Mission NewMission = null;
			// Each draw removes its mission from the pool, so no mission is drawn twice. The pool
			// therefore needs at least _maxActiveMissions missions.
			while (_activeMissions.Count < _maxActiveMissions)
			{
				// Next(Count) returns an index from 0 to Count - 1; with 19 missions in the pool,
				// any index from 0 to 18 is possible.
				NewMission = RewardMissions[_rand.Next(RewardMissions.Count)];
				RewardMissions.Remove(NewMission);
				_availableMissions.Remove(NewMission);
				_activeMissions.Add(NewMission);
				// Restart runs after the mission joins the list here, unlike in ActivateMission,
				// but still before the caller sees it.
				NewMission.Restart();
			}
		}

        /// <summary>
        /// Deactivates the mission specified by the id
        /// </summary>
        /// <param name="id">mission id</param>
		public void DeactivateMissionById(int id)
		{
			Mission mis = null;
            foreach (Mission missn in _activeMissions)
			{
                // The first active mission with the id is taken; with no match, the method does
                // nothing.
                if (missn.Id == id)
                {
					mis = missn;
					break;
                }
			}

			if (mis != null)
			{
                // Progress is not reset here; Restart clears it on the next activation. The
                // mission goes to the end of the available list.
                _activeMissions.Remove(mis);
                _availableMissions.Add(mis);
			}
		}

        /// <summary>
        /// Deactivates the mission at the index specified
        /// </summary>
        /// <param name="index">mission index</param>
        public void DeactivateMissionByIndex(int index)
		{
			Mission mis = null;
            // The index must be non-negative; an index at or past Count is ignored.
            if (index < _activeMissions.Count)
            {
                mis = _activeMissions[index];
            }

			if (mis != null)
			{
				_activeMissions.Remove(mis);
				_availableMissions.Add(mis);
			}
		}

        /// <summary>
        /// Deactivates all of the missions
        /// </summary>
		public void DeactivateAllMissions()
		{
			// Active missions are appended in their active order, after all missions already
			// available.
			_availableMissions.AddRange(_activeMissions);
			_activeMissions.Clear();
		}
		#endregion

        /// <summary>
        /// Event handling function that relays event to client
        /// </summary>
        /// <param name="sender">sender object (mission)</param>
        /// <param name="missionEvent">mission event data relayed to the client</param>
		private void MissionCompleted(object sender, MissionEvent missionEvent)
		{
			// With no client handler, completions are dropped. The sender passed on is this
			// manager rather than the mission, so the client reads mission details from
			// missionEvent.
			if (_missionCompletedEvent != null)
			{
				_missionCompletedEvent.Invoke(this, missionEvent);
			}
		}

		#region Fetching info about missions

        /// <summary>
        /// Fetches the mission reference by id
        /// </summary>
        /// <remarks>The client MUST not modify the content of the returned class</remarks>
        /// <param name="id">mission id</param>
        /// <returns>Mission if found, null otherwise</returns>
		public Mission GetMission(int id)
		{
			// Active missions are searched before available ones. A match in both is impossible
			// while each mission sits in only one list. The returned object is the live mission,
			// not a copy made here.
			Mission ret = null;

            foreach (Mission mis in _activeMissions)
            {
                if (mis.Id == id)
                {
					ret = mis;
					break;
                }
            }

			if (ret == null)
			{
                foreach (Mission mis in _availableMissions)
                {
                    if (mis.Id == id)
                    {
						ret = mis;
						break;
                    }
                }
			}
			return ret;
		}

        /// <summary>
        /// Fetches the mission reference by index
        /// </summary>
        /// <param name="index">mission index</param>
        /// <returns>Mission if found, null otherwise</returns>
        public Mission GetActiveMission(int index)
		{
			Mission ret = null;
            // The index must be non-negative; an index at or past Count returns null.
            if (_activeMissions.Count > index)
            {
                ret = _activeMissions[index];
            }

			return ret;
		}

        /// <summary>
        /// Fetches the mission index by id
        /// </summary>
        /// <param name="id">mission id</param>
        /// <returns>index if found, -1 otherwise</returns>
        public int GetActiveMissionIndex(int id)
		{
			int ret = -1;

			// Counts positions by hand because foreach gives no index; the result matches the list
			// index used by GetActiveMission.
			int i = 0;
            foreach (Mission mis in _activeMissions)
            {
                if (mis.Id == id)
                {
					ret = i;
					break;
                }
				i++;
            }
			return ret;
		}

        /// <summary>
        /// Fetches the maximum number of active missions
        /// </summary>
        /// <returns>maximum number of active missions</returns>
		public int GetMaxActiveMissions()
		{
			return _maxActiveMissions;
		}

        /// <summary>
        /// Fetches the number of active missions
        /// </summary>
        /// <returns>number of active missions</returns>
		public int GetCurrentActiveMissions()
		{
			return _activeMissions.Count;
		}

        /// <summary>
        /// Fetches the actual price for all active missions "purchase now"
        /// </summary>
        /// <returns>actual price for all active missions "purchase now"</returns>
		public int GetActiveMissionsPrice()
		{
			// Only missions that are neither completed nor purchased are priced. For example,
			// prices 100, 200 and 300 with the second completed give 400.
			int ret = 0;
            foreach (Mission mis in _activeMissions)
            {
                if (!mis.IsCompleted && !mis.IsPurchased)
                {
                    ret += mis.Price;
                }
            }
			return ret;
		}

        /// <summary>
        /// Fetches the actual reward for all active missions "if completed now"
        /// </summary>
        /// <returns>actual reward for all active missions "if completed now"</returns>
		public int GetActiveMissionsReward()
		{
			int ret = 0;
            foreach (Mission mis in _activeMissions)
            {
                // Every active mission is summed, whether completed, purchased or neither.
                ret += mis.Reward;
            }
			return ret;
		}

        /// <summary>
        /// Fetches the actual reward for completed active missions
        /// </summary>
        /// <returns>actual reward for completed active missions</returns>
		public int GetCompletedMissionsReward()
		{
			// Only completed missions count, not purchased ones. Rewards 40 and 10 from two
			// completed missions give 50, and none completed gives 1.
			int ret = 0;
            foreach (Mission mis in _activeMissions)
            {
                if (mis.IsCompleted)
                {
                    ret += mis.Reward;
                }
            }
			// minimum 1
			ret = ret < 1 ? 1 : ret;

            return ret;
		}

        /// <summary>
        /// Fetches the state of all active missions
        /// </summary>
        /// <returns>true if all active missions are completed or purchased, false otherwise</returns>
        public bool IsAllActiveMissionsCompleted()
		{
			// An empty active list returns true, since no mission fails the check.
			bool ret = true;

            foreach (Mission mis in _activeMissions)
            {
                if (!mis.IsCompleted && !mis.IsPurchased)
                {
                    ret = false;
                    break;
                }
            }

            return ret;
		}

        /// <summary>
        /// Fetches the state any active missions
        /// </summary>
        /// <returns>true if any of the active missions are completed or purchased, false otherwise</returns>
		public bool IsAnyActiveMissionCompleted()
		{
			// An empty active list returns false.
			bool ret = false;
            foreach (Mission mis in _activeMissions)
            {
                if (mis.IsCompleted || mis.IsPurchased)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
		}

        /// <summary>
        /// Fetches number of uncompleted active missions
        /// </summary>
        /// <returns>number of uncompleted active missions</returns>
        public int GetUncompletedMissionCount()
        {
            // Uses the same test as GetActiveMissionsPrice, so this returns 0 exactly when
            // IsAllActiveMissionsCompleted returns true.
            int count = 0;
            foreach (Mission mis in _activeMissions)
            {
                if (!mis.IsCompleted && !mis.IsPurchased)
                {
                    count++;
                }
            }

            return count;
        }
		#endregion
	}
}
