/*
 * Wraps the list of project message settings so the whole list is sent as one serializable object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ProjectPropertiesProjectMessagesDto
    {
        /// <summary>
        /// Starts with an empty list so callers can add items without a null check.
        /// </summary>
        public ProjectPropertiesProjectMessagesDto()
        {
            ProjectMessageDefinedLevels = new List<ProjectPropertiesProjectMessageDto>();
        }

        /// <summary>
        /// Stores the given list reference itself, not a copy, and accepts null.
        /// </summary>
        public ProjectPropertiesProjectMessagesDto(List<ProjectPropertiesProjectMessageDto> projectMessageDefinedLevels)
        {
            ProjectMessageDefinedLevels = projectMessageDefinedLevels;
        }

        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public List<ProjectPropertiesProjectMessageDto> ProjectMessageDefinedLevels { get; set; }
    }
}
