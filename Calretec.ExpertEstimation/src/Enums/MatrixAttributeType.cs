using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents whether a Matrix Item Attribute is Input or Output.
	/// </summary>
	[Serializable]
	public enum MatrixAttributeType
	{
		/// <summary>
		/// Input
		/// </summary>
		[Description("Input")]
		Input,

		/// <summary>
		/// Output
		/// </summary>
		[Description("Output")]
		Output
	}
}
