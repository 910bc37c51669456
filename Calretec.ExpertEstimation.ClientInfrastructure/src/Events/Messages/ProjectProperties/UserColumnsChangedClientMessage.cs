/*
 * Reports column changes as three UserColumnModel arrays, shaped like the resource user columns
 * message; each array is kept by reference.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties
{
    public class UserColumnsChangedClientMessage : ClientMessageBase
    {
        public UserColumnsChangedClientMessage(UserColumnModel[] added, UserColumnModel[] removed, UserColumnModel[] updated)
        {
            Added = added;
            Removed = removed;
            Updated = updated;
        }

        /// <summary>
        /// The public setters let any handler replace an array after the message is built.
        /// </summary>
        public UserColumnModel[] Added { get; set; }
        public UserColumnModel[] Removed { get; set; }
        public UserColumnModel[] Updated { get; set; }
    }
}
