// Stand-in for the Master Audio plug-in, which plays sound on an audio device (not its code): one
// MasterAudio in the scene holds the sound groups that the scene defines, each with a bus and a
// clip length. Nothing is heard: each play, stop, mute and fade is logged instead.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaySoundResult
    {
        public bool SoundPlayed;
    }

    public class GroupInfo
    {
        public List<SourceInfo> Sources = new List<SourceInfo>();
    }

    public class SourceInfo
    {
        public AudioSource Source;
    }

    public class MasterAudio : MonoBehaviour
    {
        private static MasterAudio _instance;

        private readonly Dictionary<string, SoundGroup> _groups = new Dictionary<string, SoundGroup>();
        private readonly HashSet<string> _mutedBuses = new HashSet<string>();

        public static MasterAudio SafeInstance
        {
            get
            {
                return _instance;
            }
        }

        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Scene setup: a sound group with its bus and its clip's length in seconds.
        /// </summary>
        public void CreateGroup(string groupName, string bus, float clipLength)
        {
            _groups[groupName] = new SoundGroup { bus = bus, clipLength = clipLength };
        }

        /// <summary>
        /// Null, with a warning, for an unknown group.
        /// </summary>
        public static PlaySoundResult PlaySound(string groupName)
        {
            if (!_instance._groups.TryGetValue(groupName, out var group))
            {
                Debug.LogWarning("MasterAudio: no sound group named '" + groupName + "'");
                return null;
            }
            group.source._endTime = Time.time + group.clipLength;
            Debug.Log("MasterAudio: play " + groupName + " on bus " + group.bus + (_instance._mutedBuses.Contains(group.bus) ? " (muted)" : ""));
            return new PlaySoundResult { SoundPlayed = true };
        }

        /// <summary>
        /// Plays, then waits until the clip has ended or was stopped.
        /// </summary>
        public static IEnumerator PlaySoundAndWaitUntilFinished(string groupName)
        {
            if (PlaySound(groupName) == null)
            {
                yield break;
            }
            var source = _instance._groups[groupName].source;
            while (source.isPlaying)
            {
                yield return null;
            }
        }

        public static GroupInfo GetGroupInfo(string groupName)
        {
            var info = new GroupInfo();
            info.Sources.Add(new SourceInfo { Source = _instance._groups[groupName].source });
            return info;
        }

        public static void StopBus(string bus)
        {
            foreach (var group in _instance._groups)
            {
                if (group.Value.bus == bus)
                {
                    Stop(group.Key);
                }
            }
        }

        public static void StopAllOfSound(string groupName)
        {
            Stop(groupName);
        }

        public static void MuteBus(string bus)
        {
            _instance._mutedBuses.Add(bus);
            Debug.Log("MasterAudio: mute bus " + bus);
        }

        public static void UnmuteBus(string bus)
        {
            _instance._mutedBuses.Remove(bus);
            Debug.Log("MasterAudio: unmute bus " + bus);
        }

        public static void MuteAllPlaylists()
        {
            Debug.Log("MasterAudio: mute playlists");
        }

        public static void UnmuteAllPlaylists()
        {
            Debug.Log("MasterAudio: unmute playlists");
        }

        public static void FadeSoundGroupToVolume(string groupName, float volume, float fadeTime)
        {
            Debug.Log("MasterAudio: fade " + groupName + " to volume " + volume + " over " + fadeTime + " s");
        }

        private static void Stop(string groupName)
        {
            var source = _instance._groups[groupName].source;
            if (source.isPlaying)
            {
                source._endTime = -1;
                Debug.Log("MasterAudio: stop " + groupName);
            }
        }

        private class SoundGroup
        {
            public string bus;
            public float clipLength;
            public readonly AudioSource source = new AudioSource();
        }
    }
}
