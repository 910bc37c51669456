/*
 * Carries an Id and a DurationPeriodLength. The enum is not nullable, so a request that omits
 * DurationType reads back as the enum's zero value.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
	[DataContract]
    public class UpdateGroupResourceDurationTypeRequestDto
    {
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public DurationPeriodLength DurationType { get; set; }
	}
}
