namespace RoverGo.Domain.Game.Results
{
    /// <summary>
    /// The result of a drive. Only the results screen's contract refers to it here.
    /// </summary>
    public class DriveResult
    {
    }
}
