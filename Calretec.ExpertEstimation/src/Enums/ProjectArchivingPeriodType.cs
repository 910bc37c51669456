namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Unit of the archiving period; Days is the default because it has value zero.
	/// </summary>
	public enum ProjectArchivingPeriodType
	{
		/// <summary>
		/// Period is in Days
		/// </summary>
		Days,

		/// <summary>
		/// Period is in Months;
		/// </summary>
		Months
	}
}
