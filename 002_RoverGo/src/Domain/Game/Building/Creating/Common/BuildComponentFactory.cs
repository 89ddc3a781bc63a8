/*
 * Creates build components with their collision-ignore rules already set up: Marvin with its
 * pivots, free pivots, steel or spring connections, wheels, rockets and their temporary previews.
 * Connection material comes either from PivotConnectionMaterialHolder or from the caller.
 * SpringCountHolder decides whether a temporary spring connection can ever be valid. The factory
 * only builds objects; callers add them to the repository themselves.
 */
using System;
using System.Collections.Generic;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Creating.PivotConnections;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Positioning;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Creating.Common
{
    public class BuildComponentFactory
    {
        private readonly IMarvinPivotPositionProvider _marvinPivotPositionProvider;
        private readonly PivotConnectionMaterialHolder _pivotConnectionMaterialProvider;
        private readonly SpringCountHolder _springCountHolder;

        public BuildComponentFactory(IMarvinPivotPositionProvider marvinPivotPositionProvider,
            PivotConnectionMaterialHolder pivotConnectionMaterialProvider, SpringCountHolder springCountHolder)
        {
            _marvinPivotPositionProvider = marvinPivotPositionProvider;
            _pivotConnectionMaterialProvider = pivotConnectionMaterialProvider;
            _springCountHolder = springCountHolder;
        }

        public virtual Marvin CreateMarvin(Vector position)
        {
            var pivotsOfMarvin = CreatePivotsOfMarvin(position);
            var marvin = new Marvin(pivotsOfMarvin) {Position = position};
            // Marvin's body does not collide with wheels.
            marvin.IgnoreCollisionWithType<Wheel>();
            return marvin;
        }

        private List<Pivot> CreatePivotsOfMarvin(Vector positionOfMarvin)
        {
            var pivotsOfMarvin = new List<Pivot>();
            // The provider receives Marvin's position, but its results are treated as offsets and
            // added to it: a position of (0.5, 0.5) plus an offset of (0.1, 0) gives a pivot at
            // (0.6, 0.5).
            var marvinRelativePivotPositions = _marvinPivotPositionProvider.GetMarvinRelativePivotPositions(positionOfMarvin);
            foreach (var relativePivotPosition in marvinRelativePivotPositions)
            {
                var actualPosition = positionOfMarvin + relativePivotPosition;
                var pivot = new MarvinPivot {Position = actualPosition};
                // Marvin's pivots ignore pivots, but unlike Marvin's body they are not set to
                // ignore wheels.
                pivot.IgnoreCollisionWithType<Pivot>();
                pivotsOfMarvin.Add(pivot);
            }
            return pivotsOfMarvin;
        }

        public virtual Pivot CreatePivot(Vector position)
        {
            var newPivot = new Pivot {Position = position};
            // Free pivots are allowed to overlap pivots, wheels and Marvin's pivots.
            newPivot.IgnoreCollisionWithType<Pivot>();
            newPivot.IgnoreCollisionWithType<Wheel>();
            newPivot.IgnoreCollisionWithType<MarvinPivot>();
            return newPivot;
        }

        public virtual PivotConnection CreatePivotConnectionWithCurrentMaterial(Pivot firstPivot, Pivot secondPivot)
        {
            return CreatePivotConnection(firstPivot, secondPivot, _pivotConnectionMaterialProvider.GetSelectedMaterial());
        }

        public virtual PivotConnection CreatePivotConnection(Pivot firstPivot, Pivot secondPivot, ConnectionMaterial material)
        {
            PivotConnection connection;
            // Only steel bars ignore rockets, matching CreateRocket, which attaches rockets to
            // steel bars; spring bars get no such rule.
            switch (material)
            {
                case ConnectionMaterial.Steel:
                    connection = new SteelBar(firstPivot, secondPivot);
                    connection.IgnoreCollisionWithType<Rocket>();
                    break;
                case ConnectionMaterial.Spring:
                    connection = new SpringBar(firstPivot, secondPivot);
                    break;
                default:
                    // Any enum value without a case here throws.
                    throw new ArgumentOutOfRangeException();
            }

            // The ignore is set between the connection and each of its two end pivots, so
            // collision checks skip a bar's own endpoints.
            IgnoreCollisionsBetween(connection, firstPivot);
            IgnoreCollisionsBetween(connection, secondPivot);
            return connection;
        }

        public virtual TemporaryPivotConnection CreateTemporaryPivotConnection(Pivot constructedPivot,
            PivotConnection actualConnection)
        {
            TemporaryPivotConnection temporaryPivotConnection;
            // With no springs left, a spring preview is made always invalid, so
            // PivotBuilder.FinishConstructing discards it on release; steel connections have no
            // count check here.
            if (actualConnection is SpringBar && _springCountHolder.RemainingSprings <= 0)
            {
                temporaryPivotConnection =
                    TemporaryPivotConnection.CreateAlwaysInvalidTemporaryPivotConnection(constructedPivot,
                        actualConnection);
            }
            else
            {
                temporaryPivotConnection = new TemporaryPivotConnection(constructedPivot, actualConnection);
            }

            // Every temporary connection gets layer -3, whether it is valid or not.
            temporaryPivotConnection.Layer = -3;
            return temporaryPivotConnection;
        }
     
        public virtual TemporaryWheel CreateTemporaryWheel(Vector position)
        {
            return new TemporaryWheel {Position = position};
        }

        public virtual Wheel CreateWheel(Pivot pivotToAttach)
        {
            return new Wheel(pivotToAttach);
        }
        public virtual TemporaryRocket CreateTemporaryRocket(Vector position)
        {
            return new TemporaryRocket {Position = position};
        }
        /// <summary>
        /// RocketBuilder calls this only after snapping, passing the phase from
        /// GetRocketPositionPhase for the bar near the pointer.
        /// </summary>
        public virtual Rocket CreateRocket(SteelBar barToAttach, float phase)
        {              
            var robotPart = new Rocket(barToAttach, phase);
            // The rocket ignores all steel bars and steel bars ignore rockets, so the pair is
            // excluded from both sides.
            robotPart.IgnoreCollisionWithType<SteelBar>();
            return robotPart;
        }

        /// <summary>
        /// IgnoreCollisionWith is called on each object, so the exclusion holds whichever of the
        /// two is checked.
        /// </summary>
        private void IgnoreCollisionsBetween(BuildComponent first, BuildComponent second)
        {
            first.IgnoreCollisionWith(second);
            second.IgnoreCollisionWith(first);
        }
    }
}
