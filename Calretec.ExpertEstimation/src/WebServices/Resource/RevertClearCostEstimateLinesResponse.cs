/*
 * Overrides FailedUpdatedItems, which maps item ids to string arrays, under protobuf tag 1000.
 * With no initializer, it stays null when no entries are received.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
    [DataContract]
	public class RevertClearCostEstimateLinesResponse : SaveWithIdsThatFailedResponseBase
	{
		[ProtoMember(1000)]
		[DataMember]
		public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
	}
}
