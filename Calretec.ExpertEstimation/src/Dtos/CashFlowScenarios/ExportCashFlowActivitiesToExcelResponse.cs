/*
 * Returns the Excel export bytes together with the ResponseBase error and info message lists.
 * Those lists use tags 1000 and 1001, as in the other responses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class ExportCashFlowActivitiesToExcelResponse : ResponseBase
    {
        /// <summary>
        /// Starts as an empty array, so Data is non-null unless a caller assigns null.
        /// </summary>
        [ProtoMember(999, OverwriteList = true), DataMember]
        public byte[] Data { get; set; } = new byte[0];

        [ProtoMember(1000), DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001), DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
