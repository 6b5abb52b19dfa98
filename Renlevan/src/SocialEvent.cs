using System;

namespace Renlevan
{
	#region CLASS SocialEvent
	
	/// <summary>
	/// What a social request ended in, with its data (user data, an id list, or an error).
	/// </summary>
	public class SocialEvent : EventArgs
	{
		public SocialEventType EventType;
		public object EventData;
		
		public SocialEvent()
		{
		}
	}
	
	#endregion CLASS SocialEvent
	
	#region CLASS FacebookUserData
	
	/// <summary>
	/// The Facebook user, from the Graph API fields id, first_name and name.
	/// </summary>
	public class FacebookUserData
	{
		public string Id;
		public string FirstName;
		public string FullName;
	}
	
	#endregion CLASS FacebookUserData
	
	#region CLASS GooglePlayUserData
	
	/// <summary>
	/// The signed-in Google person.
	/// </summary>
	public class GooglePlayUserData
	{
		public string Id;
		public string FirstName;
		public string DisplayName;
	}
	
	#endregion CLASS GooglePlayUserData
	
	#region CLASS GameCenterUserData
	
	/// <summary>
	/// The Game Center player (iOS only).
	/// </summary>
	public class GameCenterUserData
	{
		public string Id;
		public string FirstName;
	}
	
	#endregion CLASS GameCenterUserData
}
