namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using Calretec.ExpertEstimation.Interfaces;

    using ProtoBuf;

    /// <summary>
    /// A resource's allocation to a carbon profile on the clipboard. The profile name travels with
    /// the id, so the allocation can be mapped by name in a project where the id is unknown.
    /// </summary>
    [Serializable]
	[ProtoContract]
	[DataContract]
	public sealed class CarbonProfileAllocationClipboardModel : ICarbonProfileAllocation
	{
		// ReSharper disable once UnusedMember.Local
		private CarbonProfileAllocationClipboardModel()
		{
		}

		public CarbonProfileAllocationClipboardModel(Guid carbonProfileId, string carbonProfileName, decimal? multiplier)
		{
			this.CarbonProfileId = carbonProfileId;
			this.CarbonProfileName = carbonProfileName;
			this.Multiplier = multiplier;
		}

		[ProtoMember(1)]
		[DataMember]
		public Guid CarbonProfileId { get; private set; }

		[ProtoMember(2)]
		[DataMember]
		public string CarbonProfileName { get; private set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal? Multiplier { get; private set; }

		/// <summary>
		/// Copies the allocations with the names of their profiles. An allocation whose profile is
		/// not in carbonProfilesById keeps an empty name. A null array gives an empty one.
		/// </summary>
		public static CarbonProfileAllocationClipboardModel[] Create(ICarbonProfileAllocation[] allocations, IDictionary<Guid, ICarbonProfile> carbonProfilesById)
		{
			if (allocations == null)
			{
				return Array.Empty<CarbonProfileAllocationClipboardModel>();
			}

			return allocations
				.Select(item => new CarbonProfileAllocationClipboardModel(
					item.CarbonProfileId,
					carbonProfilesById != null && carbonProfilesById.TryGetValue(item.CarbonProfileId, out var profile) ? profile.Name : string.Empty,
					item.Multiplier))
				.ToArray();
		}
	}
}
