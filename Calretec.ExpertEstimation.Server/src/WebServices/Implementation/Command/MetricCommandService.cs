/*
 * Runs metric commands for the current project as a pass-through web-service layer. Each method
 * hands the project id from the current context, plus one part of the request, to a creation,
 * update or deletion domain service inside the inherited ExecuteWork. The domain service's return
 * value is the response itself, so no mapping or list copying happens here.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
	/// <summary>
	/// Adds, reinserts and pastes share the creation service; the five field updates and the
	/// calculation-sheet update share the update service.
	/// </summary>
	public class MetricCommandService : CommandServiceBase, IMetricCommandService
	{
		private readonly ICurrentContext _currentContext;
		private readonly IMetricCreationDomainService _creationDomainService;
		private readonly IMetricUpdateDomainService _updateDomainService;
		private readonly IMetricDeletionDomainService _deletionDomainService;

		public MetricCommandService(
			Func<IUnitOfWork> unitOfWorkFactory,
			ICurrentContext currentContext,
			ILockManager lockManager,
			IMetricCreationDomainService creationDomainService,
			IMetricUpdateDomainService updateDomainService,
			IMetricDeletionDomainService deletionDomainService) : base(unitOfWorkFactory, lockManager)
		{
			_currentContext = currentContext;
			_creationDomainService = creationDomainService;
			_updateDomainService = updateDomainService;
			_deletionDomainService = deletionDomainService;
		}

		/// <summary>
		/// The new metric is the only part of the request that is used; the project comes from the
		/// context.
		/// </summary>
		public AddMetricResponse AddMetric(AddMetricRequest request)
		{
			return ExecuteWork(() =>
				_creationDomainService.AddMetric(_currentContext.ProjectId, request.NewMetric));
		}

		/// <summary>
		/// Only request.Ids is forwarded; any handling of unknown or repeated ids is left to the
		/// deletion service.
		/// </summary>
		public RemoveMetricsResponse RemoveMetrics(RemoveMetricsRequest request)
		{
			return ExecuteWork(() =>
				_deletionDomainService.RemoveMetrics(_currentContext.ProjectId, request.Ids));
		}

		/// <summary>
		/// Reinsert goes through the creation service, not the update service, with the metrics
		/// carried in the request.
		/// </summary>
		public ReinsertMetricsResponse ReinsertMetrics(ReinsertMetricsRequest request)
		{
			return ExecuteWork(() =>
				_creationDomainService.ReinsertMetrics(_currentContext.ProjectId, request.MetricsToReinsert));
		}

		public UpdateMetricNamesResponse UpdateMetricNames(UpdateMetricNameRequest request)
		{
			// This and the four field updates below each forward request.Requests, a batch, so one
			// call can change several metrics.
			return ExecuteWork(() => _updateDomainService.UpdateMetricNames(_currentContext.ProjectId, request.Requests));
		}

		public UpdateMetricDescriptionsResponse UpdateMetricDescriptions(UpdateDescriptionRequest request)
		{
			return ExecuteWork(() => _updateDomainService.UpdateMetricDescriptions(_currentContext.ProjectId, request.Requests));
		}

		public UpdateMetricMinimumsResponse UpdateMetricMinimums(UpdateMinimumRequest request)
		{
			return ExecuteWork(() => _updateDomainService.UpdateMetricMinimums(_currentContext.ProjectId, request.Requests));
		}

		public UpdateMetricMaximumsResponse UpdateMetricMaximums(UpdateMaximumRequest request)
		{
			return ExecuteWork(() => _updateDomainService.UpdateMetricMaximums(_currentContext.ProjectId, request.Requests));
		}

		public UpdateMetricResultTypeResponse UpdateMetricResultTypes(UpdateResultTypeRequest request)
		{
			return ExecuteWork(() => _updateDomainService.UpdateMetricResultTypes(_currentContext.ProjectId, request.Requests));
		}

		public UpdateMetricCalculationSheetResponse UpdateMetricCalculationSheet(UpdateMetricCalculationSheetRequest request)
		{
			// Unlike the batched updates, this targets a single metric by MetricId and passes that
			// metric's calculation sheet.
			return ExecuteWork(() => _updateDomainService.UpdateMetricCalculationSheet(_currentContext.ProjectId, request.MetricId, request.MetricCalculationSheet));
		}

		public PasteMetricsResponse PasteMetrics(PasteMetricsRequest request)
		{
			// Pasting is routed to the creation service with the request's paste entries.
			return ExecuteWork(() => _creationDomainService.PasteMetrics(_currentContext.ProjectId, request.MetricsPasteRequests));
		}
	}
}
