/*
 * Request holding a single Guid as protobuf tag 1; as a value type it reads as Guid.Empty when
 * unset.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class GetExpertProjectExportOptionsRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid Id { get; set; }
	}
}
