/*
 * Request naming a code set and listing CodeDto entries under protobuf tags 1 and 2.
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
    public class PasteCodesRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        /// <summary>
        /// protobuf-net adds received items to the list created here. DataContractSerializer does
        /// not run initialisers, so this empty default only applies under protobuf-net or when
        /// built with new.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public List<CodeDto> CodesToPaste { get; set; } = new List<CodeDto>();
    }
}
