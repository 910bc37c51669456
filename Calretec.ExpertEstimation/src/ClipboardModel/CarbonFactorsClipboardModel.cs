namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    /// <summary>
    /// Clipboard payload holding carbon factors copied from a project, tagged with the source
    /// project.
    /// </summary>
    [Serializable]
	[ProtoContract]
	[DataContract]
	public sealed class CarbonFactorsClipboardModel : IAmAClipboardModel
	{
		// ReSharper disable once UnusedMember.Local
		private CarbonFactorsClipboardModel()
		{
		}

		public CarbonFactorsClipboardModel(Guid projectId, CarbonFactorClipboardModel[] factors)
		{
			ProjectId = projectId;
			Factors = factors ?? Array.Empty<CarbonFactorClipboardModel>();
		}

		[ProtoMember(1)]
		[DataMember]
		public Guid ProjectId { get; private set; }

		[ProtoMember(2)]
		[DataMember]
		public CarbonFactorClipboardModel[] Factors { get; private set; } = Array.Empty<CarbonFactorClipboardModel>();
	}
}
