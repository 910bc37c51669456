using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents the indended encryption of a project file when exporting or exchanging outside the company
	/// </summary>
	public enum ProjectExportEncryptionType
	{
		/// <summary>
		/// To use password encryption version 1
		/// </summary>
		[Description("Version 1")]
		Version1Encryption,

		/// <summary> 
		/// To use password encryption version 2
		/// </summary>
		[Description("Version 2")]
		Version2Encryption,

		/// <summary>
		/// To use no password encryption
		/// </summary>
		None
	}
}
