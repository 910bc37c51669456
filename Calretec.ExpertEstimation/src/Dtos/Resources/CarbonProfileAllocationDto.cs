/*
 * Holds one carbon profile id and an optional multiplier, serializable both ways. The setters are
 * private, so values are fixed by the public constructor or by a serializer. The two Create
 * overloads copy from any ICarbonProfileAllocation, singly or as an array.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	public sealed class CarbonProfileAllocationDto : ICarbonProfileAllocation, IGetPersisted
	{
		/// <summary>
		/// Gives serializers a parameterless constructor; they then fill the private setters.
		/// </summary>
		private CarbonProfileAllocationDto() { }
		public CarbonProfileAllocationDto(Guid carbonProfileId, decimal? factor)
		{
			CarbonProfileId = carbonProfileId;
			Multiplier = factor;
		}

		[ProtoMember(1)]
		[DataMember]
		public Guid CarbonProfileId { get; private set; }

		[ProtoMember(2)]
		[DataMember]
		public decimal? Multiplier { get; private set; }

		public static CarbonProfileAllocationDto Create<T>(T carbonProfileAllocation) where T : ICarbonProfileAllocation
		{
			return new CarbonProfileAllocationDto(carbonProfileAllocation.CarbonProfileId, carbonProfileAllocation.Multiplier);
		}

		/// <summary>
		/// A null array returns an empty array, not null. Otherwise each element maps to one DTO in
		/// the same order, so an input of length 3 gives 3 results.
		/// </summary>
		public static CarbonProfileAllocationDto[] Create<T>(T[] carbonProfileAllocations) where T : ICarbonProfileAllocation
		{
			if (carbonProfileAllocations == null) return Array.Empty<CarbonProfileAllocationDto>();

			return carbonProfileAllocations
				.Select(item => new CarbonProfileAllocationDto(item.CarbonProfileId, item.Multiplier))
				.ToArray();
		}
	}
}
