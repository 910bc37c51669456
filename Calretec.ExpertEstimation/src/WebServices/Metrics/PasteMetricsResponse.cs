using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    #region Using Statements

    #endregion

    /// <summary>
    /// Response to a paste of metrics, reporting the ids of the metrics created by the paste.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class PasteMetricsResponse : ResponseBase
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
        /// OverwriteList makes protobuf-net replace the empty default array instead of appending to
        /// it. An empty array means nothing was pasted.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Guid[] PastedMetricIds { get; set; } = Array.Empty<Guid>();

        #endregion
    }
}
