/*
 * Batches metric name changes as UpdateNameRequestDto entries in a single array, which is empty by
 * default.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Metrics;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class UpdateMetricNameRequest : IRequest, IRequestResponse
	{
        public UpdateMetricNameRequest()
        {
        }

        /// <summary>
        /// The array is stored as passed and not copied; a null argument leaves Requests null
        /// instead of empty.
        /// </summary>
        public UpdateMetricNameRequest(UpdateNameRequestDto[] requests)
        {
            Requests = requests;
        }

        [DataMember]
		[ProtoMember(1, OverwriteList = true)]
        public UpdateNameRequestDto[] Requests { get; set; } = new UpdateNameRequestDto[0];
	}
}
