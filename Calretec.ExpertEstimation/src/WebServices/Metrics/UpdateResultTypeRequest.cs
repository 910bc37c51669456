/*
 * Batches result-type changes as an array of UpdateResultTypeRequestDto sent together in one
 * request; the array is empty by default.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Metrics;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
	[DataContract, ProtoContract]
	public class UpdateResultTypeRequest : IRequest, IRequestResponse
	{
        public UpdateResultTypeRequest()
        {
        }

        public UpdateResultTypeRequest(UpdateResultTypeRequestDto[] requests)
        {
            Requests = requests;
        }

        /// <summary>
        /// With OverwriteList, received entries replace the default array rather than extending it.
        /// </summary>
        [DataMember]
		[ProtoMember(1, OverwriteList = true)]
        public UpdateResultTypeRequestDto[] Requests { get; set; } = new UpdateResultTypeRequestDto[0];
	}
}
