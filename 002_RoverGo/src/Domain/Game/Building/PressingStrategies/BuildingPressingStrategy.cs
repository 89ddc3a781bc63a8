/*
 * Turns presses on the build area into selection, bar building and removal. StartPressing picks
 * the outermost part under the press. If that part is a pivot, a handler waits until the press has
 * moved farther than the pivot radius from where it began. It then hands the press to the pivot
 * builder and finishes the bar on release, playing a sound only when the builder returns a pivot.
 * Removal goes through the remover, then recounts the limits and plays a sound.
 */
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
    /// off a pivot builds a new pivot and bar, finished on release.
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

        private BuildComponent _selectedComponent;

        public event EventHandler SelectionChanged = delegate { };

        public BuildComponent SelectedComponent
        {
            get { return _selectedComponent; }
            // Every assignment raises SelectionChanged, even when the value is unchanged or null.
            private set
            {
                _selectedComponent = value;
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The body and its pivots stay.
        /// </summary>
        public bool SelectedComponentIsRemovable =>
            SelectedComponent != null && !(SelectedComponent is Marvin) && !(SelectedComponent is MarvinPivot);

        public void StartPressing(IPressingSession pressingSession)
        {
            // The selection is replaced on every press, before any movement of that press is
            // known.
            SelectedComponent = _componentsInPositionSolver.GetOutermostComponentInPosition(pressingSession.CurrentPosition);
            if (SelectedComponent is Pivot sourcePivot)
            {
                // The bar starts once the press leaves the pivot, so a tap on a pivot only selects it.
                EventHandler<PositionEventArgs> startBar = null;
                startBar = (sender, args) =>
                {
                    // TotalMovement is measured from the press's start. With a radius of, say,
                    // 0.05, a drag of (0.03, 0.04) has length 0.05 and still waits; only a longer
                    // one starts the bar.
                    if (pressingSession.TotalMovement.Length <= ComponentsInPositionSolver.PivotRadius)
                    {
                        return;
                    }
                    // Unhooked before building, so the bar is started at most once per press,
                    // however often the press moves afterwards.
                    pressingSession.PositionChanged -= startBar;
                    _pivotBuilder.StartConstructingNewPivot(sourcePivot, pressingSession);
                    // Hooked only once the bar has started, so releasing a press that never left
                    // the pivot finishes nothing.
                    pressingSession.Released += (o, e) => FinishBar();
                };
                pressingSession.PositionChanged += startBar;
            }
        }

        public void ClearSelection()
        {
            SelectedComponent = null;
        }

        /// <summary>
        /// Parts on the removed one go with it, and the counts follow what is left.
        /// </summary>
        public void RemoveSelectedComponent()
        {
            if (SelectedComponentIsRemovable)
            {
                _componentRemover.RemoveComponent(SelectedComponent);
                // Cleared after the removal, so SelectionChanged listeners never see a removed
                // part still selected.
                SelectedComponent = null;
                _countLimitInitializer.InitializeCountsAccordingCurrentStateOfComponentRepository();
                _audioPlayer.PlayComponentRemovedSound();
            }
        }

        private void FinishBar()
        {
            // A null result means no pivot was built, so no sound plays.
            if (_pivotBuilder.FinishConstructing() != null)
            {
                _audioPlayer.PlayPivotBuildingSound();
            }
        }
    }
}
