namespace RoverGo.Infrastructure.DataAccess.Common
{
    /// <summary>
    /// The base class for data services.
    /// </summary>
	public class DataServiceBase
	{
        #region Constructors

        public DataServiceBase()
        {
        }

        #endregion
    }
}
