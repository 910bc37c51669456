namespace Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors
{
	/// <summary>
	/// Is a message interceptor, handling some kind of message, which for example might be used to prevent processing of. 
	/// </summary>
	public interface IMessageInterceptor
	{
		/// <summary>
		/// Called per message and target before delivery; returning Ignore drops the message for
		/// that target only.
		/// </summary>
		MessageInterceptorResult InspectMessage(object target, object message);
	}

    /// <summary>
    /// Indicates a message processing result.
    /// </summary>
    public enum MessageInterceptorResult
    {
        /// <summary>
        /// Values start at one, so a default zero result is neither Continue nor Ignore.
        /// </summary>
        Continue = 1,
        Ignore = 2
    }
}
