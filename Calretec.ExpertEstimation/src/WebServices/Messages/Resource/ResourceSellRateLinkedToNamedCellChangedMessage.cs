/*
 * Carries, for one project, the Excel cell that each resource's sell rate is linked to, keyed by
 * resource Guid.
 */
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
	[DataContract, ProtoContract]
	public sealed class ResourceSellRateLinkedToNamedCellChangedMessage : ProjectScopedMessage
	{
		[DataMember, ProtoMember(1, OverwriteList = true)]
		public Dictionary<Guid, ExcelCellIdentifier> ResourceSellRateExcelCellIdentifiers { get; set; } = new Dictionary<Guid, ExcelCellIdentifier>();

		public ResourceSellRateLinkedToNamedCellChangedMessage()
			: base(Guid.Empty)
		{ }

		/// <summary>
		/// The dictionary passed in becomes the property itself, not a copy, so the caller and the
		/// message share one instance.
		/// </summary>
		public ResourceSellRateLinkedToNamedCellChangedMessage(Guid projectId, Dictionary<Guid, ExcelCellIdentifier> resourceExcelCellIdentifiers)
			: base(projectId)
		{
			ResourceSellRateExcelCellIdentifiers = resourceExcelCellIdentifiers;
		}
	}
}
