/*
 * Signals whether a save of item cost-estimate managed defines was accepted, using only a list of
 * rejection reasons. It implements ISaveResponse directly rather than deriving from ResponseBase.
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
    public class UpdateSubcontractorItemCostEstimateManagedDefinesResponse : ISaveResponse, IRequestResponse
    {

        [DataMember()]
        [ProtoMember(100)]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
        /// <summary>
        /// Success is true only when ReasonsWhySaveWasRejected is null or empty, as judged by
        /// IsNullOrEmpty. It is not serialized, so each side recomputes it.
        /// </summary>
        [ProtoIgnore()]
        public bool Success { get { return ReasonsWhySaveWasRejected.IsNullOrEmpty(); } }
    }
}
