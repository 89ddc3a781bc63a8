/*
 * Creates new pressing sessions and releases all of them at once.
 */
namespace RoverGo.Domain.Game.Building.Input
{
    public interface IPressingSessionManager
    {
        IPressingSession CreateNewPressingSession();
        void ReleaseAllPressingSessions();
    }
}
