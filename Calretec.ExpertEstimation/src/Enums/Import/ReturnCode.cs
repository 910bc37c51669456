/*
 * Integer outcome codes with explicit values 0 to 6, Success being 0. Every code except Success
 * has a Description attribute holding display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Import
{
	public enum ReturnCode
	{
		Success = 0,

		[Description("Incorrect number of argument")]
		IncorrectNumberOfArguments = 1,

		[Description("Data Error")]
		DataError = 2,

		[Description("Data Error")]
		FriendlyError = 3,

		[Description("Unknown Error")]
		UnknownError = 4,

		[Description("Feature warnings")]
		FeatureWarnings = 5,

		[Description("Project uses passwords")]
		ProjectUsesPasswords = 6
	}
}
