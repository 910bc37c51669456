namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents values that indicate what product a project was opened in
	/// </summary>
	public enum ProjectProductType
	{
		/// <summary>
		/// Expert Estimation
		/// </summary>
		ExpertEstimation,

		/// <summary>
		/// Expert Project
		/// </summary>
		ExpertProject
	}
}
