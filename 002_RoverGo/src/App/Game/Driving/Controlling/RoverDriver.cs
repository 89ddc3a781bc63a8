namespace RoverGo.App.Game.Driving.Controlling
{
    /// <summary>
    /// Drives the rover. Only the driving screen's contract refers to it here.
    /// </summary>
    public class RoverDriver
    {
        public enum DriveButtons
        {
        }
    }
}
