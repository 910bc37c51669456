/*
 * Serializable record of one resource's carbon profile allocations. It holds both the current
 * array and the previous array. The public constructor sets all three values; the private one lets
 * serializers create an instance first.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	public class ResourceCarbonAllocationDto
	{
		private ResourceCarbonAllocationDto() { }

		public ResourceCarbonAllocationDto(Guid resourceId, CarbonProfileAllocationDto[] carbonAllocations, CarbonProfileAllocationDto[] previousCarbonAllocations) 
		{
			ResourceId = resourceId;
			CarbonAllocations = carbonAllocations;
			PreviousCarbonAllocations = previousCarbonAllocations;
		}

		[ProtoMember(1)]
		[DataMember]
		public Guid ResourceId { get; private set; }

		/// <summary>
		/// OverwriteList makes protobuf-net replace the default empty array rather than append to
		/// it. The constructor stores the arrays as given, so a null argument leaves the property
		/// null.
		/// </summary>
		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public CarbonProfileAllocationDto[] CarbonAllocations { get; private set; } = Array.Empty<CarbonProfileAllocationDto>();

		[ProtoMember(3, OverwriteList = true)]
		[DataMember]
		public CarbonProfileAllocationDto[] PreviousCarbonAllocations { get; private set; } = Array.Empty<CarbonProfileAllocationDto>();
	}
}
