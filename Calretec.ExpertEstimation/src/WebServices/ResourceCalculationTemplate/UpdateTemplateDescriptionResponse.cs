/*
 * Overrides the base failure map and undo list. Failures are keyed by Guid with string arrays at
 * tag 1000 and no default, while undo items sit at tag 200 and start empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
    [ProtoContract]
    [DataContract]
    public class UpdateTemplateDescriptionResponse : SaveWithIdsThatFailedWithUndoResponseBase<UpdateTemplateDescriptionRequestDto>
    {
		[ProtoMember(1000)]
		[DataMember]
		public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

		[ProtoMember(200)]
		[DataMember]
		public override List<UpdateTemplateDescriptionRequestDto> UndoRequests { get; set; } = new List<UpdateTemplateDescriptionRequestDto>();
	}
}
