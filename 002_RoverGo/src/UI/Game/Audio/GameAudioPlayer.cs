/*
 * Serves as the IGameAudioPlayer that the building classes call for feedback sounds and that the
 * scene root uses to start the music. PlayOneShot does not stop what the source is already
 * playing, so effects can overlap. Stopping the music leaves the effects running.
 */
using RoverGo.Domain.Game.Audio;
using UnityEngine;

namespace RoverGo.UI.Game.Audio
{
    /// <summary>
    /// Plays each game sound as a one-shot of its clip on the sound source; the music has a source
    /// of its own.
    /// </summary>
    public class GameAudioPlayer : MonoBehaviour, IGameAudioPlayer
    {
        /// <summary>
        /// Every effect goes through this one source, so effects mix on it.
        /// </summary>
        public AudioSource SoundSource;
        public AudioSource MusicSource;

        public AudioClip PivotBuildingSound;
        public AudioClip WheelBuildingSound;
        public AudioClip RocketBuildingSound;
        public AudioClip ComponentRemovedSound;
        public AudioClip ConsumeStarSound;
        public AudioClip TapSound;
        public AudioClip PremiumPassPurchasedSound;

        public void PlayPivotBuildingSound()
        {
            SoundSource.PlayOneShot(PivotBuildingSound);
        }

        public void PlayWheelBuildingSound()
        {
            SoundSource.PlayOneShot(WheelBuildingSound);
        }

        public void PlayRocketBuildingSound()
        {
            SoundSource.PlayOneShot(RocketBuildingSound);
        }

        public void PlayComponentRemovedSound()
        {
            SoundSource.PlayOneShot(ComponentRemovedSound);
        }

        public void PlayConsumeStarSound()
        {
            SoundSource.PlayOneShot(ConsumeStarSound);
        }

        public void PlayTapSound()
        {
            SoundSource.PlayOneShot(TapSound);
        }

        public void PlayPremiumPassPurchasedSound()
        {
            SoundSource.PlayOneShot(PremiumPassPurchasedSound);
        }

        public void StartGameMusic()
        {
            // Play restarts the music source's own clip. Whether it repeats depends on that
            // source's loop setting.
            MusicSource.Play();
        }

        public void StopGameMusic()
        {
            // Affects only MusicSource, so one-shots already playing on SoundSource continue.
            MusicSource.Stop();
        }
    }
}
