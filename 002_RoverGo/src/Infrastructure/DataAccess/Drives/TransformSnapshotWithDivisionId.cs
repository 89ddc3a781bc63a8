/*
 * Row shape for one snapshot of a recorded drive: position, Z rotation and seconds since start,
 * paired with the id of the division it was driven in. FromTransformSnapshot tags a snapshot with
 * a division, and ToTransformSnapshot drops the division id again.
 */
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Drives;

namespace RoverGo.Infrastructure.DataAccess.Drives
{
    public class TransformSnapshotWithDivisionId
    {
        public TransformSnapshotWithDivisionId()
        {
        }

        /// <summary>
        /// Both arguments are dereferenced, so neither may be null.
        /// </summary>
        public static TransformSnapshotWithDivisionId FromTransformSnapshot(TransformSnapshot transform, Division division)
        {
            return new TransformSnapshotWithDivisionId
            {
                Id = transform.Id,
                DivisionId = division.Id,
                X = transform.X,
                Y = transform.Y,
                ZRotation = transform.ZRotation,
                SecondsFromStart = transform.SecondsFromStart
            };
        }

        /// <summary>
        /// After a reload, the Id returned here is the one SQLite assigned on insert, not the id
        /// the snapshot had before it was saved.
        /// </summary>
        public TransformSnapshot ToTransformSnapshot()
        {
            return new TransformSnapshot
            {
                Id = Id,
                X = X,
                Y = Y,
                ZRotation = ZRotation,
                SecondsFromStart = SecondsFromStart
            };
        }

        /// <summary>
        /// Id auto-increments, so the value copied from the snapshot is not inserted: SQLite gives
        /// each row a new one.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
		public int Id { get; set; }
		public int DivisionId { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public double ZRotation { get; set; }
		public double SecondsFromStart { get; set; }
	}
}
