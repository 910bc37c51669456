using System.Collections.Generic;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    /// <summary>
    /// Response holding one metric calculation sheet, which stays null unless the server sets it.
    /// Error and info lists use tags 1000 and 1001 beside payload tag 1.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GetMetricCalculationSheetResponse : ResponseBase
    {
        #region Properties

        [ProtoMember(1)]
        [DataMember]
        public MetricCalculationSheetDto MetricCalculationSheet { get; set; }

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
