/*
 * Audio contract for one-shot sounds (pivot, wheel and rocket building, removal, star use, taps,
 * premium pass) and for starting and stopping game music.
 */
namespace RoverGo.Domain.Game.Audio
{
    public interface IGameAudioPlayer
    {
        void PlayPivotBuildingSound();
        void PlayWheelBuildingSound();
        void PlayRocketBuildingSound();
        void PlayComponentRemovedSound();
        void PlayConsumeStarSound();
        void PlayTapSound();
        void PlayPremiumPassPurchasedSound();
        void StartGameMusic();
        void StopGameMusic();
    }
}
