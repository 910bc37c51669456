/*
 * Carries one PenaltyRateClassificationMetadataListDto with no default, so a list that is not sent
 * reads back as null rather than empty.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class SavePenaltyRateClassificationsRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public PenaltyRateClassificationMetadataListDto UpdatedClassificationList { get; set; }
	}
}
