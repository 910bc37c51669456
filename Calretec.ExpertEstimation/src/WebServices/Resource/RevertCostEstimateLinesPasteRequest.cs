/*
 * Undoes a paste of cost-estimate lines per resource: one map gives the estimate to restore for
 * each resource id, and the other gives the ids of the lines to remove for that resource.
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
    public class RevertCostEstimateLinesPasteRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerResource { get; set; } =
            new Dictionary<Guid, CostEstimateDto>();

        [DataMember]
        [ProtoMember(2)]
        public Dictionary<Guid, Guid[]> LineIdsToRemovePerResource { get; set; } =
            new Dictionary<Guid, Guid[]>();
    }
}
