/*
 * Handles placing a rocket by dragging. A press creates a temporary rocket that follows the
 * pointer. When the pointer comes within BarSnappingDistance of the nearest steel bar, at a spot
 * the validator accepts, the preview is swapped for a real rocket attached at the computed phase
 * and the bar's outline is turned on. Moving away swaps back. On release the preview is removed,
 * and if a real rocket is still in the repository the rocket count goes up and a build sound
 * plays. Starting a new rocket first ends any unfinished session.
 */
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Creating.Common;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Input;
using RoverGo.Domain.Game.Building.Positioning;
using RoverGo.Domain.Game.Building.Repositories;
using RoverGo.Domain.Game.Maths;
using UnityEngine;
using System.Linq;
using RoverGo.App.Game.Building.UI;
using RoverGo.Domain.Game.Audio;
using RoverGo.App.Game.Building.Creating;
using UnityEngine.EventSystems;
using RoverGo.App.Game.UI;
namespace RoverGo.Domain.Game.Building.Creating.Rockets
{
    public class RocketBuilder
    {
        private readonly BuildComponentRepository _buildComponentRepository;
        private readonly BuildComponentFactory _factory;
        private readonly RocketCountHolder _rocketCountHolder;
        private readonly IGameAudioPlayer _audioPlayer;
        private readonly INewRocketPositionValidator _newRocketPositionValidator;
        private readonly GameObjectRegistery _gameObjectRegistery;
        private IPressingSession _pressingSession;
        private Rocket _actualRocket;
        private TemporaryRocket _temporaryRocket;
        public double BarSnappingDistance { get; set; }
        /// <summary>
        /// Shows which component is in the repository: true means _actualRocket, false means
        /// _temporaryRocket.
        /// </summary>
        private bool _previousPositionWasInSnappingArea;

        public RocketBuilder(BuildComponentRepository buildComponentRepository,
                             BuildComponentFactory factory,
                             RocketCountHolder rocketCountHolder,
                             IGameAudioPlayer audioPlayer,
                             INewRocketPositionValidator newRocketPositionValidator,
                             GameObjectRegistery gameObjectRegistery)
        {
            _buildComponentRepository = buildComponentRepository;
            _factory = factory;
            _rocketCountHolder = rocketCountHolder;
            _audioPlayer = audioPlayer;
            _newRocketPositionValidator = newRocketPositionValidator;
            _gameObjectRegistery = gameObjectRegistery;
            // Default snap radius, in the same units as component positions; it can be changed
            // afterwards through the property.
            BarSnappingDistance = 0.05;
        }

        public void StartCreatingNewRocketToCurrentInputPosition(IPressingSession pressingSession)
        {
            // Ends any unfinished session and resets state, so the new drag starts with the
            // preview shown and no rocket attached.
            FinishCurrentOrPreviousBuilding();
            _pressingSession = pressingSession;
            // With no rockets left, nothing is created or subscribed, so the press has no effect
            // beyond the reset.
            if (_rocketCountHolder.RemainingRockets > 0)
            {
                var startPosition = _pressingSession.CurrentPosition;
                _temporaryRocket = _factory.CreateTemporaryRocket(startPosition);
                _buildComponentRepository.AddComponent(_temporaryRocket);
                _pressingSession.PositionChanged += OnPressingSessionPositionChanged;
                _pressingSession.Released += OnPressingSessionReleased;
            }
        }
        
        private void FinishCurrentOrPreviousBuilding()
        {
            if (_pressingSession != null)
            {
                _pressingSession.ReleaseManually();
                _pressingSession = null;
            }
            _previousPositionWasInSnappingArea = false;
            _temporaryRocket = null;
            _actualRocket = null;
        }

        private void OnPressingSessionPositionChanged(object sender, PositionEventArgs args)
        {
            var newPosition = args.Position;
            var barToSnap = _buildComponentRepository.GetSteelBarNearestToPositionOrNull(newPosition);
            // When no bar is found the phase is 0.5, but DistanceToBarIsUnderSnappingLength
            // returns false for a null bar, so that phase is never used.
            var phase = barToSnap != null ? BuildComponentRepository.GetRocketPositionPhase(barToSnap, newPosition) : 0.5f; 
            // The validator receives the current real rocket, which is null before the first snap
            // of this drag.
            if (DistanceToBarIsUnderSnappingLength(barToSnap, newPosition, phase)
                && _newRocketPositionValidator.RocketCanBeAttachedToBar(_actualRocket, barToSnap, phase))
            {                
                HandlePositionChangedInSnappingAreaOfBar(barToSnap, phase);
            }else
            {
                HandlePositionChangedNotInSnappingArea(newPosition);
            }
        }

