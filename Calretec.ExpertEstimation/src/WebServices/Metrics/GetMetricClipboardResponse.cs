using System.Collections.Generic;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    #region Using Statements

    #endregion

    /// <summary>
    /// Response carrying the metrics clipboard contents. Error and info messages use tags 1000 and
    /// 1001, so payload fields start at 1 without clashing. ClipboardModel is left null unless the
    /// server sets it.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetMetricClipboardResponse : ResponseBase
    {
        #region Properties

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

        /// <summary>
        /// Holds the metric clipboard details.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public MetricsClipboardModel ClipboardModel { get; set; }

        #endregion
    }
}
