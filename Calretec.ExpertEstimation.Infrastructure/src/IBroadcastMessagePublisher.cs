namespace Calretec.ExpertEstimation.Infrastructure
{
    /// <summary>
    /// Broadcasts a free-text notice to every logged-in client, independent of project
    /// subscriptions.
    /// </summary>
    public interface IBroadcastMessagePublisher
    {
        /// <summary>
        /// Sends the specified message to all clients currently logged onto the system,
        /// usually used to display a message to all users concerning server maintenance etc.
        /// </summary>
        /// <param name="message">The message to send to each logged in client</param>
        void BroadcastMessageToClients(string message, string contactDetails);
    }
}
