// Stands in for Google Play services on the device (the Play services app behind the Android.Gms.*
// client libraries): the Google account signed in to it, the people visible to that account and the
// achievements it has unlocked. No account is signed in here unless a test signs one in. Answers reach
// the app later on the thread that asked (the UI thread), as Play services answers through its looper.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Gms.Plus.Model.People;

namespace Stubs
{
    public static class GooglePlayServices
    {
        static readonly List<IPerson> visiblePeople = new List<IPerson> ();
        static readonly List<string> unlockedAchievements = new List<string> ();

        /// <summary>The signed-in account; null when none is.</summary>
        public static IPerson Account { get; private set; }

        /// <summary>The achievement ids unlocked by the signed-in account, in the order they were first unlocked.</summary>
        public static IList<string> UnlockedAchievements {
            get { lock (unlockedAchievements) return unlockedAchievements.ToArray (); }
        }

        internal static IList<IPerson> VisiblePeople {
            get { lock (visiblePeople) return visiblePeople.ToArray (); }
        }

        /// <summary>Signs an account in to Play services on this device, with the people in its circles.</summary>
        public static void SignIn (string id, string givenName, string displayName, params string[] visiblePersonIds)
        {
            SignOut ();
            Account = new Person (id, givenName, displayName);
            lock (visiblePeople)
                foreach (string personId in visiblePersonIds)
                    visiblePeople.Add (new Person (personId, null, null));
        }

        /// <summary>No account is signed in any more; what the last one had is forgotten.</summary>
        public static void SignOut ()
        {
            Account = null;
            lock (visiblePeople)
                visiblePeople.Clear ();
            lock (unlockedAchievements)
                unlockedAchievements.Clear ();
        }

        internal static void Unlock (string achievementId)
        {
            lock (unlockedAchievements)
                if (!unlockedAchievements.Contains (achievementId))
                    unlockedAchievements.Add (achievementId);
        }

        /// <summary>Runs an answer later on the calling thread's context (the UI thread), else on a pool thread.</summary>
        internal static void Post (Action answer)
        {
            (SynchronizationContext.Current ?? new SynchronizationContext ()).Post (_ => answer (), null);
        }

        sealed class Person : Java.Lang.Object, IPerson, IPersonName
        {
            public Person (string id, string givenName, string displayName)
            {
                Id = id;
                GivenName = givenName;
                DisplayName = displayName;
            }

            public string Id { get; private set; }
            public string DisplayName { get; private set; }
            public string GivenName { get; private set; }

            public IPersonName Name {
                get { return this; }
            }
        }
    }
}
