/*
 * Carries updated metadata for a project, is marked for DataContractSerializer and protobuf-net,
 * and derives directly from Message.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;
namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectDetailsChangedMessage : Message
    {
        public ProjectDetailsChangedMessage() { }

        public ProjectDetailsChangedMessage(ProjectMetadataDto projectProperties)
        {
            this.ProjectProperties = projectProperties;
        }

        /// <summary>
        /// Unlike ProjectCreatedMessage, this has a public setter, so callers may replace the
        /// metadata after construction; it stays null after the parameterless constructor.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ProjectMetadataDto ProjectProperties { get; set; }
    }
}
