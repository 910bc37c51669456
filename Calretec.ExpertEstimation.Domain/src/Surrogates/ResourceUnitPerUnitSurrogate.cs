/*
 * Mirrors ResourceUnitPerUnit as a protobuf contract with four numbered members. The implicit
 * operators copy id, unit, multiplier and comment field for field in each direction and return
 * null for null input, so an absent value stays absent after a round trip.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class ResourceUnitPerUnitSurrogate
	{
		[ProtoMember(1)]
		public Guid Id { get; }
		[ProtoMember(2)]
		public string Unit { get; }
		[ProtoMember(3)]
		public decimal UnitMultiplier { get; }
		[ProtoMember(4)]
		public string Comment { get; }

		/// <summary>
		/// The parameterless constructor leaves every member at its default, and the serializer can
		/// create an instance through it before reading members.
		/// </summary>
		public ResourceUnitPerUnitSurrogate()
		{
		}

		public ResourceUnitPerUnitSurrogate(Guid id, string unit, decimal unitMultiplier, string comment)
		{
			Id = id;
			Unit = unit;
			UnitMultiplier = unitMultiplier;
			Comment = comment;
		}

		public static implicit operator ResourceUnitPerUnitSurrogate(ResourceUnitPerUnit value)
		{
			if (value is null)
			{
				return null;
			}

			return new ResourceUnitPerUnitSurrogate(value.Id, value.Unit, value.UnitMultiplier, value.Comment);
		}

		public static implicit operator ResourceUnitPerUnit(ResourceUnitPerUnitSurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			return new ResourceUnitPerUnit(value.Id, value.Unit, value.UnitMultiplier, value.Comment);
		}
	}
}
