namespace RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping.Grid
{
    /// <summary>
    /// The grid over the build area, from (0, 0) to (1, 1), in Width by Height cells.
    /// </summary>
    public class BuildingGrid : IBuildingGrid
    {
        public BuildingGrid(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Height { get; }

        public bool IsEnabled { get; set; }

        public int Width { get; }
    }
}
