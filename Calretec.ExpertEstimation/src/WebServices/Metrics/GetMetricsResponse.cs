using System.Collections.Generic;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    /// <summary>
    /// Response listing metrics. The metric array defaults to empty, never null, so clients can
    /// enumerate it without a check. Error and info lists use tags 1000 and 1001.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GetMetricsResponse : ResponseBase
    {
        #region Properties

        /// <summary>
        /// new MetricDto[0] gives an empty array when the server returns no metrics.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public MetricDto[] Metrics { get; set; } = new MetricDto[0];

        /// <summary>
        /// Holds a list of error messages.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// Holds a list of information messages that were generated when processing the request.
        /// </summary>
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();

        #endregion
    }
}
