/*
 * Reports codes pasted into one code set of a project. It carries the target code-set id and the
 * pasted code DTOs, both fixed at construction through private setters.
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
    public sealed class CodesPastedMessage : ProjectScopedMessage
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<CodeDto> Codes { get; private set; } = new List<CodeDto>();

        public CodesPastedMessage() : base(Guid.Empty) { }

        public CodesPastedMessage(Guid projectId, Guid codeSetId, CodeDto[] codes) : base(projectId)
        {
            CodeSetId = codeSetId;
            // Copies the array into a new list; a null array throws ArgumentNullException.
            Codes = codes.ToList();
        }

        [DataMember]
        [ProtoMember(2)]
        public Guid CodeSetId { get; private set; }
    }
}
