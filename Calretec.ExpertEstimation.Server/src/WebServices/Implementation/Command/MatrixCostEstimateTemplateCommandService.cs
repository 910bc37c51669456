/*
 * Runs matrix cost estimate template commands as a thin web-service layer over four domain
 * services. Each method reads the project id from the current context and passes it, with the
 * request's matrix id and payload, to a creation, deletion or update service. That call runs
 * inside the inherited ExecuteWork, whose base class holds the unit-of-work factory and lock
 * manager. Results are wrapped in response objects and copied to lists where a sequence comes
 * back.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Server.WebServices.Implementation.Command;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
	/// <summary>
	/// Holds no mutable state: every field is set once in the constructor, so each call stands on
	/// its own.
	/// </summary>
	public class MatrixCostEstimateTemplateCommandService : CommandServiceBase, IMatrixCostEstimateTemplateCommandService
	{
		/// <summary>
		/// Supplies the project id for every operation, so the project comes from the context
		/// rather than from the request.
		/// </summary>
		private readonly ICurrentContext _currentContext;
		private readonly IMatrixCostEstimateTemplateCreationDomainService _creationService;
		private readonly IMatrixCostEstimateTemplateDeletionDomainService _deletionService;
		private readonly IMatrixCostEstimateTemplateUpdateDomainService _updateService;
		private readonly IMatrixCostEstimateTemplateDtoDomainService _dtoService;

		/// <summary>
		/// The unit-of-work factory and lock manager go only to the base class; this class keeps
		/// the context and the domain services.
		/// </summary>
		public MatrixCostEstimateTemplateCommandService(
			Func<IUnitOfWork> unitOfWorkFactory,
			ILockManager lockManager,
			ICurrentContext currentContext,
			IMatrixCostEstimateTemplateCreationDomainService creationService,
			IMatrixCostEstimateTemplateDeletionDomainService deletionService,
			IMatrixCostEstimateTemplateUpdateDomainService updateService,
			IMatrixCostEstimateTemplateDtoDomainService dtoService) : base(unitOfWorkFactory, lockManager)
		{
			_currentContext = currentContext;
			_creationService = creationService;
			_deletionService = deletionService;
			_updateService = updateService;
			_dtoService = dtoService;
		}

		public AddMatrixCostEstimateTemplateResponse AddMatrixCostEstimateTemplate(AddMatrixCostEstimateTemplateRequest request)
		{
			// Creation and DTO conversion run inside one ExecuteWork call, so the new template is
			// converted before the work returns. The (string)null cast gives the null argument the
			// static type string for overload resolution.
			return new AddMatrixCostEstimateTemplateResponse
			{
				MatrixCostEstimateTemplate = ExecuteWork(() =>
				_dtoService.ToDto(_creationService.Create(_currentContext.ProjectId, request.MatrixId, request.DefaultEstimateMode, (string)null))),
			};
		}

		public RemoveMatrixCostEstimateTemplatesResponse RemoveMatrixCostEstimateTemplates(RemoveMatrixCostEstimateTemplatesRequest request)
		{
			// ToList is applied to the value ExecuteWork returns, so the response carries a list
			// of what the deletion service yielded for the given ids.
			return new RemoveMatrixCostEstimateTemplatesResponse
			{
				MatrixCostEstimateTemplate = ExecuteWork(() =>
				_deletionService.DeleteMatrixCostEstimateTemplates(_currentContext.ProjectId, request.MatrixId,
					request.MatrixCostEstimateTemplateIds)).ToList(),
			};
		}

		public UpdateMatrixCostEstimateTemplateFieldsResponse UpdateMatrixCostEstimateTemplateFields(
			UpdateMatrixCostEstimateTemplateFieldsRequest request)
		{
			// Unlike the other methods, this builds no response itself. The request is turned into
			// a domain request with the current context inside the work, and the update service's
			// result is the response.
			return ExecuteWork(() => _updateService.UpdateFields(request.CreateRequest(_currentContext)));
		}

		public UpdateMatrixCostEstimateTemplateNameResponse UpdateMatrixCostEstimateTemplateName(
			UpdateMatrixCostEstimateTemplateNameRequest request)
		{
			// Renames arrive as a batch of update requests for one matrix, and the returned names
			// are copied to a list.
			return new UpdateMatrixCostEstimateTemplateNameResponse
			{
				MatrixCostEstimateTemplateName = ExecuteWork(() =>
				_updateService.UpdateName(_currentContext.ProjectId, request.MatrixId, request.UpdateRequests)).ToList()
			};
		}

		public ReInsertMatrixCostEstimateTemplatesResponse ReInsertMatrixCostEstimateTemplates(
			ReInsertMatrixCostEstimateTemplatesRequest request)
		{
			// Re-insertion goes through the creation service with the request's items.
			return new ReInsertMatrixCostEstimateTemplatesResponse
			{
				MatrixCostEstimateTemplate = ExecuteWork(() =>
				_creationService.ReInsert(_currentContext.ProjectId, request.MatrixId, request.ItemsToAdd)).ToList()
			};
		}

		public UpdateMatrixCostEstimateTemplateQuantitiesResponse UpdateMatrixCostEstimateTemplateQuantities(
			UpdateMatrixCostEstimateTemplateQuantitiesRequest request)
		{
			return new UpdateMatrixCostEstimateTemplateQuantitiesResponse
			{
				MatrixCostEstimateTemplateQuantityUpdate = ExecuteWork(() =>
				_updateService.UpdateQuantity(_currentContext.ProjectId, request.MatrixId, request.UpdateRequests)).ToList()
			};
		}

		public MatrixCostEstimateTemplateRevertQuantitiesResponse RevertQuantities(
			MatrixCostEstimateTemplateRevertQuantitiesRequest request)
		{
			// The revert result is assigned as returned, with no ToList.
			return new MatrixCostEstimateTemplateRevertQuantitiesResponse
			{
				RevertQuantity = ExecuteWork(() =>
				_updateService.RevertQuantities(_currentContext.ProjectId, request.MatrixId, request.RevertRequests))
			};
		}
	}
}
