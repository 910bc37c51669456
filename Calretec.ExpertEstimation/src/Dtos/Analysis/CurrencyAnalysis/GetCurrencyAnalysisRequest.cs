/*
 * Asks for the currency analysis of one project, identified by ProjectId. A request whose id was
 * never set arrives as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CurrencyAnalysis
{
    [ProtoContract]
    [DataContract]
    public class GetCurrencyAnalysisRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }
    }
}
