/*
 * Client message describing a change to the user-defined resource columns as added, removed and
 * updated UserColumnModel arrays, all stored as passed behind get-only properties. Unlike
 * RefreshVisibleResourceUserColumnsClientMessage, it carries no scope.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceUserDefinedColumnsUpdatedClientMessage : ClientMessageBase
    {
        public ResourceUserDefinedColumnsUpdatedClientMessage(UserColumnModel[] added, UserColumnModel[] removed, UserColumnModel[] updated)
        {
            Added = added;
            Removed = removed;
            Updated = updated;
        }

        public UserColumnModel[] Added { get; }

        public UserColumnModel[] Removed { get; }

        public UserColumnModel[] Updated { get; }
    }
}
