/*
 * Reports a save of cost-estimate managed defines through a list of rejection reasons, not through
 * ResponseBase. Success is computed locally from that list.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [DataContract]
    [ProtoContract]
    public class UpdateSubcontractorCostEstimateManagedDefinesResponse : ISaveResponse, IRequestResponse
    {

        [DataMember()]
        [ProtoMember(100)]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
        /// <summary>
        /// ProtoIgnore, together with the missing DataMember, keeps Success off the wire. A
        /// receiver recomputes it from ReasonsWhySaveWasRejected through the IsNullOrEmpty
        /// extension.
        /// </summary>
        [ProtoIgnore()]
        public bool Success { get { return ReasonsWhySaveWasRejected.IsNullOrEmpty(); } }
    }
}
