/*
 * Response carrying a project summary analysis along with the error and info message lists
 * inherited from ResponseBase. Those lists are overridden here so they can carry serialisation
 * attributes.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectSummary
{
    [ProtoContract]
    [DataContract]
    public class ProjectSummaryAnalysisResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public ProjectSummaryAnalysisDto ProjectSummaryAnalysisResult { get; set; }

        /// <summary>
        /// Both message lists start empty and use tags 1000 and 1001, the same tags the other
        /// responses here give them.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
