/*
 * Carries reinsert models for whole comparisons in one batch, with no comparison id of its own.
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
    public class ReInsertComparisonsRequest : IRequest
    {
        /// <summary>
        /// Empty by default, so an unset batch is an empty array rather than null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public SubcontractorComparisonReinsertModel[] ReInsertModels { get; set; } = System.Array.Empty<SubcontractorComparisonReinsertModel>();
    }
}
