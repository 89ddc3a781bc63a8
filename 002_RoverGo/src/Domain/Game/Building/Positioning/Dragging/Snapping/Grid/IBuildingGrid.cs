/*
 * Building grid with read-only width and height and a settable enabled flag.
 */
namespace RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping.Grid
{
    public interface IBuildingGrid
    {
        int Height { get; }
        bool IsEnabled { get; set; }
        int Width { get; }
    }
}
