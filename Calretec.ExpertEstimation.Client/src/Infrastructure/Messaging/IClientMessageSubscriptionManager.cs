/*
 * Contract for the client messaging link: connect, disconnect, subscribe, subscribe to a set of
 * linked project ids, and unsubscribe from the project.
 */
#nullable enable

using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Messaging
{
    public interface IClientMessageSubscriptionManager
    {
        void Connect();
        void Disconnect();
        void Subscribe();
        void SubscribeToLinkedProjects(HashSet<Guid> projectIds);
        void UnsubscribeFromProject();
    }
}
