using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// Service response which holds collection of re-inserted take off set id's.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ReInsertTakeOffSetsResponse : ResponseBase
    {
        /// <summary>
        /// Constructor for building instance without properties for deserialization.
        /// </summary>
        public ReInsertTakeOffSetsResponse()
            : base()
        {
        }

        /// <summary>
        /// Collection of re-inserted take off set id's.
        /// 
        /// Can be used to query their full models from a repository.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ReinsertedTakeOffSetIds { get; set; } = new List<Guid>();

        /// <inheritdoc />
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <inheritdoc />
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
