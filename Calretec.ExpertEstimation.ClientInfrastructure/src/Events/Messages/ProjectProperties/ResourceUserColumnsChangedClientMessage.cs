/*
 * Groups three UserColumnModel arrays (added, removed and updated), each stored by reference and
 * publicly settable after construction.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties
{
    public class ResourceUserColumnsChangedClientMessage : ClientMessageBase
    {
        public ResourceUserColumnsChangedClientMessage(UserColumnModel[] added, UserColumnModel[] removed, UserColumnModel[] updated)
        {
            Added = added;
            Removed = removed;
            Updated = updated;
        }

        /// <summary>
        /// Any of the three arrays may be null or empty, because the constructor checks none of
        /// them.
        /// </summary>
        public UserColumnModel[] Added { get; set; }
        public UserColumnModel[] Removed { get; set; }
        public UserColumnModel[] Updated { get; set; }
    }
}
