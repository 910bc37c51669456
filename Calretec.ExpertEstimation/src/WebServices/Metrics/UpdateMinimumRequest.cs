/*
 * Batches minimum changes as an array of UpdateMinimumRequestDto for one call; the array is empty
 * when the object is built without arguments.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Metrics;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class UpdateMinimumRequest : IRequest, IRequestResponse
	{
        public UpdateMinimumRequest()
        {
        }

        /// <summary>
        /// The array reference is kept, not copied, and a null argument replaces the empty default.
        /// </summary>
        public UpdateMinimumRequest(UpdateMinimumRequestDto[] requests)
        {
            Requests = requests;
        }

        [DataMember]
		[ProtoMember(1, OverwriteList = true)]
        public UpdateMinimumRequestDto[] Requests { get; set; } = new UpdateMinimumRequestDto[0];
	}
}
