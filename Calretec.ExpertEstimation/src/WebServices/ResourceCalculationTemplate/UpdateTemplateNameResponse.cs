/*
 * Follows the description response's layout. FailedUpdatedItems maps Guids to string arrays at tag
 * 1000 with no default, while UndoRequests holds UpdateTemplateNameRequestDto items at tag 200 and
 * starts empty.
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
    public class UpdateTemplateNameResponse : SaveWithIdsThatFailedWithUndoResponseBase<UpdateTemplateNameRequestDto>
    {
		[ProtoMember(1000)]
		[DataMember]
		public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

		[ProtoMember(200)]
		[DataMember]
		public override List<UpdateTemplateNameRequestDto> UndoRequests { get; set; } = new List<UpdateTemplateNameRequestDto>();
    }
}
