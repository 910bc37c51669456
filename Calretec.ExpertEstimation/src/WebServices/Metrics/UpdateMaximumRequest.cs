/*
 * Batches maximum changes as an array of UpdateMaximumRequestDto sent in one request; the array is
 * empty when the parameterless constructor is used.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Metrics;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class UpdateMaximumRequest : IRequest, IRequestResponse
	{
        public UpdateMaximumRequest()
        {
        }

        public UpdateMaximumRequest(UpdateMaximumRequestDto[] requests)
        {
            Requests = requests;
        }

        /// <summary>
        /// OverwriteList keeps deserialized entries from being appended to the default empty array.
        /// </summary>
        [DataMember]
		[ProtoMember(1, OverwriteList = true)]
        public UpdateMaximumRequestDto[] Requests { get; set; } = new UpdateMaximumRequestDto[0];
	}
}
