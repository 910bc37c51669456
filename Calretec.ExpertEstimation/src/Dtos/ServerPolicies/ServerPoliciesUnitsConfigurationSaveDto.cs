/*
 * Carries a units policy configuration to be saved and reports the outcome of the save. Success is
 * computed from ReasonsWhySaveWasRejected rather than stored, so it is excluded from protobuf and
 * has no DataMember. A save counts as successful when that list is null or empty.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ServerPolicies
{
	[ProtoContract]
	[DataContract]
	public class ServerPoliciesSaveRequest : IRequest, IRequestResponse
	{
		public ServerPoliciesSaveRequest()
		{
			// A new request always carries a units configuration, even an empty one.
			UnitsConfiguration = new ServerPoliciesUnitsConfigurationDto();
		}

		[ProtoMember(1)]
		[DataMember]
		public ServerPoliciesUnitsConfigurationDto UnitsConfiguration { get; set; }
	}

	[ProtoContract]
	[DataContract]
	public class ServerPoliciesSaveResponse : ISaveResponse
	{
		[ProtoIgnore]
		public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

		[ProtoMember(1)]
		[DataMember]
		public bool ConfigurationSaved { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string ResponseMessage { get; set; }

		[ProtoMember(100)]
		[DataMember]
		public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
	}
}
