/*
 * Produces mission item views and offers a call to clear mission objects.
 */
namespace RoverGo.App.Mission.UI
{
    public interface IMissionInstantiater
    {
        IMissionItemUI InstantiateMission();
        void ClearMissionObjects();
    }
}
