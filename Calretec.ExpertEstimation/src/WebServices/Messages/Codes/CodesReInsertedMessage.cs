/*
 * Reports codes re-inserted into one code set of a project. It carries the code-set id and the
 * code DTOs, both set only by the constructor or a serializer because the setters are private.
 */
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Codes
{
    [DataContract]
    [ProtoContract]
    public sealed class CodesReInsertedMessage : ProjectScopedMessage
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<CodeDto> Codes { get; private set; } = new List<CodeDto>();

        public CodesReInsertedMessage() : base(Guid.Empty) { }

        public CodesReInsertedMessage(Guid projectId, Guid codeSetId, CodeDto[] codes) : base(projectId)
        {
            CodeSetId = codeSetId;
            // ToList makes a separate list, so the message does not change if the caller reuses
            // the array.
            Codes = codes.ToList();
        }

        [DataMember]
        [ProtoMember(2)]
        public Guid CodeSetId { get; private set; }
    }
}
