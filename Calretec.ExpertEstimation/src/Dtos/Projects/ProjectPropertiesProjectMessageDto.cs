/*
 * Describes one project message setting by name, display name, description, heading, and both a
 * current and a default level. An instance is either created empty by a serializer or filled
 * completely through the six-argument constructor.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ProjectPropertiesProjectMessageDto
    {
        /// <summary>
        /// protobuf-net creates an instance through this parameterless constructor by default
        /// before it fills the members from the stream.
        /// </summary>
        public ProjectPropertiesProjectMessageDto()
        {
        }

        /// <summary>
        /// Copies each argument into its property as given, with no checks, so null strings stay
        /// null.
        /// </summary>
        public ProjectPropertiesProjectMessageDto(string name, string displayName, string description, ProjectMessageLevel currentLevel, ProjectMessageLevel defaultLevel, ProjectMessageHeading heading)
        {
            Name = name;
            DisplayName = displayName;
            Description = description;
            CurrentLevel = currentLevel;
            DefaultLevel = defaultLevel;
            Heading = heading;
        }

        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string DisplayName { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public ProjectMessageLevel CurrentLevel { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public ProjectMessageLevel DefaultLevel { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public ProjectMessageHeading Heading { get; set; }
    }
}
