/*
 * Mirrors Unity's FixedUpdate so a plain class can receive fixed-step calls forwarded to it.
 */
namespace RoverGo.App.Shared.UnityInterfaces
{
    public interface IFixedUpdatable
    {
        void FixedUpdate();
    }
}
