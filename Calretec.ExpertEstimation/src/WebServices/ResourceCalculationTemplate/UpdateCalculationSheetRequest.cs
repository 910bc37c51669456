/*
 * Pairs a calculation sheet id with an UpdateCalculationSheetDto. The DTO has no default, so a
 * value that is not sent arrives as null.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class UpdateCalculationSheetRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid CalculationSheetId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public UpdateCalculationSheetDto UpdatedCalculationSheet { get; set; }


	}
}
