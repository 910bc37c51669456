/*
 * Requests that the cost estimates of group resources be cleared, or that cleared estimates be put
 * back from saved copies keyed by group resource id.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class GroupResourceClearCostEstimateRequest : IRequest
    {
        /// <summary>
        /// The serialisers use this constructor, as do callers that fill the list later; the list
        /// starts empty.
        /// </summary>
        public GroupResourceClearCostEstimateRequest()
        {
            GroupResourceIds = new List<Guid>();
        }

        public GroupResourceClearCostEstimateRequest(List<Guid> idsToClear)
        {
            // The caller's list is stored itself, not copied, so later changes to it show up in
            // the request; a null argument leaves the property null.
            GroupResourceIds = idsToClear;
        }

        [DataMember]
        [ProtoMember(1)]
        public List<Guid> GroupResourceIds { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class RevertGroupResourceClearCostEstimateLinesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerGroupResource { get; set; } =
            new Dictionary<Guid, CostEstimateDto>();
    }
}
