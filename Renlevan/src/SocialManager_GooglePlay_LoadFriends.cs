/*
 * Collects the Google Play friend ID list page by page and hands the result to SocialManager. The
 * object is the result callback for a people-load request. Each successful page appends its person
 * IDs to _googlePlayFriendIdList. While a next-page token is present, it requests the next page
 * with itself as the callback, so the list grows across calls. When the last page arrives the
 * whole list is reported with Success; any other status reports a null list with that status code.
 */
using System;
using System.Collections.Generic;
//
using Microsoft.Xna.Framework;
//
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Games;
using Android.Gms.Games.LeaderBoard;
using Android.Gms.Plus;
using Android.Gms.Plus.Model.People;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Gms.Common.Apis;
using Android.Gms.Games.Achievement;
using Java.Security;
using Java.Util;
//
using PlatformSupport;
using Android.Gms.Auth.Api.SignIn;

namespace Renlevan
{
    public class SocialManager_GooglePlay_LoadFriends : Java.Lang.Object, Android.Gms.Common.Apis.IResultCallback
    {
        private SocialManager                   _client = null;
        /// <summary>
        /// Created on the first successful page and kept between pages; nothing here clears it, so
        /// every page adds to the same list.
        /// </summary>
        List<string>                            _googlePlayFriendIdList = null;
        private Android.Gms.Common.Apis.IGoogleApiClient _googleApiClient = null;

        public SocialManager_GooglePlay_LoadFriends(SocialManager client, Android.Gms.Common.Apis.IGoogleApiClient googleApiClient)
        {
            _client = client;
            _googleApiClient = googleApiClient;
        }

        public void OnResult(Java.Lang.Object result)
        {
            IPeopleLoadPeopleResult peopleResult = Android.Runtime.Extensions.JavaCast<IPeopleLoadPeopleResult>(result);
            // A result that fails the cast or carries no status is dropped without telling the
            // client.
            if (peopleResult != null && peopleResult.Status != null)
            {
                int statusCode = peopleResult.Status.StatusCode;
                switch (statusCode)
                {
                    case CommonStatusCodes.Success:
                        {
                            if (_googlePlayFriendIdList == null)
                            {
                                _googlePlayFriendIdList = new List<string>();
                            }

                            Android.Gms.Plus.Model.People.PersonBuffer personBuffer = peopleResult.PersonBuffer;
                            // An exception while reading a person ends the page early but keeps
                            // the IDs already added; the finally block releases the buffer in
                            // every case.
                            try
                            {
                                Android.Gms.Plus.Model.People.IPerson currentPerson = null;

                                int buffer_size = personBuffer.Count;
                                for (int i = 0; i < buffer_size; i++)
                                {
                                    currentPerson = Android.Runtime.Extensions.JavaCast<Android.Gms.Plus.Model.People.IPerson>(personBuffer.Get(i));
                                    _googlePlayFriendIdList.Add(currentPerson.Id);
                                }
                            }
                            catch (Exception)
                            {
                                
                            }
                            finally
                            {
                                personBuffer.Release();
                            }

                            if (peopleResult.NextPageToken != null)
                            {
                                // Returns without reporting, so the client hears only once the
                                // final page has loaded.
                                Android.Gms.Plus.PlusClass.PeopleApi.LoadVisible(_googleApiClient, peopleResult.NextPageToken).SetResultCallback(this);
                                return;
                            }
                            else
                            {
                                // Process UI if we've successfully finished loading whole list.
                                _client.GooglePlay_RequestFriendIdListResult(_googlePlayFriendIdList, CommonStatusCodes.Success);
                            }
                        }
                        break;
                    default:
                        {
                            // On failure, IDs collected from earlier pages are not passed on; the
                            // client gets null and the status code.
                            _client.GooglePlay_RequestFriendIdListResult(null, peopleResult.Status.StatusCode);
                        }
                        break;
                }
            }
        }
    }
}
