using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Plays named sounds. A clip is taken from ResHolder when it was preloaded there, else from
    /// Resources/Sounds/&lt;name&gt;, and kept by name.
    /// </summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private Dictionary<string, AudioClip> m_ClipMap = new Dictionary<string, AudioClip>();
        private AudioSource m_ShootSource;
        private int m_NextSoundID = 0;

        /// <summary>
        /// Plays the sound on a source of its own and returns its id. callBack gets that id when
        /// the clip ends (never for a looped sound); customEventID, when not -1, is the EventID sent
        /// through the EventSystem then as well.
        /// </summary>
        public int PlaySound(string name, bool loop = false, Action<int> callBack = null, int customEventID = -1)
        {
            AudioClip clip = FindClip(name);
            if (clip == null)
            {
                Log.w("AudioMgr: no sound " + name);
                return -1;
            }
            int soundID = ++m_NextSoundID;
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            source.Play();
            if (!loop)
            {
                TMonoSingleton<Timer>.S.Post2Really((tick) =>
                {
                    Destroy(source);
                    if (callBack != null)
                    {
                        callBack(soundID);
                    }
                    if (customEventID != -1)
                    {
                        TSingleton<EventSystem>.S.Send((EventID)customEventID, soundID);
                    }
                }, clip.length, 1);
            }
            return soundID;
        }

        /// <summary>
        /// Plays a short effect on one shared source, for sounds that repeat quickly.
        /// </summary>
        public void PlaySoundShoot(string name)
        {
            AudioClip clip = FindClip(name);
            if (clip == null)
            {
                return;
            }
            if (m_ShootSource == null)
            {
                m_ShootSource = gameObject.AddComponent<AudioSource>();
            }
            m_ShootSource.PlayOneShot(clip);
        }

        private AudioClip FindClip(string name)
        {
            AudioClip clip;
            if (m_ClipMap.TryGetValue(name, out clip))
            {
                return clip;
            }
            clip = TSingleton<ResHolder>.S.Get(name) as AudioClip;
            if (clip == null)
            {
                clip = Resources.Load<AudioClip>(ResHolder.SOUND_FOLDER + name);
            }
            if (clip != null)
            {
                m_ClipMap.Add(name, clip);
            }
            return clip;
        }
    }
}
