using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents the various statuses that a Project can have within it's return,
	/// including indications of success or failure.
	/// </summary>
	public enum ProjectStatus
	{
		/// <summary>
		/// Indicates that no status has been applied as yet. Created <see cref="ProjectStatus"/> values are not allowed to use this value in their definition.
		/// </summary>
		New,

		/// <summary>
		/// Indicates that this project's actual status is "In Progress", a relative positive status / stage.
		/// </summary>
		[Description("In Progress")]
		InProgress,

		/// <summary>
		/// Indicates that this project's actual status is "Submitted", a relatively positive status / stage.
		/// </summary>
		Submitted,

		/// <summary>
		/// Indicates that this project's actual status is "Won", a positive end status / stage.
		/// </summary>
		Won,

		/// <summary>
		/// Indicates that this project's actual status is "Lost", a negative end status / stage.
		/// </summary>
		Lost,

		/// <summary>
		/// Indicates that this project's actual status is "Abandoned", a neutral end status / stage.
		/// </summary>
		Abandoned,

		/// <summary>
		/// Indicates that this project's actual status is "NotAwarded", a neutral end status / stage.
		/// </summary>
		[Description("Not Awarded")]
		NotAwarded,

		/// <summary>
		/// Indicates that this project's actual status is "Complete", an archived end status / stage.
		/// </summary>
		Complete,

		/// <summary>
		/// Indicates that this project's actual status is "Revised", an archived end status / stage.
		/// </summary>
		Revised,

		/// <summary>
		/// Indicates that this project's actual status is "Archived", an archived end status / stage.
		/// </summary>
		Archive
	}
}
