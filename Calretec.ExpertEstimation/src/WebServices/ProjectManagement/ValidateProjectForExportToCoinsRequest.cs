/*
 * Request pairing a project Guid with a CoinsExportValidationDto, on protobuf tags 1 and 2.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class ValidateProjectForExportToCoinsRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid ProjectId { get; set; }

		/// <summary>
		/// No initializer is given, so this is null unless the sender sets it.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public CoinsExportValidationDto ValidationDto { get; set; }
	}
}
