/*
 * Requests reinserting a batch of subcontractors, described by reinsert models, into the
 * comparison with the given id.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class ReinsertSubcontractorsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        /// <summary>
        /// Starts empty, so a request built without models holds an empty array, not null.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public SubcontractorReinsertModel[] SubcontractorsToReinsert { get; set; } = System.Array.Empty<SubcontractorReinsertModel>();
    }
}
