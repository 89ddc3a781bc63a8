/*
 * Mirrors Unity's Update so a plain class can receive per-frame calls forwarded to it.
 */
namespace RoverGo.App.Shared.UnityInterfaces
{
    public interface IUpdatable
    {
        void Update();
    }
}
