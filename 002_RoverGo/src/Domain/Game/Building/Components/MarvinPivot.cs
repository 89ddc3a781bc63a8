namespace RoverGo.Domain.Game.Building.Components
{
    /// <summary>
    /// A pivot that belongs to the body.
    /// </summary>
    public class MarvinPivot : Pivot
    {
    }
}
