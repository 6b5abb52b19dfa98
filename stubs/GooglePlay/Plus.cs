// Stands in for Google+ client library (Xamarin.GooglePlayServices.Plus: Android.Gms.Plus and
// Android.Gms.Plus.Model.People) and the Auth sign-in namespace: the signed-in person and the people
// visible to that account, one page at a time, from Play services on this device (Stubs.GooglePlayServices).
using System.Collections.Generic;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Plus.Model.People;
using Android.Runtime;
using Stubs;

namespace Android.Gms.Plus
{
    public static class PlusClass
    {
        public static readonly Api API = new Api ();
        public static readonly Scope ScopePlusLogin = new Scope ();
        public static readonly IPeople PeopleApi = new PeopleApi ();
    }

    public interface IPeople
    {
        IPerson GetCurrentPerson (IGoogleApiClient googleApiClient);
        IPendingResult LoadVisible (IGoogleApiClient googleApiClient, string pageToken);
    }

    public interface IPeopleLoadPeopleResult : IJavaObject
    {
        Statuses Status { get; }
        PersonBuffer PersonBuffer { get; }
        string NextPageToken { get; }
    }

    sealed class PeopleApi : IPeople
    {
        /// <summary>How many people one page holds.</summary>
        const int PageSize = 10;

        public IPerson GetCurrentPerson (IGoogleApiClient googleApiClient)
        {
            PlayServicesClient.CheckConnected (googleApiClient);
            return GooglePlayServices.Account;
        }

        /// <summary>A page of the visible people; the page token is where the page starts.</summary>
        public IPendingResult LoadVisible (IGoogleApiClient googleApiClient, string pageToken)
        {
            PlayServicesClient.CheckConnected (googleApiClient);
            IList<IPerson> people = GooglePlayServices.VisiblePeople;
            // Play services hands out page tokens as opaque text; here a token is the decimal
            // index of the page's first person, so int.Parse throws on any other text.
            int start = pageToken == null ? 0 : int.Parse (pageToken);
            List<IPerson> page = new List<IPerson> ();
            for (int i = start; i < people.Count && i < start + PageSize; i++)
                page.Add (people [i]);
            string next = start + PageSize < people.Count ? (start + PageSize).ToString () : null;
            return new PendingResult (new LoadPeopleResult (new Statuses (CommonStatusCodes.Success), new PersonBuffer (page), next));
        }
    }

    sealed class LoadPeopleResult : Java.Lang.Object, IPeopleLoadPeopleResult
    {
        public LoadPeopleResult (Statuses status, PersonBuffer personBuffer, string nextPageToken)
        {
            Status = status;
            PersonBuffer = personBuffer;
            NextPageToken = nextPageToken;
        }

        public Statuses Status { get; private set; }
        public PersonBuffer PersonBuffer { get; private set; }
        public string NextPageToken { get; private set; }
    }

    sealed class PendingResult : Java.Lang.Object, IPendingResult
    {
        readonly Java.Lang.Object result;

        public PendingResult (Java.Lang.Object result)
        {
            this.result = result;
        }

        public void SetResultCallback (IResultCallback callback)
        {
            GooglePlayServices.Post (() => callback.OnResult (result));
        }
    }
}

namespace Android.Gms.Plus.Model.People
{
    public interface IPerson : IJavaObject
    {
        string Id { get; }
        string DisplayName { get; }
        IPersonName Name { get; }
    }

    public interface IPersonName : IJavaObject
    {
        string GivenName { get; }
    }

    /// <summary>One page of people; released when read.</summary>
    public sealed class PersonBuffer : Java.Lang.Object
    {
        List<IPerson> people;

        internal PersonBuffer (List<IPerson> people)
        {
            this.people = people;
        }

        public int Count {
            get { return people.Count; }
        }

        public Java.Lang.Object Get (int position)
        {
            return (Java.Lang.Object) people [position];
        }

        public void Release ()
        {
            people = new List<IPerson> ();
        }
    }
}

namespace Android.Gms.Auth.Api.SignIn
{
    static class NamespaceAnchor { }
}
