/*
 * Reports the outcome of a result-type update only through the error and info message lists, each
 * of which starts empty.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class UpdateMetricResultTypeResponse : ResponseBase
	{
        /// <summary>
        /// Keep tags 1000 and 1001 as in the other responses; changing them stops already-encoded
        /// messages from being read correctly.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember, ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
