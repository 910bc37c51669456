/*
 * Request message for a paste. It carries the resources to insert, the code set context, and lists
 * of new global defines and new take-off sets. It also carries a flag about cost estimate line
 * counts and an optional lock scope.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [ProtoContract]
    [DataContract]
    public class PasteRequest : IRequest
    {
        /// <summary>
        /// The lists start empty rather than null, so callers can add to them directly, and
        /// protobuf-net appends incoming items into these instances.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<ResourcePasteRequestDto> Resources { get; set; } = new();

        [ProtoMember(2)]
        [DataMember]
        public CodeSetsPasteContext CodeSets { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public List<GlobalDefinePasteRequestDto> NewGlobalDefines { get; set; } = new();

        [ProtoMember(4)]
        [DataMember]
        public List<TakeOffSetPasteRequest> NewTakeOffSets { get; set; } = new();

        /// <summary>
        /// Defaults to false, which protobuf-net leaves off the wire.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public bool CostEstimateLineCountMustMatchExistingData { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public Guid? LockScope { get; set; }
    }
}
