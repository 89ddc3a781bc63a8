/*
 * Wraps a connection that is being dragged into place together with the pivot at its loose end. It
 * reports a valid place only when neither part collides with another component. It asks for a
 * redraw whenever either part's collisions change. An instance made through the static factory
 * reports an invalid place no matter what the collisions are.
 */
using System;
using RoverGo.Domain.Game.Building.Components.Events;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Components
{
    public class TemporaryPivotConnection : PivotConnection
    {
        private readonly PivotConnection _actualConnection;
        private readonly Pivot _constructedPivot;

        public TemporaryPivotConnection(Pivot constructedPivot, PivotConnection actualConnection) : base(
            actualConnection.StartComponent, actualConnection.EndComponent)
        {
            _constructedPivot = constructedPivot;
            _actualConnection = actualConnection;

            // A collision change on either wrapped part triggers a redraw of this wrapper, so its
            // valid or invalid look follows the drag.
            _constructedPivot.CollisionsChanged += OnCollisionChanged;
            _actualConnection.CollisionsChanged += OnCollisionChanged;
        }

        private bool IsAlwaysInvalid { get; set; }

        public virtual bool IsInValidPlace
        {
            get
            {
                // Set only through the object initializer in the static factory; when true, the
                // collision checks are skipped entirely.
                if (IsAlwaysInvalid)
                    return false;

                return !_actualConnection.IsCollidingWithAnotherComponent() &&
                       !_constructedPivot.IsCollidingWithAnotherComponent();
            }
        }

        public static TemporaryPivotConnection CreateAlwaysInvalidTemporaryPivotConnection(Pivot constructedPivot,
            PivotConnection actualConnection)
        {
            return new TemporaryPivotConnection(constructedPivot, actualConnection)
            {
                IsAlwaysInvalid = true
            };
        }

        private void OnCollisionChanged(object sender, EventArgs e)
        {
            RaiseRequiresRedrawing(new ComponentRequiresRedrawEventArgs {RenderingChanged = true});
        }
    }
}
