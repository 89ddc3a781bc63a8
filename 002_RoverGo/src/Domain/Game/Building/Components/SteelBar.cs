namespace RoverGo.Domain.Game.Building.Components
{
    /// <summary>
    /// A rigid bar; rockets are attached onto steel bars.
    /// </summary>
    public class SteelBar : PivotConnection
    {
        public SteelBar(Pivot startComponent, Pivot endComponent) : base(startComponent, endComponent)
        {
        }
    }
}
