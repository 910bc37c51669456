/*
 * Request that carries back what a removal took out: profiles, factors and the resource
 * allocations that pointed at them, matching the three members of RemoveCarbonProfileResponse.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Resources;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// Puts removed carbon profiles back with their factors and the resource allocations removed with
    /// them (by resource id).
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ReInsertCarbonProfileRequest : IRequest
    {
        /// <summary>
        /// Every member defaults to an empty collection, so an unset request reinserts nothing.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public CarbonProfileDto[] Profiles { get; set; } = Array.Empty<CarbonProfileDto>();

        [DataMember]
        [ProtoMember(2)]
        public CarbonFactorDto[] Factors { get; set; } = Array.Empty<CarbonFactorDto>();

        /// <summary>
        /// Keyed by resource id; each value holds the allocations that resource lost when the
        /// profiles were removed.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public Dictionary<Guid, CarbonProfileAllocationDto[]> RemovedResourceAllocations { get; set; } = new Dictionary<Guid, CarbonProfileAllocationDto[]>();
    }
}
