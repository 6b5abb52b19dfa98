/*
 * Defines the audio categories and the playback contract the game uses. Load methods return
 * integer ids, which the play, duration and instance methods take back as parameters, and
 * categories can be enabled, disabled and queried by AudioType.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

using Android.Locations;
using Android.Media;
using AndroidApp = Android.App.Application;

namespace Renlevan
{
	#region ENUM AudioType
	
	/// <summary>
	/// Every member except None is a distinct power of two, so values can be combined with bitwise
	/// OR and tested with AND; None has no bits set.
	/// </summary>
	public enum AudioType
	{
		None   = 0,
		Master = 1,
		Song   = 2,
		Sound  = 4,
		Voice  = 8,
		Vibra  = 16
	}
	
	#endregion ENUM AudioType
	
	#region INTERFACE AudioPolicy
	
	public interface IAudioPolicy
	{
		void EnableAudioType(AudioType audioEnable);
		void DisableAudioType(AudioType audioDisable);
		bool IsAudioTypeEnabled(AudioType audioType);
		
		int LoadSound(string soundContent, bool isVoice);
		int LoadSong(string songContent);
		
		void PlayVibra(int duration);
		void PlaySound(int soundID, float volume = 1f, float pan = 0f, bool allowQueue = false, bool mustPlayNow = true);
		void PlaySong(int songID, bool repeating, bool restart);
		void StopSong();
		void ResumeStoppedSong();
		void SetSongVolume(float volume, int duration);
		
		int GetSoundDuration(int soundID);
		TimeSpan GetPlayingSongPosition();
		float GetSongVolume();
		
		SoundEffectInstance CreateSoundInstance(int soundID);
		void DisposeSoundInstance(SoundEffectInstance soundInstance);
		
		void ResumeMediaPlayerSettings();
		void SetMediaPlayerMode();
	}
	
	#endregion INTERFACE AudioPolicy
}
