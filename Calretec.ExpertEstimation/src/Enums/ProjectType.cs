namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents values that indicate the project type being used in Expert Estimation.
	/// </summary>
	public enum ProjectType
	{
		/// <summary>
		/// A Project.
		/// </summary>
		Standard,

		/// <summary>
		/// A Library.
		/// </summary>
		Library,

		/// <summary>
		/// A Template.
		/// </summary>
		Template
	}
}
