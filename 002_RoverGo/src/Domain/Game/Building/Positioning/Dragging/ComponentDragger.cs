/*
 * Keeps a positionable part under a press. Each position the press reports goes through the
 * snapper before it becomes the part's position, and on release both handlers unhook themselves.
 */
using System;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Input;
using RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping;

namespace RoverGo.Domain.Game.Building.Positioning.Dragging
{
    /// <summary>
    /// Moves a part with a press, from where the press is now, snapped where the snapper requires,
    /// until the press is released.
    /// </summary>
    public class ComponentDragger
    {
        private readonly ISnapper _snapper;

        public ComponentDragger(ISnapper snapper)
        {
            _snapper = snapper;
        }

        public void DragComponentOverPressingSession(PositionableComponent component, IPressingSession pressingSession)
        {
            EventHandler<PositionEventArgs> follow = (sender, args) =>
                component.Position = _snapper.ConvertToSnappedPositionIfRequired(args.Position);
            // Declared null first and assigned after, so the lambda can refer to itself when it
            // unsubscribes.
            EventHandler release = null;
            release = (sender, args) =>
            {
                pressingSession.PositionChanged -= follow;
                pressingSession.Released -= release;
            };
            // The part is placed at once, because the press may be released without ever moving.
            component.Position = _snapper.ConvertToSnappedPositionIfRequired(pressingSession.CurrentPosition);
            pressingSession.PositionChanged += follow;
            pressingSession.Released += release;
        }
    }
}
