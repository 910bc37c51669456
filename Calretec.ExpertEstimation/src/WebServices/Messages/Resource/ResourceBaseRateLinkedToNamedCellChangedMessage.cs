/*
 * Carries, for one project, the Excel cell that each resource's base rate is linked to, as a map
 * from resource Guid to ExcelCellIdentifier.
 */
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
	[DataContract, ProtoContract]
	public sealed class ResourceBaseRateLinkedToNamedCellChangedMessage : ProjectScopedMessage
	{
		/// <summary>
		/// OverwriteList makes protobuf-net replace the initial empty dictionary; the
		/// ExcelCellIdentifier values have to be serializable by the same serializers for the
		/// message to round-trip.
		/// </summary>
		[DataMember, ProtoMember(1, OverwriteList = true)]
		public Dictionary<Guid, ExcelCellIdentifier> ResourceBaseRateExcelCellIdentifiers { get; set; } = new Dictionary<Guid, ExcelCellIdentifier>();

		public ResourceBaseRateLinkedToNamedCellChangedMessage()
			: base(Guid.Empty)
		{ }

		public ResourceBaseRateLinkedToNamedCellChangedMessage(Guid projectId, Dictionary<Guid, ExcelCellIdentifier> resourceBaseRateExcelCellIdentifiers)
			: base(projectId)
		{
			ResourceBaseRateExcelCellIdentifiers = resourceBaseRateExcelCellIdentifiers;
		}
	}
}
