/*
 * Handles carbon profile commands by forwarding each request to a creation, deletion or update
 * domain service, always scoped to the project id read from the current context rather than any
 * project id in the request. Every method runs its domain call through ExecuteWork from
 * CommandServiceBase, which is built from the unit-of-work factory and lock manager given to the
 * constructor. Apart from the injected services, the class keeps no state between calls.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
	public sealed partial class CarbonProfileCommandService : CommandServiceBase, ICarbonProfileCommandService
	{
		/// <summary>
		/// Read on every call, so each request is scoped to whatever project the context reports at
		/// that moment.
		/// </summary>
		private readonly ICurrentContext _currentContext;

		public CarbonProfileCommandService(Func<IUnitOfWork> unitOfWork, ICurrentContext currentContext, ILockManager lockManager, ICarbonProfileCreationDomainService carbonProfileCreationDomainService, ICarbonProfileDeletionDomainService carbonProfileDeletionDomainService, ICarbonProfileUpdateDomainService carbonProfileUpdateDomainService)

			: base(unitOfWork, lockManager)
		{
			_currentContext = currentContext;
			_carbonProfileCreationDomainService = carbonProfileCreationDomainService;
			_carbonProfileDeletionDomainService = carbonProfileDeletionDomainService;
			_carbonProfileUpdateDomainService = carbonProfileUpdateDomainService;
		}

		public AddCarbonProfileResponse AddProfile(AddCarbonProfileRequest request)
		{
			// The request is not read; a new profile is created for the current project, and the
			// domain result is returned as the response.
			return ExecuteWork(() => _carbonProfileCreationDomainService.Create(_currentContext.ProjectId));
		}

		public RemoveCarbonProfileResponse RemoveProfile(RemoveCarbonProfileRequest request)
		{
			return ExecuteWork(() => _carbonProfileDeletionDomainService.Delete(_currentContext.ProjectId, request.Ids, request.ConfirmDeleteIfInUse));
		}

		public ReInsertCarbonProfileResponse ReInsertProfile(ReInsertCarbonProfileRequest request)
		{
			// Unlike the other methods, this one wraps the domain result in a new
			// ReInsertCarbonProfileResponse, and it does so inside the ExecuteWork lambda.
			return ExecuteWork(() => new ReInsertCarbonProfileResponse(_carbonProfileCreationDomainService.ReInsert(_currentContext.ProjectId, request.Profiles, request.Factors, request.RemovedResourceAllocations)));
		}

		public StandardResponse UpdateFields(UpdateCarbonProfileFieldsRequest request)
		{
			// The update service receives the whole request, not just its field values.
			return ExecuteWork(() => _carbonProfileUpdateDomainService.UpdateFields(_currentContext.ProjectId, request));
		}
		public ReInsertCarbonProfileResponse Paste(PasteCarbonProfilesRequest request)
		{
			return ExecuteWork(() => _carbonProfileCreationDomainService.Paste(_currentContext.ProjectId, request));
		}
		public UndoPasteCarbonProfileResponse UndoPaste(UndoPasteCarbonProfilesRequest request)
		{
			return ExecuteWork(() => _carbonProfileCreationDomainService.UndoPaste(_currentContext.ProjectId, request));
		}

		public SaveResponse SaveFactors(SaveCarbonFactorsRequest request)
		{
			return ExecuteWork(() => _carbonProfileUpdateDomainService.UpdateFactors(_currentContext.ProjectId, request.Factors));
		}
	}
}
