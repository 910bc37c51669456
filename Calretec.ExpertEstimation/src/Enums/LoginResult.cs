namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents values that indicate the outcome of an attempted user login.
	/// </summary>
	public enum LoginResult
	{
		/// <summary>
		/// The user was successfully logged-in.
		/// </summary>
		Success,

		/// <summary>
		/// The specified user could not be found.
		/// </summary>
		UserNotFound,

		/// <summary>
		/// The user has no privileges.
		/// </summary>
		NoPrivileges,

		/// <summary>
		/// The specified user could not be logged-in.
		/// </summary>
		Error
	}
}
