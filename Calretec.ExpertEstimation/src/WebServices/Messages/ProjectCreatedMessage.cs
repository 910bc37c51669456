/*
 * Announces a newly created project by carrying its metadata; it derives from Message rather than
 * ProjectScopedMessage.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;


namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectCreatedMessage : Message
    {
        public ProjectCreatedMessage() { }

        /// <summary>
        /// Stores the DTO reference as given; the setter is private, so only this constructor or a
        /// serializer assigns it.
        /// </summary>
        public ProjectCreatedMessage(ProjectMetadataDto projectProperties)
        {
            this.ProjectProperties = projectProperties;
        }

        [DataMember]
        [ProtoMember(1)]
        public ProjectMetadataDto ProjectProperties { get; private set; }
    }
}
