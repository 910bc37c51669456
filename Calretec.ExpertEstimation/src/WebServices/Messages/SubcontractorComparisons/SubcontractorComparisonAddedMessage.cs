/*
 * Announces a new subcontractor comparison in a project by carrying its full DTO. The DTO is set
 * once in the constructor, behind a private setter.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons
{
    [ProtoContract]
    [DataContract]
    public sealed class SubcontractorComparisonAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Private; serializers use it, and other code must pass a project id and a DTO.
        /// </summary>
        private SubcontractorComparisonAddedMessage() : base(Guid.Empty)
        {
            ;
        }

        public SubcontractorComparisonAddedMessage(Guid projectId, SubcontractorComparisonDto dto) : base(projectId)
        {
            Dto = dto;
        }

        [DataMember]
        [ProtoMember(1)]
        public SubcontractorComparisonDto Dto { get; private set; }
    }
}