        /// <summary>
        /// Enables the outline on the first child of the given bar's game object, then disables it
        /// on every other build component; with no bar, all outlines are disabled.
        /// </summary>
        private void BarOutlineVisible(bool visible, SteelBar bar = null)
        {
            if (visible){
                 var barGameObject = _gameObjectRegistery.GetGameObject(bar);
                 // Outlines are looked up on the first child, and a component without an Outline
                 // there is skipped.
                 var barOutline = barGameObject.transform.GetChild(0).GetComponent<Outline>();
                 if (barOutline != null){
                     barOutline.enabled = true;
                 }
            }

            _gameObjectRegistery.GetAllBuildComponentGameObjects().ToList().ForEach(c => 
            {
                if ((bar == null) || (bar != null && c != _gameObjectRegistery.GetGameObject(bar))){
                     var outline = c.transform.GetChild(0).GetComponent<Outline>();
                     if (outline != null){
                         outline.enabled = false;                    
                     }
                 }
            });

        }

        private void HandlePositionChangedInSnappingAreaOfBar(SteelBar barToSnap, float phase)
        {
            // Removes whichever component is currently shown: the preview on entering the snap
            // area, or the previous real rocket when moving along the bar. A new rocket is then
            // built for each position change.
            if (!_previousPositionWasInSnappingArea){
                _buildComponentRepository.RemoveComponent(_temporaryRocket);
            }else{
                _buildComponentRepository.RemoveComponent(_actualRocket);
            }
            BarOutlineVisible(true, barToSnap);
            _previousPositionWasInSnappingArea = true;
            // Building a fresh rocket on each move keeps the phase current: sliding from phase 0.3
            // to 0.4 replaces the 0.3 rocket with a 0.4 one.
            _actualRocket = _factory.CreateRocket(barToSnap, phase);
            _buildComponentRepository.AddComponent(_actualRocket);
        }

        private void HandlePositionChangedNotInSnappingArea(Vector newPosition)
        {
            // The preview follows the pointer even while it is out of the repository, so it
            // reappears in the right place.
            _temporaryRocket.Position = newPosition;
            // The components are swapped back and the outlines cleared only on leaving the snap
            // area.
            if (_previousPositionWasInSnappingArea){
                BarOutlineVisible(false, null);
                _previousPositionWasInSnappingArea = false;
                _buildComponentRepository.RemoveComponent(_actualRocket);
                _buildComponentRepository.AddComponent(_temporaryRocket);
            }
        }

        private bool DistanceToBarIsUnderSnappingLength(SteelBar bar, Vector position, float phase)
        {
            if (bar == null){
                return false;
            }
            // Distance is measured to the point at the phase along the bar: for a bar from (0,0)
            // to (1,0), phase 0.5 and a pointer at (0.5, 0.03), the distance is 0.03, under the
            // default 0.05, so the rocket snaps.
            var barPosition = Vector.Lerp(bar.StartPosition, bar.EndPosition, phase);
            var distance = (barPosition - position).Length;
            return distance < BarSnappingDistance;            
        }

        private void OnPressingSessionReleased(object sender, System.EventArgs eventArgs)
        {
            // The preview is removed in both outcomes; a real rocket, if attached, stays as the
            // built result.
            _buildComponentRepository.RemoveComponent(_temporaryRocket);
            // This checks the repository rather than the field, because _actualRocket stays set
            // after the pointer leaves the snap area, when that rocket has already been removed.
            if (ActualRocketExists()){
                _rocketCountHolder.RocketCreated();
                _audioPlayer.PlayRocketBuildingSound();
            }
            BarOutlineVisible(false, null);
        }

        private bool ActualRocketExists()
        {
            return _buildComponentRepository.GetAllComponents().Contains(_actualRocket);
        }
    }
}
