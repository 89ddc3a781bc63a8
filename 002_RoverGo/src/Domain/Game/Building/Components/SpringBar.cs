namespace RoverGo.Domain.Game.Building.Components
{
    /// <summary>
    /// A sprung bar; how many may be built is limited.
    /// </summary>
    public class SpringBar : PivotConnection
    {
        public SpringBar(Pivot startComponent, Pivot endComponent) : base(startComponent, endComponent)
        {
        }
    }
}
