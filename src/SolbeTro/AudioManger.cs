using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// The game's music, on one audio source kept across scene loads.
    /// </summary>
    public class AudioManger : MonoSingletonBase<AudioManger>
    {
        public enum MusicName { BG_UI, BG_Game }

        private AudioSource music;

        /// <summary>
        /// Plays that track, looped.
        /// </summary>
        public void PlayMusic(MusicName name)
        {
            if (music == null)
            {
                music = this.gameObject.AddComponent<AudioSource>();
            }
            music.clip = Resources.Load<AudioClip>(name.ToString());
            music.loop = true;
            music.Play();
        }

        public void StopAll()
        {
            if (music != null)
            {
                music.Stop();
            }
        }
    }
}
