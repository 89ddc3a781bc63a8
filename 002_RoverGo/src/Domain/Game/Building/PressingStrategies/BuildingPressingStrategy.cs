using System;
using RoverGo.Domain.Game.Audio;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Creating.Pivots;
using RoverGo.Domain.Game.Building.Input;
using RoverGo.Domain.Game.Building.Positioning;
using RoverGo.Domain.Game.Building.Repositories;

namespace RoverGo.Domain.Game.Building.PressingStrategies
{
    /// <summary>
    /// A press selects the part under it, or clears the selection on empty space. Dragging a press
    /// from a pivot builds a new pivot and bar, finished on release.
    /// </summary>
    public class BuildingPressingStrategy : IPressingStrategy
    {
        private readonly IComponentsInPositionSolver _componentsInPositionSolver;
        private readonly PivotBuilder _pivotBuilder;
        private readonly IRemoveComponent _componentRemover;
        private readonly CountLimitInitializer _countLimitInitializer;
        private readonly IGameAudioPlayer _audioPlayer;

        public BuildingPressingStrategy(IComponentsInPositionSolver componentsInPositionSolver,
            PivotBuilder pivotBuilder,
            IRemoveComponent componentRemover,
            CountLimitInitializer countLimitInitializer,
            IGameAudioPlayer audioPlayer)
        {
            _componentsInPositionSolver = componentsInPositionSolver;
            _pivotBuilder = pivotBuilder;
            _componentRemover = componentRemover;
            _countLimitInitializer = countLimitInitializer;
            _audioPlayer = audioPlayer;
        }

        public BuildComponent SelectedComponent { get; private set; }

        /// <summary>
        /// The body and its pivots stay.
        /// </summary>
        public bool SelectedComponentIsRemovable =>
            SelectedComponent != null && !(SelectedComponent is Marvin) && !(SelectedComponent is MarvinPivot);

        public void StartPressing(IPressingSession pressingSession)
        {
            SelectedComponent = _componentsInPositionSolver.GetOutermostComponentInPosition(pressingSession.CurrentPosition);
            if (SelectedComponent is Pivot sourcePivot)
            {
                // The bar starts with the first move, so a tap on a pivot only selects it.
                EventHandler<PositionEventArgs> startBar = null;
                startBar = (sender, args) =>
                {
                    pressingSession.PositionChanged -= startBar;
                    _pivotBuilder.StartConstructingNewPivot(sourcePivot, pressingSession);
                    pressingSession.Released += (o, e) => FinishBar();
                };
                pressingSession.PositionChanged += startBar;
            }
        }

        /// <summary>
        /// Parts on the removed one go with it, and the counts follow what is left.
        /// </summary>
        public void RemoveSelectedComponent()
        {
            if (SelectedComponentIsRemovable)
            {
                _componentRemover.RemoveComponent(SelectedComponent);
                SelectedComponent = null;
                _countLimitInitializer.InitializeCountsAccordingCurrentStateOfComponentRepository();
                _audioPlayer.PlayComponentRemovedSound();
            }
        }

        private void FinishBar()
        {
            if (_pivotBuilder.FinishConstructing() != null)
            {
                _audioPlayer.PlayPivotBuildingSound();
            }
        }
    }
}
