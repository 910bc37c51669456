/*
 * Names a quoter within a quotation comparison by two Guids, at fields 1 and 2, and serializes
 * through both DataContract and protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    /// <summary>
    /// Asks for the managed defines of the independent cost estimate of a quoter.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetManagedDefinesForQuotationCostEstimateRequest : IRequest
    {
        /// <summary>
        /// Field 1; an unset comparison id arrives as Guid.Empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid QuotationComparisonId { get; set; }

        /// <summary>
        /// Field 2; an unset quoter id also arrives as Guid.Empty.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid QuoterId { get; set; }
    }
}
