namespace RoverGo.CoreObjects.Divisioning {
    /// <summary>
    /// Indicates what the client has to do with its data about a division.
    /// </summary>
    public enum DivisionChangingStatus {
        /// <summary>
        /// Indicates that the client has no data and the data of the division the user now participates is valid.
        /// </summary>
        Unchanged,

        /// <summary>
        /// Indicates that the player has advanced to the the current division and that the data about the previous division should be deleted. 
        /// It also indicates that the current division is not uploaded in this response.
        /// </summary>
        Advanced,

        /// <summary>
        /// Indicates that the player has dropped to the the current division and that the data about all divisions except the current division should be deleted. 
        /// It also indicates that the current division is not uploaded in this response.
        /// </summary>
        Dropped
    }
}
