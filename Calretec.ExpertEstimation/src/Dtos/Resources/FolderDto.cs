/*
 * Serializable folder record behind IResourceFolder. It holds id, name, parent and project ids,
 * and four nullable margin percentages: direct, overhead, and their escalation forms. ParentId and
 * ProjectId are non-nullable Guids, so an unset value reads as Guid.Empty, not null.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	public class FolderDto : IResourceFolder
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Name { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public Guid ParentId { get; set; }

		/// <summary>
		/// Null and zero are separate states for each of the four percentages, and the nullable
		/// type keeps them apart.
		/// </summary>
		[ProtoMember(4)]
		[DataMember]
		public decimal? DirectMarginPercentage { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public decimal? OverheadMarginPercentage { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public decimal? DirectEscalationMarginPercentage { get; set; }

		[ProtoMember(7)]
		[DataMember]
		public decimal? OverheadEscalationMarginPercentage { get; set; }

		[ProtoMember(8)]
		[DataMember]
		public Guid ProjectId { get; set; }
	}
}
