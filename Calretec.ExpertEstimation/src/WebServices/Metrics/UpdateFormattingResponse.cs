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
    /// Represents the structure of the data that will be returned to an update formatting request.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateFormattingResponse : ResponseBase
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

        #endregion
    }
}
