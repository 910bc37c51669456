/*
 * Publishes calculated code-allocation results for a project as a list of code-set DTOs. It also
 * records which scheduled calculation type produced them, so receivers can tell result batches
 * apart.
 */
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeAllocationResultsCalculatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList replaces, rather than extends, the initializer's list when protobuf-net
        /// decodes field 1.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public List<CodeSetDto> Results { get; private set; } = new List<CodeSetDto>();

        public CodeAllocationResultsCalculatedMessage() : base(Guid.Empty) { }

        public CodeAllocationResultsCalculatedMessage(
            Guid projectId,
            CodeSetDto[] results,
            ScheduledCalculationType sourceCalculationType
            ) : base(projectId)
        {
            Results = results.ToList();
            SourceCalculationType = sourceCalculationType;
        }

        /// <summary>
        /// Declared after the constructor but tagged 2; the tag, not the declaration order, fixes
        /// its place on the wire.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public ScheduledCalculationType SourceCalculationType { get; set; }
    }
}
