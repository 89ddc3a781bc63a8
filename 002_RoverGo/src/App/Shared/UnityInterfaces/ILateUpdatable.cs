/*
 * Mirrors Unity's LateUpdate so a plain class can receive late per-frame calls forwarded to it.
 */
namespace RoverGo.App.Shared.UnityInterfaces
{
    public interface ILateUpdatable
    {
        void LateUpdate();
    }
}
