/*
 * Defines the WCF command contract for carbon profiles, named CarbonProfileCommand: adding,
 * removing and reinserting profiles, field updates, paste with undo, and saving factors, with each
 * operation serialized by protobuf-net through ProtoBehavior.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using System.ServiceModel;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
	[ProtoContract]
	[ServiceContract(Name = "CarbonProfileCommand")]
	public interface ICarbonProfileCommandService
	{
		[OperationContract]
		[ProtoBehavior]
		AddCarbonProfileResponse AddProfile(AddCarbonProfileRequest request);

		[OperationContract]
		[ProtoBehavior]
		RemoveCarbonProfileResponse RemoveProfile(RemoveCarbonProfileRequest request);

		[OperationContract]
		[ProtoBehavior]
		ReInsertCarbonProfileResponse ReInsertProfile(ReInsertCarbonProfileRequest request);

		/// <summary>
		/// Field updates and factor saves return shared response types rather than types specific
		/// to carbon profiles.
		/// </summary>
		[OperationContract]
		[ProtoBehavior]
		StandardResponse UpdateFields(UpdateCarbonProfileFieldsRequest request);

		/// <summary>
		/// Paste returns the same response type as ReInsertProfile.
		/// </summary>
		[OperationContract]
		[ProtoBehavior]
		ReInsertCarbonProfileResponse Paste(PasteCarbonProfilesRequest request);

		[OperationContract]
		[ProtoBehavior]
		UndoPasteCarbonProfileResponse UndoPaste(UndoPasteCarbonProfilesRequest request);

		[OperationContract]
		[ProtoBehavior]
		SaveResponse SaveFactors(SaveCarbonFactorsRequest request);
	}
}
