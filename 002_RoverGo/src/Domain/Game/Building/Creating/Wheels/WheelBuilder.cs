/*
 * Turns one press into at most one wheel. Starting a session releases the previous one first, and
 * a preview wheel is added to the repository only while wheels remain. Each move of the press
 * looks for the nearest free, visible pivot within the snapping distance and puts the preview
 * there, or under the press if none is near. On release the preview is always removed, and a real
 * wheel is added, counted and sounded only if a pivot was found.
 */
using System;
using System.Linq;
using RoverGo.Domain.Game.Audio;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Creating.Common;
using RoverGo.Domain.Game.Building.Input;
using RoverGo.Domain.Game.Building.Repositories;

namespace RoverGo.Domain.Game.Building.Creating.Wheels
{
    /// <summary>
    /// Creates one wheel per press: a preview follows the press and snaps onto the nearest pivot
    /// that may take a wheel; the wheel is made there on release.
    /// </summary>
    public class WheelBuilder
    {
        private readonly BuildComponentRepository _buildComponentRepository;
        private readonly BuildComponentFactory _factory;
        private readonly WheelCountHolder _wheelCountHolder;
        private readonly IGameAudioPlayer _audioPlayer;
        private readonly INewWheelPositionValidator _newWheelPositionValidator;
        /// <summary>
        /// The session, preview and chosen pivot belong to the current press and are replaced by
        /// the next one.
        /// </summary>
        private IPressingSession _pressingSession;
        private TemporaryWheel _temporaryWheel;
        private Pivot _pivotToAttach;

        public WheelBuilder(BuildComponentRepository buildComponentRepository,
                            BuildComponentFactory factory,
                            WheelCountHolder wheelCountHolder,
                            IGameAudioPlayer audioPlayer,
                            INewWheelPositionValidator newWheelPositionValidator)
        {
            _buildComponentRepository = buildComponentRepository;
            _factory = factory;
            _wheelCountHolder = wheelCountHolder;
            _audioPlayer = audioPlayer;
            _newWheelPositionValidator = newWheelPositionValidator;
            // In build units, the same units as the pivots' positions.
            PivotSnappingDistance = 0.05;
        }

        public double PivotSnappingDistance { get; set; }

        public void StartCreatingNewWheelToCurrentInputPosition(IPressingSession pressingSession)
        {
            // Releasing the old session runs its release handler while the old preview and pivot
            // are still set, so that press may still build its wheel.
            _pressingSession?.ReleaseManually();
            _pivotToAttach = null;
            _pressingSession = pressingSession;
            // With no wheels left nothing is added and the session is not listened to, so the
            // press does nothing.
            if (_wheelCountHolder.RemainingWheels > 0)
            {
                _temporaryWheel = _factory.CreateTemporaryWheel(_pressingSession.CurrentPosition);
                _buildComponentRepository.AddComponent(_temporaryWheel);
                _pressingSession.PositionChanged += OnPressingSessionPositionChanged;
                _pressingSession.Released += OnPressingSessionReleased;
            }
        }

        private void OnPressingSessionPositionChanged(object sender, PositionEventArgs args)
        {
            // Example: a press at (0.5, 0.5) with free pivots at (0.52, 0.5) and (0.5, 0.54) picks
            // the first, at 0.02; a pivot 0.06 away is out of reach.
            _pivotToAttach = _buildComponentRepository.GetAllComponents().OfType<Pivot>()
                .Where(p => p.IsVisible && (p.Position - args.Position).Length < PivotSnappingDistance)
                .Where(p => _newWheelPositionValidator.WheelCanBeAttachedToPivot(null, p))
                .OrderBy(p => (p.Position - args.Position).Length)
                .FirstOrDefault();
            // The preview snaps onto the pivot but follows the press freely otherwise.
            _temporaryWheel.Position = _pivotToAttach?.Position ?? args.Position;
        }

        private void OnPressingSessionReleased(object sender, EventArgs eventArgs)
        {
            _buildComponentRepository.RemoveComponent(_temporaryWheel);
            // The pivot comes from the last move, so a press that never moved builds nothing.
            if (_pivotToAttach != null)
            {
                _buildComponentRepository.AddComponent(_factory.CreateWheel(_pivotToAttach));
                _wheelCountHolder.WheelCreated();
                _audioPlayer.PlayWheelBuildingSound();
            }
        }
    }
}
