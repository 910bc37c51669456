namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Runtime.Serialization;

    using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
    using Calretec.ExpertEstimation.Interfaces;

    using ProtoBuf;

    /// <summary>
    /// A carbon factor on the clipboard. Factors are matched by name when pasted, so a factor whose
    /// name already exists in the target project is not added again.
    /// </summary>
    [Serializable]
	[ProtoContract]
	[DataContract]
	public sealed class CarbonFactorClipboardModel : ICarbonFactor
	{
		// ReSharper disable once UnusedMember.Local
		private CarbonFactorClipboardModel()
		{
		}

		public CarbonFactorClipboardModel(Guid id, string name, string description, string unit, string grouping)
		{
			this.Id = id;
			this.Name = name;
			this.Description = description;
			this.Unit = unit;
			this.Grouping = grouping;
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
		public string Grouping { get; private set; }

		public static CarbonFactorClipboardModel Create(CarbonFactorDto factor)
		{
			if (factor == null)
			{
				throw new ArgumentNullException(nameof(factor));
			}

			return new CarbonFactorClipboardModel(factor.Id, factor.Name, factor.Description, factor.Unit, factor.Grouping);
		}
	}
}
