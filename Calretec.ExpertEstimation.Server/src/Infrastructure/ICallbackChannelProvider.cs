namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    /// <summary>
    /// Channels come from the call in progress, so ask for one only while a service method is
    /// executing.
    /// </summary>
    public interface ICallbackChannelProvider
    {
        /// <summary>
        /// Gets the callback channel for the current service method execution - this returns the current execution context
        /// of the service method for which the callback channel is being requested.
        /// </summary>
        /// <typeparam name="T">The contract type of the callback channel to operate on.</typeparam>
        /// <returns>The callback channel instance for the executing service method.</returns>
        T GetCallbackChannel<T>();
    }
}
