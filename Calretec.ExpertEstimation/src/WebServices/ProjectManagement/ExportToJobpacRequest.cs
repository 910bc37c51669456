/*
 * Request pairing a project Guid with a JobpacExportDto, on protobuf tags 1 and 2.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class ExportToJobpacRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid ProjectId { get; set; }

		/// <summary>
		/// No initializer is given, so this is null unless set.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public JobpacExportDto Dto { get; set; }
	}
}
