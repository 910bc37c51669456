/*
 * Targets one subcontractor within one comparison by two ids and carries the managed define list
 * to apply to its cost estimate.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class UpdateSubcontractorCostEstimateManagedDefinesRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid SubcontractorId { get; set; }

        /// <summary>
        /// A reference type with no initializer, so it is null unless the sender sets it.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public ManagedDefineListDto ManagedDefines { get; set; }
    }
}
