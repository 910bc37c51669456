/*
 * Names a comparison and the ids of subcontractors to remove from it in one batch.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class RemoveSubcontractorsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }

        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Guid[] SubcontractorsToRemove { get; set; } = System.Array.Empty<Guid>();
    }
}
