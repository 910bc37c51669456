using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.LinkedProjects;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Domain.Massaging
{
    /// <summary>
    /// Registry of connected clients. Its events let other services react when clients join, leave,
    /// or open and close projects.
    /// </summary>
    public interface IConnectedClientManager
    {
        /// <summary>
        /// Raised when a client opens a project; ClientClosedProject is the counterpart when it
        /// closes one.
        /// </summary>
        event EventHandler<ConnectedClientProjectEventArgs> ClientOpenedProject;
        event EventHandler<ConnectedClientProjectEventArgs> ClientClosedProject;
        /// <summary>
        /// ClientAdded and ClientRemoved track registration, separately from the project events
        /// above.
        /// </summary>
        event EventHandler<ConnectedClientEventArgs> ClientAdded;
        event EventHandler<ConnectedClientEventArgs> ClientRemoved;

        /// <summary>Register a client with the manager. Use this to do tasks like assigning clientIds and tracking connected clients.</summary>
        /// <param name="callback">The IMessageSubscriber interface provied by the client.</param>
        /// <param name="userName">The username provided by the client.</param>
        ///  <param name="machine">The machine provided by the client.</param>
        ///  <param name="machineInformation">The machine information provided by the client.</param>
        ///  /// <param name="userId">The User Id provided by the client.</param>
        /// <returns>An instance of ConnectedClientImpl representing the added client.</returns>
        IConnectedClient AddClient(IMessageSubscriber callback, string userName, string machine, List<string> machineInformation, Guid userId);

        /// <summary>
        /// Records the project a client has opened, which it needs to be found by
        /// GetAllClientsForProject.
        /// </summary>
        void UpdateConnectedClientWithOpenedProject(int clientId, Guid projectId);

        /// <summary>
        /// Updates a connected client instance with linked project ids and the resulting linked project subscription ids.
        /// </summary>
        /// <param name="clientId">Id of the client.</param>
        /// <param name="linkedProjectIds">TheDto that contains the mapping of currency code to linked project id for the corresponding client.</param>
        void UpdateConnectedClientWithLinkedProjects(int clientId, LinkedProjectsDto linkedProjectIds);

        /// <summary>
        /// Modifies the connected client's linked project subscriptions by adding and removing accordingly.
        /// </summary>
        /// <param name="clientId">Id of the client.</param>
        /// <param name="addedLinkedProjectIds">The LinkedProjectsDto that contains the mapping of currency code to added linked project id for the corresponding client.</param>
        /// <param name="removedLinkedProjectIds">The LinkedProjectsDto that contains the mapping of currency code to removed linked project id for the corresponding client.</param>
        void UpdateConnectedClientWithModifiedLinkedProjects(int clientId, LinkedProjectsDto addedLinkedProjectIds, LinkedProjectsDto removedLinkedProjectIds);

        /// <summary>
        /// Clears the opened project, so the client no longer appears in that project's client
        /// list.
        /// </summary>
        void UpdateConnectedClientWithClosedProject(int clientId);

        /// <summary>Unregiter's a client from the manager.</summary>
        /// <param name="connectedClient">A connected ClientInfo</param>
        /// <returns>Wheather the client was removed or not.</returns>
        bool RemoveClient(IConnectedClient connectedClient);

        /// <summary>
        /// Gets all the connected clients subscribed to the given project.
        /// </summary>
        /// <param name="projectId">The project Id.</param>
        /// <returns>A read only collection of connected clients.</returns>
        IReadOnlyCollection<IConnectedClient> GetAllClientsForProject(Guid projectId);

        /// <summary>
        /// Gets all the clients managed by this service.
        /// </summary>
        /// <returns>A read only collection of connected clients.</returns>
        IReadOnlyCollection<IConnectedClient> GetAllClients();

        /// <summary>
        /// Returns only clients that hold a subscription, which may be fewer than GetAllClients
        /// returns.
        /// </summary>
        IReadOnlyCollection<IConnectedClient> GetAllSubscribedClients();

        /// <summary>
        /// Use this rather than an exception to look up a client that may already have gone.
        /// </summary>
        bool TryGetClient(int id, out IConnectedClient client);

        /// <summary>
        /// Determines if there are any clients connected or not.
        /// </summary>
        bool HasConnectedClients();
    }
}
