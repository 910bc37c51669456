/*
 * Batches description changes as an array of UpdateDescriptionRequestDto, so several metrics can
 * be updated in one request; the array is empty by default.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Metrics;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class UpdateDescriptionRequest : IRequest, IRequestResponse
	{
        public UpdateDescriptionRequest()
        {
        }

        /// <summary>
        /// The array is assigned as passed, so a null argument overrides the empty default.
        /// </summary>
        public UpdateDescriptionRequest(UpdateDescriptionRequestDto[] requests)
        {
            Requests = requests;
        }

        [DataMember]
		[ProtoMember(1, OverwriteList = true)]
        public UpdateDescriptionRequestDto[] Requests { get; set; } = new UpdateDescriptionRequestDto[0];
	}
}
