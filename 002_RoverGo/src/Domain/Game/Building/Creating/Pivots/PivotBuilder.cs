/*
 * Drives the drag that adds a new pivot connected to an existing one. Starting creates a hidden
 * pivot at the press position, a hidden connection of the current material from the source pivot
 * to it, and a temporary connection wrapping both. It then lets ComponentDragger move the new
 * pivot with the press. FinishConstructing removes the temporary connection and either reveals the
 * pivot and connection, counting a spring if needed, or removes both and returns null. Start must
 * run before FinishConstructing, and each start overwrites the previous construction's fields.
 */
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Creating.Common;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Input;
using RoverGo.Domain.Game.Building.Positioning;
using RoverGo.Domain.Game.Building.Positioning.Dragging;
using RoverGo.Domain.Game.Building.Repositories;
using RoverGo.Domain.Game.Maths;
using UnityEngine;
using RoverGo.App.Game.Building.UI;
using RoverGo.App.Game.Building.Creating;
using UnityEngine.EventSystems;

namespace RoverGo.Domain.Game.Building.Creating.Pivots
{
    public class PivotBuilder
    {
        private readonly BuildComponentRepository _buildComponentRepository;
        private readonly ComponentDragger _componentDragger;
        private readonly BuildComponentFactory _componentFactory;
        private readonly SpringCountHolder _springCountHolder;


        private PivotConnection _connectionUnderConstruction;
        private Pivot _pivotUnderConstruction;
        private Pivot _sourcePivot;
        private TemporaryPivotConnection _temporaryConnection;

        public PivotBuilder(BuildComponentRepository buildComponentRepository,
            BuildComponentFactory componentFactory,
            ComponentDragger componentDragger, 
            SpringCountHolder springCountHolder)
        {
            _buildComponentRepository = buildComponentRepository;
            _componentFactory = componentFactory;
            _componentDragger = componentDragger;
            _springCountHolder = springCountHolder;
        }

        public virtual void StartConstructingNewPivot(Pivot sourcePivot, IPressingSession pressingSession)
        {
            _sourcePivot = sourcePivot;
            // Order matters: the connection needs the new pivot, and the temporary connection
            // needs both, before dragging starts.
            CreatePivotUnderConstruction(pressingSession.CurrentPosition);
            CreateConnectionUnderConstruction();
            CreateTemporaryConnection();
            _componentDragger.DragComponentOverPressingSession(_pivotUnderConstruction, pressingSession);
        }


        public virtual Pivot FinishConstructing()
        {
            // IsInValidPlace still works after this removal, because it only queries the hidden
            // pivot and connection, which are still in the repository at this point.
            _buildComponentRepository.RemoveComponent(_temporaryConnection);
            return _temporaryConnection.IsInValidPlace ? FinishConstructingInValidPosition() : FinishConstructingInInvalidPosition();
        }

        private void CreatePivotUnderConstruction(Vector position)
        {
            _pivotUnderConstruction = _componentFactory.CreatePivot(position);
            // Adds an explicit ignore for the source pivot, on top of the type-wide ignores the
            // factory already set.
            _pivotUnderConstruction.IgnoreCollisionWith(_sourcePivot);
            // Stays hidden during the drag; only FinishConstructingInValidPosition makes it
            // visible.
            _pivotUnderConstruction.IsVisible = false;
            _buildComponentRepository.AddComponent(_pivotUnderConstruction);
        }

        private void CreateConnectionUnderConstruction()
        {
            _connectionUnderConstruction = _componentFactory.CreatePivotConnectionWithCurrentMaterial(_sourcePivot, _pivotUnderConstruction);
            _connectionUnderConstruction.IsVisible = false;
            _buildComponentRepository.AddComponent(_connectionUnderConstruction);
        }

        private void CreateTemporaryConnection()
        {
            // The factory returns an always-invalid wrapper for a spring connection when no
            // springs remain.
            _temporaryConnection = _componentFactory.CreateTemporaryPivotConnection(_pivotUnderConstruction, _connectionUnderConstruction);
            _buildComponentRepository.AddComponent(_temporaryConnection);
        }

        private Pivot FinishConstructingInValidPosition()
        {
            _pivotUnderConstruction.IsVisible = true;
            _connectionUnderConstruction.IsVisible = true;
            if (_connectionUnderConstruction is SpringBar)
            {
                // A spring is counted only once placement succeeds; steel bars are not counted
                // here.
                _springCountHolder.SpringCreated();
            }

            return _pivotUnderConstruction;
        }

        private Pivot FinishConstructingInInvalidPosition()
        {
            _buildComponentRepository.RemoveComponent(_pivotUnderConstruction);
            _buildComponentRepository.RemoveComponent(_connectionUnderConstruction);

            // Null tells the caller that nothing was built.
            return null;
        }
    }
}
