namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
    using Calretec.ExpertEstimation.Interfaces;

    using ProtoBuf;

    /// <summary>
    /// A carbon profile on the clipboard. Its factor values are keyed by factor name, not id, so
    /// they can be matched to the factors of the project they are pasted into.
    /// </summary>
    [Serializable]
	[ProtoContract]
	[DataContract]
	public sealed class CarbonProfileClipboardModel : ICarbonProfileBase
	{
		// ReSharper disable once UnusedMember.Local
		private CarbonProfileClipboardModel()
		{
		}

		public CarbonProfileClipboardModel(Guid id, string name, string description, string unit, string category, string notes, Dictionary<string, decimal?> factorsValues)
		{
			this.Id = id;
			this.Name = name;
			this.Description = description;
			this.Unit = unit;
			this.Category = category;
			this.Notes = notes;
			this.FactorsValues = factorsValues ?? new Dictionary<string, decimal?>();
		}

		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; private set; }

		[ProtoMember(2)]
		[DataMember]
		public string Name { get; private set; }

		[ProtoMember(3)]
		[DataMember]
		public string Description { get; private set; }

		[ProtoMember(4)]
		[DataMember]
		public string Unit { get; private set; }

		[ProtoMember(5)]
		[DataMember]
		public string Category { get; private set; }

		[ProtoMember(6)]
		[DataMember]
		public string Notes { get; private set; }

		/// <summary>
		/// Factor value by factor name.
		/// </summary>
		[ProtoMember(7)]
		[DataMember]
		public Dictionary<string, decimal?> FactorsValues { get; private set; } = new Dictionary<string, decimal?>();

		/// <summary>
		/// Gives the profile a new id, such as the one its pasted allocations were remapped to.
		/// </summary>
		public void SetId(Guid id)
		{
			this.Id = id;
		}

		/// <summary>
		/// Copies the profile, naming each factor value by its factor. A value whose factor is not
		/// in factorsById is left out.
		/// </summary>
		public static CarbonProfileClipboardModel Create(CarbonProfileDto profile, IReadOnlyDictionary<Guid, ICarbonFactor> factorsById)
		{
			if (profile == null)
			{
				throw new ArgumentNullException(nameof(profile));
			}

			var factorsValues = new Dictionary<string, decimal?>();
			foreach (var factorValue in profile.FactorValues)
			{
				if (factorsById.TryGetValue(factorValue.CarbonFactorId, out var factor))
				{
					factorsValues[factor.Name] = factorValue.Value;
				}
			}

			return new CarbonProfileClipboardModel(profile.Id, profile.Name, profile.Description, profile.Unit, profile.Category, profile.Notes, factorsValues);
		}
	}
}
