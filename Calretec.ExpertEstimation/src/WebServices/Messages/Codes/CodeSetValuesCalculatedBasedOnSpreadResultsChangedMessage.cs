/*
 * Reports whether a code set's values are now calculated from spread results. It carries the
 * code-set id and the new flag.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodeSetValuesCalculatedBasedOnSpreadResultsChangedMessage : ProjectScopedMessage
    {
        public CodeSetValuesCalculatedBasedOnSpreadResultsChangedMessage() : base(Guid.Empty) { }

        public CodeSetValuesCalculatedBasedOnSpreadResultsChangedMessage(Guid projectId) : base(projectId) { }

        [DataMember]
        [ProtoMember(1)]
        public Guid CodeSetId { get; set; }

        /// <summary>
        /// A sender that never sets this flag transmits false, the default for bool.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public bool ValuesCalculatedBasedOnSpreadResults { get; set; }
    }
}
