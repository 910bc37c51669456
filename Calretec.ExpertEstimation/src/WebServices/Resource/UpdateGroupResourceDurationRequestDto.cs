/*
 * Carries an Id and a nullable Duration, so null rather than zero can be sent when no duration is
 * given.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
	[DataContract]
	public class UpdateGroupResourceDurationRequestDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public decimal? Duration { get; set; }
	}
}
