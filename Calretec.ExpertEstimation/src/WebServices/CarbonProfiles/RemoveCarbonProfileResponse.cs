using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// The removed carbon profiles, the project's factors and the resource allocations (by resource
    /// id) that pointed at the removed profiles: all that ReInsertCarbonProfileRequest needs to put
    /// them back. When the removal is rejected, all three are empty.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class RemoveCarbonProfileResponse : DeleteResponse
    {
        // ReSharper disable once UnusedMember.Local
        private RemoveCarbonProfileResponse()
        {
        }

        public RemoveCarbonProfileResponse(CarbonProfileDto[] profiles, CarbonFactorDto[] factors, Dictionary<Guid, ICarbonProfileAllocation[]> removedResourceAllocations)
        {
            Profiles = profiles ?? Array.Empty<CarbonProfileDto>();
            Factors = factors ?? Array.Empty<CarbonFactorDto>();
            RemovedResourceAllocations = removedResourceAllocations?
                .ToDictionary(item => item.Key, item => CarbonProfileAllocationDto.Create(item.Value))
                ?? new Dictionary<Guid, CarbonProfileAllocationDto[]>();
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public CarbonProfileDto[] Profiles { get; private set; } = Array.Empty<CarbonProfileDto>();

        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public CarbonFactorDto[] Factors { get; private set; } = Array.Empty<CarbonFactorDto>();

        [DataMember]
        [ProtoMember(3)]
        public Dictionary<Guid, CarbonProfileAllocationDto[]> RemovedResourceAllocations { get; private set; } = new Dictionary<Guid, CarbonProfileAllocationDto[]>();
    }
}
