/*
 * Loads sound effects and songs through a content manager and gives each an integer ID. For every
 * requested sound it decides whether the sound plays now, waits in a queue, or is dropped. Playing
 * sounds are tracked in activeSoundList with start and end times on a millisecond clock that
 * Update advances. Every third Update prunes finished entries, retries the head of the queue, and
 * writes the product of the master and fade volume phasers to MediaPlayer. Switching songs fades
 * the current one to near silence, and the pending song then starts from Update or SetSongVolume.
 * Initialize must run before any other call, because it creates the lists and phasers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;


namespace Renlevan
{
    public class AudioPolicy : GameComponent, IAudioPolicy
    {
        // Private Members
        ContentManager contentManager;
        Game _game = null;

        /// <summary>
        /// Counts Update calls; the bookkeeping block runs only when this reaches a multiple of 3.
        /// </summary>
        int updateFilter;

        /// <summary>
        /// A loaded sound effect together with its content name and voice flag; the cached duration
        /// sets the end time of fire-and-forget plays.
        /// </summary>
        class SoundItem
        {
            public int ID;
            public string content;
            public bool isVoice;
            public SoundEffect sound;
            public int duration;

            public SoundItem(int ID, string content, bool isVoice, SoundEffect sound)
            {
                this.ID = ID;
                this.content = content;
                this.isVoice = isVoice;
                this.sound = sound;
                
                // The cast drops the fractional part, so a 1.2507 s sound is stored as 1250.
                duration = (int)sound.Duration.TotalMilliseconds;
            }
        }

        /// <summary>
        /// A loaded song, kept with the content name that LoadSong uses to spot repeat requests.
        /// </summary>
        class SongItem
        {
            public int ID;
            public string content;
            public Song song;

            public SongItem(int ID, string content, Song song)
            {
                this.ID = ID;
                this.content = content;
                this.song = song;
            }
        }

        /// <summary>
        /// One counter serves both sounds and songs, so a sound and a song never share an ID; 0 is
        /// reserved for "not loaded" or "no song".
        /// </summary>
        int nextID = 1;

        int currentSongID = 0;
        /// <summary>
        /// newSongID holds a song waiting for the current one to fade out, and newSongRepeat and
        /// newSongRestart are the arguments it will be started with; 0 means nothing is pending.
        /// </summary>
        int newSongID = -1;
        bool newSongRepeat = false;
        bool newSongRestart = false;

        /// <summary>
        /// Game clock in milliseconds, summed from every frame's elapsed time; each start time, end
        /// time and queue deadline is measured on it.
        /// </summary>
        int currentMilliseconds = 0;

        /// <summary>
        /// Limits the number of entries in activeSoundList, including instances from
        /// CreateSoundInstance.
        /// </summary>
        int maxNumberOfSimultanousSounds = 14;
        /// <summary>
        /// Used by _AudioPolicy_SoundAllowed: at most this many entries of one sound pass the
        /// time-slot test.
        /// </summary>
        int maxNumberOfSoundsPerTimeSlot = 4;
        int millisecondsInTimeSlot = 500;
        /// <summary>
        /// Minimum gap before the same sound may start again; it also sets the queue retry deadline
        /// in PlaySound.
        /// </summary>
        int minMillisecondsBetweenSounds = 50;

        /// <summary>
        /// An entry for a playing sound. Fire-and-forget plays have a null instance and an endTime
        /// taken from the sound's duration. Entries from CreateSoundInstance carry their instance
        /// and times of 0, and Update drops them once the instance is disposed.
        /// </summary>
        public class ActiveSound
        {
            public int startTime;
            public int endTime;
            public int soundID;
            public bool isVoice;
            public SoundEffectInstance instance;

            public ActiveSound(int startTime, int endTime, int soundID, bool isVoice, SoundEffectInstance instance)
            {
                this.startTime = startTime;
                this.endTime = endTime;
                this.soundID = soundID;
                this.isVoice = isVoice;
                this.instance = instance;

            }
        }

        /// <summary>
        /// The enabled audio types as a flag set; UpdateAudioTypeEnableFlags derives the four
        /// booleans below from it.
        /// </summary>
        AudioType _enabledAudio;
        bool _songAudible;
        bool _soundAudible;
        bool _voiceAudible;
        bool _vibraAudible;

        /// <summary>
        /// volume is the master song level set by SetSongVolume, and _fadeSongVolume is the fade
        /// used when songs change. latestSetVolume is the last value actually written to
        /// MediaPlayer.
        /// </summary>
        Phaser volume;
        float latestSetVolume;
        Phaser _fadeSongVolume;

        List<SongItem> loadedSongList;
        List<SoundItem> loadedSoundList;

        /// <summary>
        /// First-in, first-out list of sounds that were refused but allowed to queue; Update
        /// retries at most the head on each pass.
        /// </summary>
        List<SoundItem> queuedSoundList;
        List<ActiveSound> activeSoundList;

        /// <summary>
        /// Set when a voice sound starts and cleared when its entry is removed, so only one voice
        /// plays at a time.
        /// </summary>
        bool isVoicePlaying;
        /// <summary>
        /// Clock time after which Update retries the queue even if no sound has ended; 0 means no
        /// deadline.
        /// </summary>
        int checkQueueIfTimeExceeded;

        /// <summary>
        /// Snapshot of MediaPlayer settings taken in Initialize and restored by
        /// ResumeMediaPlayerSettings.
        /// </summary>
        float mpVolume;
        bool mpIsMuted;
        bool mpIsRepeating;
        /// <summary>
        /// True when the game lacks MediaPlayer control; PlaySong and ResumeMediaPlayerSettings
        /// then do nothing.
        /// </summary>
        bool mpInUseOutsideGame;

        Vibrator _androidVibrator;

        public AudioPolicy(Game game)
            : base (game)
        {
            this._game = game;

            // PlatformSupport.GlobalData.Context must already be set when this component is
            // constructed.
            _androidVibrator = (Vibrator)((Context)PlatformSupport.GlobalData.Context).GetSystemService(Context.VibratorService);
        }


        public override void Initialize()
        {
            // Enabled makes the game call Update on this component.
            base.Enabled = true;


            contentManager = _game.Content;

            // Create our lists for songs/sounds
            loadedSoundList = new List<SoundItem>();
            loadedSongList = new List<SongItem>();
            activeSoundList = new List<ActiveSound>();
            queuedSoundList = new List<SoundItem>();

            nextID = 1;                 // 0 = nil for sounds and songs.

            currentSongID = 0;          // Song currently playing
            newSongID = 0;              // Song to start after fading another ends
            currentMilliseconds = 0;

            // Create our volume controller
            volume = new Phaser();
            // Both phasers start and end at 0 with no duration, so songs stay silent until
            // SetSongVolume raises the master level and PlaySong raises the fade.
            volume.StartFloatPhaser(0, 0.0f, 0.00f, Phaser.PhaseFunction.Linear);

            _fadeSongVolume = new Phaser();
            _fadeSongVolume.StartFloatPhaser(0, 0.0f, 0.00f, Phaser.PhaseFunction.Linear);

            isVoicePlaying = false;

            mpVolume = MediaPlayer.Volume;
            mpIsMuted = MediaPlayer.IsMuted;
            mpIsRepeating = MediaPlayer.IsRepeating;
            // Songs only play when the game holds MediaPlayer control at this point or after
            // SetMediaPlayerMode.
            mpInUseOutsideGame = !MediaPlayer.GameHasControl;

            _enabledAudio = (AudioType)(AudioType.Master | AudioType.Sound | AudioType.Song | AudioType.Voice | AudioType.Vibra);
            // A stored setting overrides the all-enabled default just built; the default applies
            // only when no setting exists.
            _enabledAudio = (AudioType)PlatformSupport.Settings.ReadSetting("audio_enabled", (int)_enabledAudio);

            // figure out which type of audio is enabled for each type for faster checking elsewhere
            UpdateAudioTypeEnableFlags();


            // Mute current MediaPlayer sound without changing option if we cared in the future
            MediaPlayer.IsMuted = !_songAudible;

            // MediaPlayer volume is taken over only when the game has control of it.
            if (!mpInUseOutsideGame)
            {
                MediaPlayer.Volume = volume.EndFloat;
                latestSetVolume = volume.EndFloat;
            }

            updateFilter = 0;
        }


        public override void Update(GameTime gameTime)
        {
            // The audio bookkeeping runs only on every third update. currentMilliseconds adds
            // every frame's elapsed time, so it follows real time, and every time limit in this
            // class uses that clock.
            currentMilliseconds += gameTime.ElapsedGameTime.Milliseconds;

            if (((++updateFilter) % 3) == 0)
            {
                bool nowPlaying = false;

                // The list is only walked while it has entries; with an empty list nothing frees a
                // slot, so the queue is not retried.
                if (activeSoundList.Count > 0)
                {
                    // A passed queue deadline counts like a freed slot and triggers one retry.
                    if (checkQueueIfTimeExceeded > 0)
                    {
                        if (currentMilliseconds >= checkQueueIfTimeExceeded)
                        {
                            nowPlaying = true;
                            checkQueueIfTimeExceeded = 0;
                        }

                    }

                    // Walking backwards lets RemoveAt run without skipping the next entry.
                    for (int activeIndex = activeSoundList.Count - 1; activeIndex >= 0; activeIndex--)
                    {
                        ActiveSound activeItem = activeSoundList[activeIndex];

                        if (activeItem.instance != null)
                        {
                            // Instance entries leave the list only once disposed.
                            if (activeItem.instance.IsDisposed)
                            {
                                if (activeItem.isVoice)
                                {
                                    isVoicePlaying = false;
                                }
                                activeSoundList.RemoveAt(activeIndex);
                                activeItem.instance = null;
                                activeItem = null;
                                nowPlaying = true;
                            }
                            else
                            {
                                // A stopped but undisposed instance stays in the list and still
                                // counts toward the limit, but it does trigger a queue retry.
                                if (activeItem.instance.State == SoundState.Stopped)
                                {
                                    nowPlaying = true;
                                }
                            }
                        }
                        else
                        {
                            // Fire-and-forget entries expire on the clock; with a 1250 ms sound
                            // started at 4000, the entry goes on the first filtered Update at or
                            // after 5250.
                            if (currentMilliseconds >= activeItem.endTime)
                            {
                                activeSoundList.RemoveAt(activeIndex);
                                nowPlaying = true;

                                if (activeItem.isVoice)
                                {
                                    isVoicePlaying = false;
                                }
                            }
                        }
                    }
                }

                // At most one queued sound is retried per pass, oldest first; if its type is
                // switched off it is dropped, otherwise if it is still refused it stays at the
                // head and blocks the rest.
                if (nowPlaying)
                {
                    if (queuedSoundList.Count > 0)
                    {
                        SoundItem queuedItem = queuedSoundList[0];
                        if (!(queuedItem.isVoice ? _voiceAudible : _soundAudible))
                        {
                            queuedSoundList.RemoveAt(0);
                        }
                        else if (_AudioPolicy_SoundAllowed(queuedItem))
                        {
                            _AudioPolicy_PlaySound(queuedSoundList[0], 1.0f, 0.0f);
                            queuedSoundList.RemoveAt(0);
                        }
                    }
                }

                volume.Update(gameTime);
                _fadeSongVolume.Update(gameTime);
  
                

                // The song level is master times fade; for example, 0.8 × 0.5 = 0.4.
                float songVolume = volume.CurrentFloat * _fadeSongVolume.CurrentFloat;

                // MediaPlayer is written only when the level crosses into another twentieth step,
                // which also limits how often latestSetVolume changes.
                if (_songAudible && VolumeHasChanged(songVolume))
                {
                    MediaPlayer.Volume = songVolume;

                    latestSetVolume = songVolume;

                    // Below 0.05 the song counts as silent. It is muted, and any pending song is
                    // started, which finishes a fade-out begun in PlaySong.
                    if (songVolume < 0.05f)
                    {
                        MediaPlayer.IsMuted = true;

                        if (newSongID != 0)
                        {
                            PlaySong(newSongID, newSongRepeat, newSongRestart);
                        }
                    }
                    else
                    {
                        MediaPlayer.IsMuted = false;
                    }

                }
            }
        }

        /// <summary>
        /// Compares both levels in 20 steps by truncation: 0.42 and 0.44 both give 8, so no change;
        /// 0.46 gives 9, so it has changed.
        /// </summary>
        private Boolean VolumeHasChanged(float newVolume)
        {
            int newVolumeInt = (int)(newVolume * 20);
            int oldVolumeInt = (int)(latestSetVolume * 20);

            if (newVolumeInt != oldVolumeInt)
            {
                return true;
            }

            return false;
        }

        public void SetContenManager(ContentManager content)
        {
            this.contentManager = content;
        }

        /// <summary>
        /// Reads again whether MediaPlayer is controlled by the game, which decides whether later
        /// song calls do anything.
        /// </summary>
        public void SetMediaPlayerMode()
        {
            this.mpInUseOutsideGame = !MediaPlayer.GameHasControl;
        }

        /// <summary>
        /// Adds the given flags and saves them. If songs have just become audible, the volume drops
        /// to 0 at once, the pending or current song starts, and the master level fades back to 1
        /// over 500 ms.
        /// </summary>
        public void EnableAudioType(AudioType audioEnable)
        {
            bool songWasAudible = _songAudible;

            _enabledAudio |= audioEnable;
            PlatformSupport.Settings.WriteSetting<int>("audio_enabled", (int)(_enabledAudio));

            // figure out which type of audio is enabled for each type for faster checking elsewhere
            UpdateAudioTypeEnableFlags();


            if (_songAudible == true && songWasAudible == false)
            {
                // If a nonzero level was last written, this zero-duration call itself starts any
                // pending song, and the check below then finds newSongID reset to 0.
                SetSongVolume(0.0f, 0);

                if (newSongID != 0)
                {
                    PlaySong(newSongID, newSongRepeat, newSongRestart);
                }
                else if (MediaPlayer.State != MediaState.Playing)
                {
                    // If no song was ever started, currentSongID is 0, no loaded song matches, and
                    // nothing plays.
                    PlaySong(currentSongID, true, false);
                }
                SetSongVolume(1.0f, 500);
                MediaPlayer.IsMuted = false;
            }

        }

        /// <summary>
        /// Removes the given flags and saves them. A current song that is playing is muted rather
        /// than stopped, so EnableAudioType can unmute it.
        /// </summary>
        public void DisableAudioType(AudioType audioDisable)
        {
            _enabledAudio &= ~audioDisable;

            PlatformSupport.Settings.WriteSetting<int>("audio_enabled", (int)(_enabledAudio));
            // figure out which type of audio is enabled for each type for faster checking elsewhere
            UpdateAudioTypeEnableFlags();

            if (_songAudible == false)
            {
                if (currentSongID != 0 && MediaPlayer.State == MediaState.Playing)
                {
                    MediaPlayer.IsMuted = true;
                }
            }


        }

        public Boolean IsAudioTypeEnabled(AudioType audioType)
        {
            Boolean result = PlatformSupport.EnumHelper.HasFlag<AudioType>(_enabledAudio, audioType);

            return result;
        }




        /// <summary>
        /// Master gates every type: without it all four booleans are false, whatever the other
        /// flags say.
        /// </summary>
        private void UpdateAudioTypeEnableFlags()
        {
            if (PlatformSupport.EnumHelper.HasFlag<AudioType>(_enabledAudio, AudioType.Master))
            {
                _songAudible  = PlatformSupport.EnumHelper.HasFlag<AudioType>(_enabledAudio, AudioType.Song);
                _soundAudible = PlatformSupport.EnumHelper.HasFlag<AudioType>(_enabledAudio, AudioType.Sound);
                _voiceAudible = PlatformSupport.EnumHelper.HasFlag<AudioType>(_enabledAudio, AudioType.Voice);
                _vibraAudible = PlatformSupport.EnumHelper.HasFlag<AudioType>(_enabledAudio, AudioType.Vibra);
            }
            else
            {
                _songAudible = false;
                _soundAudible = false;
                _voiceAudible = false;
                _vibraAudible = false;
            }
        }
 


        /// <summary>
        /// Returns the existing ID when the same content name was loaded before, keeping the first
        /// load's voice flag. Otherwise it loads from the Sounds folder. A load failure or a
        /// missing content manager returns 0 and does not use up an ID.
        /// </summary>
        public int LoadSound(string soundContent, bool isVoice)
        {
            int sourceID = 0;

            foreach (SoundItem soundItem in loadedSoundList)
            {
                if (soundItem.content == soundContent)
                {
                    sourceID = soundItem.ID;
                }
            }

            if (sourceID == 0)
            {
                if (contentManager != null)
                {
                    SoundEffect sound = null;

                    try
                    {
                        sound = contentManager.Load<SoundEffect>("Sounds/" + soundContent);
                    }
                    catch (Exception)
                    {

                    }
                    

                    if (sound != null)
                    {
                        sourceID = nextID;
                        loadedSoundList.Add(new SoundItem(sourceID, soundContent, isVoice, sound));
                        nextID++;
                    }


                }
            }

            return sourceID;
        }

        /// <summary>
        /// Same ID reuse as LoadSound, but an exception from Load passes to the caller; 0 is
        /// returned only when there is no content manager.
        /// </summary>
        public int LoadSong(string songContent)
        {
            int sourceID = 0;

            foreach (SongItem songItem in loadedSongList)
            {
                if (songItem.content == songContent)
                {
                    sourceID = songItem.ID;
                }
            }

            if (sourceID == 0)
            {
                if (contentManager != null)
                {
                    Song song = null;

                    song = contentManager.Load<Song>("Sounds/" + songContent);

                    sourceID = nextID;
                    loadedSongList.Add(new SongItem(sourceID, songContent, song));
                    nextID++;
                }
            }

            return sourceID;
        }



        public void PlayVibra(int duration)
        {
            if (_vibraAudible && _androidVibrator.HasVibrator)
            {
                // Android's Vibrate takes a duration in milliseconds.
                _androidVibrator.Vibrate((long)duration);
            }
        }


        /// <summary>
        /// Does nothing unless sound or voice is enabled, or for an unknown ID. mustPlayNow skips
        /// the policy check, but _AudioPolicy_PlaySound still checks audibility and the
        /// simultaneous limit. A queued sound later plays at volume 1 and pan 0, so the volume and
        /// pan given here are not kept.
        /// </summary>
        public void PlaySound(int soundID, float volume, float pan,
                             Boolean allowQueue, Boolean mustPlayNow)
        {
            if (_soundAudible || _voiceAudible)
            {
                bool canPlaySound = true;

                SoundItem soundToPlay = _AudioPolicy_FindSoundInLoadedSounds(soundID);

                if (soundToPlay != null)
                {
                    if (!mustPlayNow)
                    {
                        canPlaySound = _AudioPolicy_SoundAllowed(soundToPlay);
                    }

                    if (canPlaySound || allowQueue)
                    {
                        if (canPlaySound)
                        {
                            _AudioPolicy_PlaySound(soundToPlay, volume, pan);
                        }
                        else if (allowQueue)
                        {
                            queuedSoundList.Add(soundToPlay);

                            if (activeSoundList.Count > 0)
                            {
                                // The deadline is the start time of the last-added entry plus 50
                                // ms, and it only moves later; a last start of 1200 gives a retry
                                // at 1250.
                                int checkQueueIfTimeExceededMax = activeSoundList[activeSoundList.Count - 1].startTime + minMillisecondsBetweenSounds;
                                if (checkQueueIfTimeExceededMax > checkQueueIfTimeExceeded)
                                {
                                    checkQueueIfTimeExceeded = checkQueueIfTimeExceededMax;
                                }
                            }
                        }

                    }


                }
            }

        }


        /// <summary>
        /// Nothing happens while MediaPlayer is used outside the game, or when the same song is
        /// already playing and restart is false. If another song is current and audible, or songs
        /// are muted, the new one is stored as pending and the current one fades to 0 over 1 s.
        /// Otherwise the song starts now with a 2 s fade-in. With songs muted the pending song
        /// waits for EnableAudioType, because Update only finishes fades while songs are audible.
        /// </summary>
        public void PlaySong(int songID, bool repeating, bool restart)
        {
            if (mpInUseOutsideGame == false)
            {
                if ((songID != currentSongID) || (restart == true) || (MediaPlayer.State != MediaState.Playing))
                {

                    if (currentSongID != 0 && currentSongID != songID)
                    {
                        // Only fade out if we are currently playing a song and it is different than the one we are requesting.
                        if ((latestSetVolume > 0.05f) || (_songAudible == false))
                        {
                            // Currently playing a song, so fade it out and have code play the next song when we are done

                            newSongID = songID;
                            newSongRepeat = repeating;
                            newSongRestart = restart;
                            _fadeSongVolume.StartFloatPhaser(1000, _fadeSongVolume.CurrentFloat, (float)0.00, Phaser.PhaseFunction.Linear);
                            return;
                        }
                    }

                    foreach (SongItem songItem in loadedSongList)
                    {
                        if (songItem.ID == songID)
                        {
                            Song songToPlay = songItem.song;

                            {
                                if (restart)
                                {
                                    MediaPlayer.Stop();
                                }

                                MediaPlayer.IsRepeating = repeating;

                                currentSongID = songID;
                                newSongID = 0;

                                // currentSongID is updated even when songs are muted, so a later
                                // EnableAudioType can start this song.
                                if (_songAudible)
                                {
                                    MediaPlayer.Play(songToPlay);
                                    _fadeSongVolume.StartFloatPhaser(2000, _fadeSongVolume.CurrentFloat, (float)1.00, Phaser.PhaseFunction.Linear);
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Keeps the current song and its repeat mode as pending so ResumeStoppedSong can start it
        /// again.
        /// </summary>
        public void StopSong()
        {
            newSongID = currentSongID;
            newSongRepeat = MediaPlayer.IsRepeating;

            MediaPlayer.Stop();
        }

        public void ResumeStoppedSong()
        {
            // Restarts with restart set to true, so the song plays from the start even when it is
            // still current.
            if (newSongID > 0)
            {
                PlaySong(newSongID, newSongRepeat, true);
            }
        }

        /// <summary>
        /// Stops playback and puts back the volume, repeat and mute settings captured in
        /// Initialize.
        /// </summary>
        public void ResumeMediaPlayerSettings()
        {
            if (mpInUseOutsideGame == false)
            {
                MediaPlayer.Stop();
                MediaPlayer.Volume = mpVolume;
                MediaPlayer.IsRepeating = mpIsRepeating;
                MediaPlayer.IsMuted = mpIsMuted;
                // Cannot set initial position with xna media player.
            }
        }

        /// <summary>
        /// Moves the master level from its current value along a power curve over duration
        /// milliseconds.
        /// </summary>
        public void SetSongVolume(float volumeLevel, int duration)
        {
            // Set the new desired volume level and the duration of a phased volume transition
            volume.StartFloatPhaser(duration, volume.CurrentFloat, volumeLevel, Phaser.PhaseFunction.Power);

            // With zero volume and zero duration, silence is written straight to MediaPlayer
            // instead of waiting for the filtered Update, and any pending song starts at once.
            if ((volumeLevel == 0.0f) && (duration==0) && (latestSetVolume != 0.0f))
            {
                // When volume levels are set to zero and then again back to zero, we lose track of the real volume 
                // of the xna media player.

                latestSetVolume = 0.0f;

                MediaPlayer.Volume = latestSetVolume;

                MediaPlayer.IsMuted = true;

            
                if (newSongID != 0)
                {
                    PlaySong(newSongID, newSongRepeat, newSongRestart);
                }
                

            }

        }

        /// <summary>
        /// Returns the last level written to MediaPlayer, not the phaser's current value.
        /// </summary>
        public float GetSongVolume()
        {
            return latestSetVolume;
        }


        /// <summary>
        /// Returns 0 for an unknown ID.
        /// </summary>
        public int GetSoundDuration(int soundID)
        {
            SoundItem soundToCheck = null;
            int duration = 0;

            soundToCheck = _AudioPolicy_FindSoundInLoadedSounds(soundID);

            if (soundToCheck != null)
            {
                duration = soundToCheck.duration;
            }

            return duration;
        }

        public TimeSpan GetPlayingSongPosition()
        {
            TimeSpan result = TimeSpan.Zero;

            if (MediaPlayer.State == MediaState.Playing || MediaPlayer.State == MediaState.Paused)
            {
                result = MediaPlayer.PlayPosition;
            }

            return result;
        }
        /// <summary>
        /// The caller owns the instance and plays it. Its entry counts toward the simultaneous
        /// limit until the instance is disposed, so it should be paired with DisposeSoundInstance.
        /// A voice instance does not set isVoicePlaying. Returns null for an unknown ID.
        /// </summary>
        public SoundEffectInstance CreateSoundInstance(int soundID)
        {
            SoundEffectInstance instance = null;

            SoundItem soundToInstance = null;

            soundToInstance = _AudioPolicy_FindSoundInLoadedSounds(soundID);

            if (soundToInstance != null)
            {
                instance = soundToInstance.sound.CreateInstance();

                activeSoundList.Add(new ActiveSound(0, 0, soundID, soundToInstance.isVoice, instance));
            }

            return instance;
        }

        /// <summary>
        /// Only an instance found in activeSoundList is stopped and disposed; any other instance is
        /// left untouched.
        /// </summary>
        public void DisposeSoundInstance(SoundEffectInstance soundInstance)
        {
            for (int activeIndex = activeSoundList.Count - 1; activeIndex >= 0; activeIndex--)
            {
                if (activeSoundList[activeIndex].instance == soundInstance)
                {
                    activeSoundList.RemoveAt(activeIndex);

                    if (soundInstance.State == SoundState.Playing)
                    {
                        soundInstance.Stop();
                    }

                    if (!soundInstance.IsDisposed)
                    {
                        soundInstance.Dispose();
                        soundInstance = null;
                    }

                    break;
                }
            }

        }

        /// <summary>
        /// Checks run in order: the type must be audible, and an empty list always allows the
        /// sound. A voice is refused while another voice plays, and the list must be under the
        /// simultaneous limit. More than 50 ms must have passed since the latest start of the same
        /// sound, treated as 0 if none; with the clock at 1000 and a last start at 960, 960 &lt;
        /// 950 fails and the sound is refused. Finally, fewer than maxNumberOfSoundsPerTimeSlot
        /// entries of the sound may pass the slot test.
        /// </summary>
        private Boolean _AudioPolicy_SoundAllowed(SoundItem soundItem)
        {
            Boolean allowed = false;

            int soundID = soundItem.ID;
            Boolean audible = (soundItem.isVoice == true) ? _voiceAudible : _soundAudible;

            if (!audible)
            {
                allowed = false;
            }
            else if (activeSoundList.Count == 0)
            {
                allowed = true;
            }
            else if (isVoicePlaying == true && soundItem.isVoice == true)
            {
                allowed = false;
            }
            else
            {
                if (activeSoundList.Count < maxNumberOfSimultanousSounds)
                {
                    int startTime = 0;

                    for (int soundIndex = activeSoundList.Count - 1; soundIndex >= 0; soundIndex--)
                    {
                        if (activeSoundList[soundIndex].soundID == soundID)
                        {
                            startTime = activeSoundList[soundIndex].startTime;
                            break;
                        }
                    }

                    if (startTime < currentMilliseconds - minMillisecondsBetweenSounds)
                    {
                        int timeSlotEnd = currentMilliseconds + millisecondsInTimeSlot;
                        int numThisSoundInTimeSlot = 0;

                        foreach (ActiveSound activeSound in activeSoundList)
                        {
                            if (activeSound.soundID == soundID)
                            {
                                if (activeSound.startTime + timeSlotEnd > currentMilliseconds)
                                {
                                    numThisSoundInTimeSlot++; ;
                                }
                            }
                        }

                        if (numThisSoundInTimeSlot < maxNumberOfSoundsPerTimeSlot)
                        {
                            allowed = true;
                        }
                    }
                }
            }
            return allowed;
        }

        /// <summary>
        /// Linear search by ID; returns null when no loaded sound matches.
        /// </summary>
        private SoundItem _AudioPolicy_FindSoundInLoadedSounds(int soundID)
        {
            SoundItem soundToFound = null;

            foreach (SoundItem soundItem in loadedSoundList)
            {
                if (soundItem.ID == soundID)
                {
                    soundToFound = soundItem;
                    break;
                }
            }

            return soundToFound;
        }

        /// <summary>
        /// Plays through SoundEffect.Play without keeping an instance, with pitch fixed at 0. Any
        /// exception, including the play-limit one, counts as not started and records nothing. A
        /// started sound gets an entry with a null instance that ends after its cached duration.
        /// </summary>
        private void _AudioPolicy_PlaySound( SoundItem soundItem,
                                             float volume, 
                                             float pan)
        {
            Boolean soundStarted = false;
            Boolean audible = (soundItem.isVoice == true) ? _voiceAudible : _soundAudible;
   
            try
            {
                if (audible && (activeSoundList.Count < maxNumberOfSimultanousSounds))
                {
                    soundItem.sound.Play(volume, 0.0f, pan);
                    soundStarted = true;
                }
            }
            catch (Microsoft.Xna.Framework.Audio.InstancePlayLimitException)
            {
                soundStarted = false;
            }
            catch (Exception)
            {
                soundStarted = false;
            }

            if (soundStarted)
            {
                activeSoundList.Add(new AudioPolicy.ActiveSound(currentMilliseconds,
                                                          currentMilliseconds + soundItem.duration,
                                                          soundItem.ID, 
                                                          soundItem.isVoice,
                                                          null));
  
                if (soundItem.isVoice)
                {
                    isVoicePlaying = true;
                }

            }

        }


		private void _AudioPolicy_MediaStateChanged (object sender, EventArgs e)
		{
			switch (MediaPlayer.State)
			{
				case MediaState.Playing:
					break;

				case MediaState.Stopped:
					break;
			}
		}

    }



}
