/*
 * Returns the estimate lines produced by a paste together with the item lookup context, both
 * supplied at once through the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{

    [ProtoContract]
    [DataContract]
    public class CostEstimatePasteResponse
    {
        [ProtoMember(1)] [DataMember] public List<ICostEstimateLine> EstimateLines { get; set; } = new List<ICostEstimateLine>();

        [ProtoMember(2)] [DataMember] public ItemIdLookupsContext ItemLookupsContext { get; set; }

        public CostEstimatePasteResponse(List<ICostEstimateLine> lines, ItemIdLookupsContext itemLookupsContext)
        {
            // Assigning the argument replaces the empty list from the initializer, so passing null
            // leaves EstimateLines null.
            EstimateLines      = lines;
            ItemLookupsContext = itemLookupsContext;
        }
    }
}
