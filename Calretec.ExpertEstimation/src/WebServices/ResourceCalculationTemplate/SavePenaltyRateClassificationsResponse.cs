/*
 * Success is computed on each side from ReasonsWhySaveWasRejected. ProtoIgnore and the lack of a
 * DataMember keep it out of both wire formats, so only the reasons travel.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class SavePenaltyRateClassificationsResponse : ISaveResponse
	{
		[ProtoIgnore]
		public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

		[ProtoMember(100)]
		[DataMember]
		public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
	}
}
