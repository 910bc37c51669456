/*
 * Bundles a project's full set of properties after an update: metadata, resource properties,
 * calculation settings, display formatting, policies and folder id. The constructor takes these in
 * a different order from their proto tags, so wire order comes only from the tag numbers and not
 * from parameter order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectPropertiesUpdatedMessage : ProjectScopedMessage
    {
        public ProjectPropertiesUpdatedMessage() : base(Guid.Empty) { }

        /// <summary>
        /// Reference arguments are stored as given and may be null; only projectPolicies is copied
        /// into a new list, and a null policies array throws ArgumentNullException.
        /// </summary>
        public ProjectPropertiesUpdatedMessage(Guid projectId, ProjectMetadataDto projectProperties, ProjectResourcePropertiesDto resourceProperties, ProjectCalulationSettingsDto projectCalulationSettings, ProjectPropertiesDisplayDto projectFormattingProperties, ProjectPolicyDto[] projectPolicies, Guid projectFolderId) : base(projectId)
        {
            this.ProjectProperties = projectProperties;
            this.ResourceProperties = resourceProperties;
            this.ProjectCalculationSettings = projectCalulationSettings;
            this.ProjectFormattingProperties = projectFormattingProperties;
            this.ProjectPolicies = projectPolicies.ToList();
            this.FolderId = projectFolderId;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid FolderId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public ProjectMetadataDto ProjectProperties { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initialized empty list rather than append
        /// decoded policies to it.
        /// </summary>
        [DataMember]
        [ProtoMember(3, OverwriteList = true)]
        public List<ProjectPolicyDto> ProjectPolicies { get; set; } = new List<ProjectPolicyDto>();

        [DataMember]
        [ProtoMember(4)]
        public ProjectResourcePropertiesDto ResourceProperties { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public ProjectCalulationSettingsDto ProjectCalculationSettings { get; set; }
        [DataMember]
        [ProtoMember(6)]
        public ProjectPropertiesDisplayDto ProjectFormattingProperties { get; set; }

    }
}
