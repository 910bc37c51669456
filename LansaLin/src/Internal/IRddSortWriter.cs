namespace LansaLin.Internal
{
	/// <summary>
	/// This interface marks a class as providing sort functionality for use in a SortFileData object
	/// </summary>
	public interface IRddSortWriter
	{
		/// <summary>
		/// Sorts a record
		/// </summary>
		/// <param name="si">DBSortInfo</param>
		/// <param name="o">Record (as * object)</param>
		/// <returns>True</returns>
		bool SortWriter(DBSORTINFO si, object o);
	}
}
