using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents values that indicate the generic type of a resource.
	/// </summary>
	public enum ResourceType
	{
		/// <summary>
		/// Categories - Labour, Material, Plant and Subcontract
		/// </summary>
		[Description("Group")]
		Group,

		/// <summary>
		/// Person resource held personnel and other resources
		/// </summary>
		[Description("Labour")]
		Labour,

		/// <summary>
		/// Material resources
		/// </summary>
		[Description("Material")]
		Material,

		/// <summary>
		/// Equipment resources
		/// </summary>
		[Description("Plant")]
		Plant,

		/// <summary>
		/// Subcontractor resources
		/// </summary>
		[Description("Subcontract")]
		Subcontract,

		/// <summary>
		/// Generic resources
		/// </summary>
		[Description("Other")]
		Other,
	}
}
