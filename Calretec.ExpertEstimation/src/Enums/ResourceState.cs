using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents the various states that a Resource can have within it's return,
	/// including indications of busy state and result state.
	/// </summary>
	public enum ResourceState
	{
		/// <summary>
		/// Indicates that no state has been applied as yet. Created <see cref="ResourceState"/> values are not allowed to use this value in their definition.
		/// </summary>
		None = 0,

		/// <summary>
		/// Indicates that this resource's actual state as unfinished.
		/// </summary>
		[Description("Unfinished")]
		Unfinished = 10,

		/// <summary>
		/// Indicates that this resource's actual state is currently being checked, a busy state.
		/// </summary>
		[Description("Checked")]
		Check = 11,

		/// <summary>
		/// Indicates that this resource's actual state is as "finished", a result state.
		/// </summary>
		[Description("Finished")]
		Finished = 12,

		/// <summary>
		/// Indicates that this resource is a plugged value, as opposed to the normal ResourceState.Unplugged.
		/// This is at a governance level, the user still has the option to change this resources state to anything it requires.
		/// </summary>
		[Description("Plugged")]
		Plugged = 20,

		/// <summary>
		/// Indicates that this resource is an unplugged value, the default value for a resource.
		/// This is at a governance level, the user still has the option to change this resources state to anything it requires.
		/// Alternatively, this user is not permitted to change the state of the resource if is set to ResourceState.Plugged.
		/// </summary>
		[Description("Unplugged")]
		Unplugged = 21,

		/// <summary>
		/// Indicates that this resource is a confirmed value
		/// </summary>
		[Description("Confirmed")]
		Confirmed = 22
	}
}
