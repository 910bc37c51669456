/*
 * Request naming a code set under tag 1, listing CodeDto entries under tag 2, and holding an
 * optional undoable operation id under tag 3.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{ 
    [ProtoContract]
    [DataContract]
    public class ReinsertCodesRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public List<CodeDto> CodesToInsert { get; set; } = new List<CodeDto>();

        /// <summary>
        /// Nullable, so null is a valid value here. protobuf-net writes nothing for null, and the
        /// receiver reads the field back as null.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public Guid? UndoableOperationId { get; set; }
    }
}
