/*
 * Response carrying carbon profiles, carbon factors, a map from grouping string to factor id and a
 * factors lock id, plus the inherited error and info message lists. Every collection starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.CarbonProfiles.Query
{
    [ProtoContract]
    [DataContract]
    public class CarbonProfileResponse : ResponseBase
    {
        /// <summary>
        /// Tag 3 is declared first here. Tags, not declaration order, fix the protobuf layout.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public Guid FactorsLockId { get; set; }

        [ProtoMember(1)]
        [DataMember]
        public CarbonProfileDto[] Profiles { get; set; } = Array.Empty<CarbonProfileDto>();

        [ProtoMember(2)]
        [DataMember]
        public CarbonFactorDto[] Factors { get; set; } = Array.Empty<CarbonFactorDto>();

        /// <summary>
        /// Dictionary keys are unique, so each grouping string maps to exactly one factor id.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public Dictionary<string, Guid> FactorIdByGrouping { get; set; } = new Dictionary<string, Guid>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
