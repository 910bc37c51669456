/*
 * Reports the outcome of a name update only through the error and info message lists, both of
 * which are empty on construction.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class UpdateMetricNamesResponse : ResponseBase
	{
        /// <summary>
        /// In the protobuf encoding these lists are identified by their tag numbers, not by the
        /// property names.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember, ProtoBuf.ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
