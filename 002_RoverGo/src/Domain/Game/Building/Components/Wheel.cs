/*
 * Wheel component bound to one pivot. It passes on only that pivot's position-change redraw
 * requests as its own, so the wheel is redrawn when its pivot moves.
 */
using Newtonsoft.Json;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Components.Events;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Components
{
    [JsonObject]
    public class Wheel : BuildComponent
    {
        private Pivot _attachedPivot;

        public Wheel(Pivot attachedPivot)
        {
            AttachedPivot = attachedPivot;
        }

        public Pivot AttachedPivot
        {
            get => _attachedPivot;
            // The handler moves from the previous pivot to the new one, so only the attached pivot
            // triggers redraws of this wheel.
            set
            {
                if (_attachedPivot != null)
                {
                    _attachedPivot.RequiresRedrawing -= OnAttachedPivotRequiresRedrawing;
                }
                _attachedPivot = value;
                // The handler is attached without a null check, so adding it to a null pivot
                // throws; the constructor therefore needs a non-null pivot.
                _attachedPivot.RequiresRedrawing += OnAttachedPivotRequiresRedrawing;
            }
        }

        private void OnAttachedPivotRequiresRedrawing(object sender, ComponentRequiresRedrawEventArgs args)
        {
            // Other redraw reasons, such as rendering-only changes, are dropped; only movement is
            // passed on.
            if (args.PositionIsChanged)
            {
                var eventArgs = new ComponentRequiresRedrawEventArgs {PositionIsChanged = true};
                RaiseRequiresRedrawing(eventArgs);
            }
        }
    }
}
