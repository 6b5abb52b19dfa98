/*
 * Outcomes of social platform requests, grouped by platform, with Ok and Fail variants for
 * authentication, user data, photo and friend list requests.
 */
namespace Renlevan
{
	public enum SocialEventType
	{
		Facebook_RequestAuthenticationOk,
		Facebook_RequestAuthenticationFail,
		Facebook_RequestAuthenticationTokenFromBackend,
		Facebook_RequestUserDataOk,
		Facebook_RequestUserDataFail,
		Facebook_RequestPhotoOk,
		Facebook_RequestPhotoFail,
		Facebook_RequestFriendListOk,
		Facebook_RequestFriendListFail,
		/// <summary>
		/// Game Center and Google Play authentication also have an Ongoing state between Ok and
		/// Fail.
		/// </summary>
		GameCenter_RequestAuthenticationOk,
		GameCenter_RequestAuthenticationOngoing,
		GameCenter_RequestAuthenticationFail,
		GooglePlay_RequestAuthenticationOk,
		GooglePlay_RequestAuthenticationOngoing,
		GooglePlay_RequestAuthenticationFail,
		GooglePlay_RequestUserDataOk,
		GooglePlay_RequestUserDataFail,
		GooglePlay_RequestFriendListOk,
		GooglePlay_RequestFriendListFail
	}
}
