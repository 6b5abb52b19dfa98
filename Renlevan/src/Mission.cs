/*
 * Tracks one mission's progress as per-action counters. Setup calls register main targets,
 * restrictions and reset conditions; each zeroes that action's counter and adds the action to a
 * bit mask. Game code feeds counts through IncreaseAmount, which checks the counted action's
 * target. When the last target is met and every restriction holds, it marks the mission completed
 * and raises the supplied handler. Reaching a reset threshold restarts progress instead. GetStatus
 * and Description turn the state into localized text via the shared resource manager.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Renlevan.Common.Localization;

namespace Renlevan
{
    /// <summary>
    /// Event payload with the mission id and the completion flag as it was when the event was
    /// raised.
    /// </summary>
    public class MissionEvent : EventArgs
    {
        public int Id;
        public bool Completed;

        public MissionEvent(int id, bool completed)
        {
            Id = id;
            Completed = completed;
        }
    }

    public class Mission
    {
        #region Internal Types

        /// <summary>
        /// Each value is a distinct bit so several can be OR-ed into AffectedActions; the target
        /// and restriction dictionaries key on single values.
        /// </summary>
        [Flags]
        public enum Action
        {
            None = 0,
            GamesFinished = 0x1,
            PointsCollected = 0x2,
            AnyObjectsCollected = 0x4,
            FruitCollected = 0x8,
            MultipliersCollected = 0x10,
            MultipointsCollected = 0x20,
            SquaresMoved = 0x40,
            SnakeRewound = 0x80,
            Crashed = 0x100,
            GamesStarted = 0x200,
            MysteryBoxesCollected = 0x400,
            FruitBombsCollected = 0x800,
            TrailBlazersCollected = 0x1000,
            TrailBlazersStarted = 0x2000,
            TrailBlazersCompleted = 0x4000,
            SnailsCollected = 0x8000,
            SuperSizersCollected = 0x10000,
            FruitMangetsCollected = 0x20000,
            ObjectsCollectedWithMagnet = 0x40000,
            ObjectsCollectedWithBomb = 0x80000,
            MagnetStopped = 0x100000,
            PollenatorCollected = 0x200000,
            PollenatorFruitPlanted = 0x400000
        }

        public enum ActionClass
        {
            MainTarget,
            Restriction,
            ResetCondition
        }

        /// <summary>
        /// Any is 0xFF, so it covers all five defined levels plus the unused bits above Reward.
        /// </summary>
        [Flags]
        public enum Difficulty
        {
            Beginner = 0x1,
            Intermediate = 0x2,
            Advanced = 0x4,
            Expert = 0x8,
            Reward = 0x10,
            Any = 0xFF
        }

        /// <summary>
        /// CheckMissionCompletion fails Less only when a counter exceeds the limit and More only
        /// when it falls below it, so both bounds are inclusive.
        /// </summary>
        public enum Relation
        {
            Equal,
            Less,
            More
        }

        #endregion

        #region Members

        // Targets
        private Dictionary<Action, int> _mainTarget;
        /// <summary>
        /// Restriction tables keyed by action; they are checked only at the moment the last main
        /// target is met, and their keys are the only counters Restart recreates.
        /// </summary>
        private Dictionary<Action, int> _restrictionEqual;
        private Dictionary<Action, int> _restrictionLess;
        private Dictionary<Action, int> _restrictionMore;
        private Dictionary<Action, int> _resetCondition;

        // Targets passed
        private List<Action> _mainTargetsMet;

        // Current mission progress
        private Dictionary<Action, int> _currentCounters;

        // conditions
        private bool _mainTargetsStrictOrder;

        // Mission state
        private bool _isCompleted;
        private bool _isPurchased;

        // Mission's description
        private Difficulty _difficultyLevel;
        private int _price;

        private int _reward;

        // Mission's unique id
        private int _id;

        /// <summary>
        /// Bit mask gathering every action passed to SetTarget, SetTargetRestriction or
        /// SetResetCondition; nothing here ever removes bits.
        /// </summary>
        private Action _affectedActions;

        /// <summary>
        /// May be null; SendMissionCompletedEvent checks before invoking it.
        /// </summary>
        private EventHandler<MissionEvent> _missionCompletedEvent;

        private string _resourceDescription;
        private string _resourceStatus;

        /// <summary>
        /// Passed as format arguments {0} and {1} into the localized description string.
        /// </summary>
        private int _param1;
        private int _param2;
        /// <summary>
        /// When set, a single-target status shows the SquaresMoved counter instead of the remaining
        /// amount.
        /// </summary>
        private bool _showDistanceStatus;

        #endregion

        #region Accessors

        public List<Action> MainTargetsMet
        {
            get { return _mainTargetsMet; }
            set { _mainTargetsMet = value; }
        }

        public Dictionary<Action, int> CurrentCounters
        {
            get { return _currentCounters; }
            set { _currentCounters = value; }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            set { _isCompleted = value; }
        }

        public bool IsPurchased
        {
            get { return _isPurchased; }
            set { _isPurchased = value; }
        }

        public Difficulty DifficultyLevel
        {
            get { return _difficultyLevel; }
        }

        public int Price
        {
            get { return _price; }
        }

        public int Reward
        {
            get { return _reward; }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public Action AffectedActions
        {
            get { return _affectedActions; }
        }

        public string Description
        {
            // Looks up the resource key set by SetDescription in the current localization culture,
            // then formats it with the two stored parameters.
            get { return String.Format(Common.Localization.Localization.ResourceManager.GetString(_resourceDescription, Common.Localization.Localization.Culture), _param1, _param2); }
        }

        public string Status
        {
            get { return Common.Localization.Localization.ResourceManager.GetString(_resourceStatus, Common.Localization.Localization.Culture); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Strict order starts false and the description keys stay unset until SetDescription is
        /// called; all tables start empty.
        /// </summary>
        public Mission(int id, Difficulty level, EventHandler<MissionEvent> missionEvent, int price, int reward)
        {
            // Description
            _difficultyLevel = level;
            _missionCompletedEvent = missionEvent;
            // Targets
            _mainTarget = new Dictionary<Action, int>();
            _mainTargetsMet = new List<Action>();
            _restrictionEqual = new Dictionary<Action, int>();
            _restrictionLess = new Dictionary<Action, int>();
            _restrictionMore = new Dictionary<Action, int>();
            _resetCondition = new Dictionary<Action, int>();
            // Progress
            _currentCounters = new Dictionary<Action, int>();
            // Initial state
            _affectedActions = Action.None;
            _id = id;
            _price = price;
            _reward = reward;
        }

        #endregion

        #region State

        /// <summary>
        /// Clears met targets and both the completed and purchased flags. Counters are rebuilt only
        /// for restriction keys; main-target and reset-condition counters are dropped and are
        /// recreated by IncreaseAmount's else branch.
        /// </summary>
        public void Restart()
        {
            _currentCounters.Clear();

            foreach (Action a in _restrictionEqual.Keys)
                _currentCounters.Add(a, 0);

            // Dictionary.Add throws on a duplicate key, so actions already added from an earlier
            // restriction table are skipped.
            foreach (Action a in _restrictionLess.Keys)
                if (!_currentCounters.ContainsKey(a))
                    _currentCounters.Add(a, 0);

            foreach (Action a in _restrictionMore.Keys)
                if (!_currentCounters.ContainsKey(a))
                    _currentCounters.Add(a, 0);

            _mainTargetsMet.Clear();

            _isCompleted = false;
            _isPurchased = false;
        }

        #endregion

        #region Setup

        /// <summary>
        /// Calling again for the same action overwrites its amount; the counter is reset to zero
        /// either way.
        /// </summary>
        public void SetTarget(Action action, int amount)
        {
            _mainTarget[action] = amount;
            // Mark this type of action as important
            _affectedActions |= action;
            _currentCounters[action] = 0;
        }

        /// <summary>
        /// With strict order, targets must be met in the position order CheckMissionCompletion sees
        /// when it enumerates _mainTarget.
        /// </summary>
        public void SetTargetStrictOrder(bool strictOrder)
        {
            _mainTargetsStrictOrder = strictOrder;
        }

        /// <summary>
        /// An action can appear in more than one relation table; each call only replaces the amount
        /// in the table chosen by relation.
        /// </summary>
        public void SetTargetRestriction(Action action, int amount, Relation relation)
        {
            switch (relation)
            {
                case Relation.Equal:
                    _restrictionEqual[action] = amount;
                    break;
                case Relation.Less:
                    _restrictionLess[action] = amount;
                    break;
                case Relation.More:
                    _restrictionMore[action] = amount;
                    break;
            }
            // Mark this type of action as important
            _affectedActions |= action;
            _currentCounters[action] = 0;
        }

        /// <summary>
        /// IncreaseAmount restarts the mission once this action's counter reaches amount without
        /// completing the mission.
        /// </summary>
        public void SetResetCondition(Action action, int amount)
        {
            _resetCondition[action] = amount;
            // Mark this type of action as important
            _affectedActions |= action;
            _currentCounters[action] = 0;
        }

        public void SetDescription(string resourceDescription, string resourceStatus, int param1, int param2, bool showDistanceStatus)
        {
            _resourceDescription = resourceDescription;
            _resourceStatus = resourceStatus;
            _param1 = param1;
            _param2 = param2;
            _showDistanceStatus = showDistanceStatus;
        }

        #endregion

        #region Methods

        public string GetDescription()
        {
            return Description;
        }

        /// <summary>
        /// Completed and purchased take priority over progress. With no main targets, the undefined
        /// string is returned.
        /// </summary>
        public string GetStatus()
        {
            string status = Common.Localization.Localization.String_Undefined;
            List<Action> targetNames = _mainTarget.Keys.ToList();
            int targetAmount;
            int currentAmount = 0;

            if (_isCompleted)
            {
                status = Common.Localization.Localization.String_Completed;
            }
            else if (_isPurchased)
            {
                status = Common.Localization.Localization.String_PurchasedMissionStatus;
            }
            else if (targetNames.Count == 1) // Special case if mission was only about 1 thing to collect
            {
                // Example: a target of 10 with a counter of 7 formats 3 into String_ToGo.
                targetAmount = _mainTarget[targetNames[0]];
                
                if (_currentCounters.ContainsKey(targetNames[0]))
                    currentAmount = _currentCounters[targetNames[0]];

                if (_showDistanceStatus)
                {
                    int distance = 0;
                    // TryGetValue leaves distance at 0 when SquaresMoved has no counter.
                    _currentCounters.TryGetValue(Action.SquaresMoved, out distance);
                    status = String.Format(Common.Localization.Localization.String_NTravelled, distance);
                }
                else
                {
                    status = String.Format(Common.Localization.Localization.String_ToGo, targetAmount - currentAmount);
                }
            }
            else
            {
                // With several targets the status counts targets not yet met, e.g. 3 targets with
                // 1 met gives 2.
                status = String.Format(Common.Localization.Localization.String_ToGo, targetNames.Count - MainTargetsMet.Count);
            }

            return status;
        }
        
        /// <summary>
        /// Ignored once the mission is completed or purchased. Otherwise it adds to the counter,
        /// checks the action's target, and fires the event on completion, else it tests the reset
        /// threshold.
        /// </summary>
        public void IncreaseAmount(Action action, int increment)
        {
            int currentCounter = 0;

            if (!_isCompleted && !_isPurchased)
            {
                // An action with no counter, including one dropped by Restart, starts at the
                // increment itself.
                if (_currentCounters.TryGetValue(action, out currentCounter))
                    _currentCounters[action] = currentCounter + increment;
                else
                    _currentCounters[action] = increment;

                if (CheckMissionCompletion(action))
                {
                    _isCompleted = true;
                    SendMissionCompletedEvent();
                }

                // currentCounter is reused here to hold the reset threshold.
                if (!_isCompleted && !_isPurchased && _resetCondition.TryGetValue(action, out currentCounter))
                {
                    if (_currentCounters[action] >= currentCounter)
                    {
                        Restart();
                    }
                }
            }
        }

        /// <summary>
        /// Public, but not read-only: it records met targets and in strict order can call Restart.
        /// It returns true only when action is a main target just met, all targets are met, and
        /// every restriction holds.
        /// </summary>
        public bool CheckMissionCompletion(Action action)
        {
            bool result = false;
            bool taskFound = false;

            if (!_isCompleted && !_isPurchased)
            {
                // see if main targets are met
                for (int i = 0; i < _mainTarget.Count; i++)
                {
                    // The index i is the target's position in enumeration, which strict order
                    // compares against how many targets are already met.
                    KeyValuePair<Action, int> task = _mainTarget.ElementAt(i);

                    if (task.Key == action && _currentCounters[action] >= task.Value)
                    {
                        if (_mainTargetsStrictOrder)
                        {
                            // Example: with targets A then B, B reaching its amount first gives i
                            // = 1 while the met count is 0, so progress restarts. A further
                            // qualifying count of an already met A restarts too.
                            if (_mainTargetsMet.Contains(action) || i != _mainTargetsMet.Count)
                            {
                                Restart();
                                continue; // We can not move on to next task 
                            }
                            else
                            {
                                taskFound = true;
                                _mainTargetsMet.Add(action);
                                break;
                            }
                        }
                        else
                        {
                            // Just remember that this target was met
                            if (!_mainTargetsMet.Contains(action))
                                _mainTargetsMet.Add(action);

                            taskFound = true;
                            break;
                        }
                    }
                }

                // Restrictions are only evaluated on the call that meets the final target; an
                // earlier violation is not remembered.
                if (taskFound && _mainTarget.Count == _mainTargetsMet.Count)
                {
                    result = true;

                    // Check restrictions
                    int counter = 0;
                    foreach (var restriction in _restrictionEqual)
                    {
                        counter = 0;

                        // A restriction action without a counter is treated as 0.
                        _currentCounters.TryGetValue(restriction.Key, out counter);

                        if (counter != restriction.Value)
                        {
                            result = false;
                            break;
                        }
                    }

                    if (result)
                    {
                        foreach (var restriction in _restrictionLess)
                        {
                            counter = 0;

                            _currentCounters.TryGetValue(restriction.Key, out counter);

                            if (counter > restriction.Value)
                            {
                                result = false;
                                break;
                            }
                        }
                    }

                    if (result)
                    {
                        foreach (var restriction in _restrictionMore)
                        {
                            counter = 0;
                            _currentCounters.TryGetValue(restriction.Key, out counter);

                            if (counter < restriction.Value)
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false when there are no counters. Counter keys that are not main targets make
        /// the action-specific check return false.
        /// </summary>
        public bool CheckMissionCompletion()
        {
            bool result = true;

            // First check if there is any matching counter
            if (_currentCounters.Count > 0)
            {
                // Each counter key is passed through the action-specific check, which can add met
                // targets or, in strict order, restart the mission; a copy of the keys is
                // enumerated, and keys removed by a restart count as not completed.
                foreach (Action actionKey in _currentCounters.Keys.ToList())
                {
                    if (!_currentCounters.ContainsKey(actionKey) || !CheckMissionCompletion(actionKey))
                        result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called by IncreaseAmount right after _isCompleted is set, so the event reports true.
        /// </summary>
        void SendMissionCompletedEvent()
        {
            if (_missionCompletedEvent != null)
                _missionCompletedEvent(this, new MissionEvent(_id, _isCompleted));
        }

        #endregion
    }
}
