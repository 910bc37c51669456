namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public enum ChangeIsEditingReason
    {
        /// <summary>
        /// Raised when an edit session begins; values start at one so an unset field, which
        /// defaults to zero, matches no reason.
        /// </summary>
        StartEdit = 1,
        CancelEdit = 2,
        Save = 3,
        /// <summary>
        /// The user asked to save without closing the edit.
        /// </summary>
        UserAskedToSimpleSave = 4,
        /// <summary>
        /// The notes' name for the start of an edit session (their Edit action sends StartEdit).
        /// </summary>
        UserIsMakingChanges = StartEdit,
        /// <summary>
        /// The to-do list's names for the start and the cancel of an edit session.
        /// </summary>
        Opened = StartEdit,
        Cancelled = CancelEdit
    }

    /// <summary>
    /// Indicates whether a request has been handled or not. 
    /// <para>Allows a client to request an action and only pass it on another handler if it is ignored.</para> 
    /// </summary>
    public interface IClientRequest : IClientEvent
	{
		/// <summary>
		/// Indicates whether the request has been handled or not.
		/// </summary>
		bool IsHandled { get; set; }

		/// <summary>
		/// Indicates whether the request should raise an exception if the request is not handled.
		/// </summary>
		bool MustBeHandled { get; }

        /// <summary>
        /// Indicates whether the request should be prevented moving down to the next handler once one has been handled.
        /// </summary>
        bool StopsOnceHandled { get; }
    }
}
