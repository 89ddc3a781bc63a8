/*
 * One mission entry: it is set up from a division id, a mission id and an open flag, has a
 * readable and writable accomplished flag, and raises a start request.
 */
using System;

namespace RoverGo.App.Mission.UI
{
    public interface IMissionItemUI
    {
        void SetMissionMap(int divisionId, int missionId, bool isOpen);
        bool MissionAccomplished { get; set; }
        event EventHandler<MissionEventArgs> StartMissionRequested;
    }
}
