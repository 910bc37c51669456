/*
 * Defines the WCF query contract for carbon profiles, named CarbonProfileQueryService, returning
 * profiles for either a profile request or a by-id request in one response type.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles.Query;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
	[ProtoContract]
	[ServiceContract(Name = "CarbonProfileQueryService")]
	public interface ICarbonProfileQueryService
	{
		[OperationContract]
		[ProtoBehavior]
		CarbonProfileResponse GetProfiles(CarbonProfileRequest request);
		[OperationContract]
		[ProtoBehavior]
		CarbonProfileResponse GetProfilesById(ByIdRequest byIdRequest);
	}
}
