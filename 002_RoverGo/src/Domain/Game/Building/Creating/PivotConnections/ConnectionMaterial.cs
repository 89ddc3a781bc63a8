/*
 * Material of a pivot connection: Steel or Spring.
 */
namespace RoverGo.Domain.Game.Building.Creating.PivotConnections
{
    public enum ConnectionMaterial
    {
        Steel, Spring
    }
}
