/*
 * Exposes write operations on quotation comparisons and their quoters as a service endpoint. Each
 * method reads the project id from the injected current context and delegates to a creation,
 * update, deletion, cloning or quoter-update domain service. Every domain call runs through
 * ExecuteWork from the base class, which also receives the unit-of-work factory and lock manager.
 * The two removal operations first read the project's locks to gather record ids held under other
 * lock scopes, then pass those ids to the deletion service.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Autofac;
using Autofac.Integration.Wcf;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
	public partial class QuotationCommandService : CommandServiceBase, IQuotationCommandService
	{
		/// <summary>
		/// The project every operation acts on comes from here, never from the request body;
		/// AutoCreateResource also takes the client id from it.
		/// </summary>
		private readonly ICurrentContext _currentContext;
		private readonly IQuotationComparisonCreateDomainService _creationService;
		private readonly IQuotationComparisonUpdateDomainService _updateService;
		private readonly IQuotationComparisonDeletionDomainService _deletionService;
		private readonly IQuotationComparisonQuoterUpdateDomainService _quotationComparisonQuoterUpdateDomainService;

		/// <summary>
		/// The unit-of-work factory and lock manager are handed to the base class, which supplies
		/// ExecuteWork and the LockManager property used below.
		/// </summary>
		public QuotationCommandService(
			Func<IUnitOfWork> unitOfWorkFactory,
			ICurrentContext currentContext,
			IQuotationComparisonCreateDomainService creationService,
			IQuotationComparisonUpdateDomainService updateService,
			IQuotationComparisonDeletionDomainService deletionService,
			IQuotationComparisonQuoterUpdateDomainService quotationComparisonQuoterUpdateDomainService,
			IQuotationCloningDomainService cloningService, 
			Domain.Locking.ILockManager lockManager)
			:
			base(unitOfWorkFactory, lockManager)
		{
			_currentContext = currentContext;
			_creationService = creationService;
			_updateService = updateService;
			_deletionService = deletionService;
			_quotationComparisonQuoterUpdateDomainService = quotationComparisonQuoterUpdateDomainService;
			_cloningService = cloningService;

		}

		/// <summary>
		/// Unlike the other operations, this one wraps the domain result into the response itself
		/// rather than returning a response built by the domain service.
		/// </summary>
		public CreateQuotationComparisonResponse CreateQuotationComparison(CreateQuotationComparisonRequest request)
		{
			var newComparison = ExecuteWork(() => _creationService.CreateComparison(_currentContext.ProjectId));
			return new CreateQuotationComparisonResponse { NewComparison = newComparison };
		}

		public DeleteQuotationComparisonsResponse DeleteQuotationComparisons(DeleteQuotationComparisonsRequest request)
		{
			// Keeps the record ids of project locks whose scope differs from the caller's. For
			// example, with locks on record 7 under scope A and record 9 under scope B, and a
			// request scope of A, lockIds is [9]. ToArray takes this snapshot before the work
			// starts; without it the query would be deferred and would only run inside the
			// deletion call.
			var lockIds = LockManager.GetLocksForProject(_currentContext.ProjectId)
				.Where(l => l.LockScope != request.Lockscope)
				.Select(l => l.RecordId)
				.ToArray();

			// The lock query above runs outside ExecuteWork, so only the deletion itself goes
			// through the base class's work wrapper.
			return ExecuteWork(() => _deletionService.DeleteQuotationComparisons(_currentContext.ProjectId, request.ComparisonsToDelete, lockIds));
		}

		public ReinsertQuotationComparisonsResponse ReInsertQuotationComparisons(ReinsertQuotationComparisonsRequest request)
		{
			// Takes the comparisons supplied in the request and passes them to the creation
			// service together with the current project.
			return ExecuteWork(() => _creationService.ReinsertQuotationComparisons(_currentContext.ProjectId, request.ComparisonsToReinsert));
		}

		public UpdateQuotationComparisonNameResponse UpdateQuotationComparisonName(UpdateQuotationComparisonNameRequest request)
		{
			return ExecuteWork(() => _updateService.UpdateQuotationComparisonName(_currentContext.ProjectId, request.Request));
		}

		public UpdateQuotationComparisonDescriptionResponse UpdateQuotationComparisonDescription(UpdateQuotationComparisonDescriptionRequest request)
		{
			return ExecuteWork(() => _updateService.UpdateQuotationComparisonDescriptions(_currentContext.ProjectId, request.Requests));
		}

		public UpdateQuotationComparisonsFieldsResponse UpdateQuotationComparisonFields(UpdateQuotationComparisonsFieldsRequest request)
		{
			return ExecuteWork(() => _updateService.UpdateQuotationComparisonFields(_currentContext.ProjectId, request));
		}

		public UpdateQuotationResourcesResponse UpdateQuotationResources(UpdateQuotationResourcesRequest request)
		{
			return ExecuteWork(() => _updateService.UpdateQuotationResources(_currentContext.ProjectId, request.ComparisonId, request.Requests));
		}

		#region Quoter Operations

		/// <summary>
		/// The new quoter belongs to the comparison named in the request, scoped to the current
		/// project.
		/// </summary>
		public AddQuoterResponse AddQuoter(AddQuoterRequest request)
		{
			return ExecuteWork(() => _creationService.CreateQuoter(_currentContext.ProjectId, request.QuotationComparisonId));
		}

		public ReinsertQuotersResponse ReinsertQuoters(ReinsertQuotersRequest request)
		{
			return ExecuteWork(() => _creationService.ReinsertQuoters(_currentContext.ProjectId, request.QuotationComparisonId, request.QuotersToReinsert));
		}

		public UpdateQuoterFieldsResponse UpdateQuoterFields(UpdateQuoterFieldsRequest request)
		{
			return ExecuteWork(() => _updateService.UpdateQuoterFields(_currentContext.ProjectId, request.Requests));
		}

		public UpdateQuoterNameResponse UpdateQuoterName(UpdateQuoterNameRequest request)
		{
			return ExecuteWork(() => _updateService.UpdateQuoterName(_currentContext.ProjectId, request.Requests));
		}

		public UpdateQuoterNotesResponse UpdateQuoterNotes(UpdateQuoterNotesRequest request)
		{
			return ExecuteWork(() => _updateService.UpdateQuoterNotes(_currentContext.ProjectId, request.Requests));
		}

		public UpdateQuoterFactorResponse UpdateQuoterFactor(UpdateQuoterFactorRequest request)
		{
			return ExecuteWork(() => _updateService.UpdateQuoterFactor(_currentContext.ProjectId, request.Requests));
		}

		public AutoCreateResourceResponse AutoCreateResource(AutoCreateResourceRequest request)
		{
			// This is the only operation that forwards the client id. It also passes the request's
			// direct and overhead items, the insert-resources value, the last line number and the
			// lock scope through unchanged.
			return ExecuteWork(() => _updateService.AutoCreateResource(_currentContext.ProjectId, request.QuotationComparisonId, request.DirectItems, request.OverheadItems, request.InsertResources, request.LastLineNumber, request.LockScope, _currentContext.ClientId));
		}


		public CloneQuoterResponse CloneQuoter(CloneQuoterRequest request)
		{
			// Cloning goes to its own domain service rather than the creation service, using the
			// comparison id and the id of the quoter to copy.
			return ExecuteWork(() => _cloningService.CloneQuoter(_currentContext.ProjectId, request.QuotationComparisonId, request.QuoterToCloneId));
		}

		public RemoveQuotersResponse RemoveQuoters(RemoveQuotersRequest request)
		{
			// Uses the same other-scope filter as DeleteQuotationComparisons, this time reading
			// the request's LockScope property.
			var lockIds = LockManager.GetLocksForProject(_currentContext.ProjectId)
				.Where(l => l.LockScope != request.LockScope)
				.Select(l => l.RecordId)
				.ToArray();

			return ExecuteWork(() => _deletionService.RemoveQuoters(_currentContext.ProjectId, request.QuotationComparisonId, request.IdsToRemove, lockIds));
		}

		public UpdateQuotationComparisonQuoteDetailsResponse UpdateQuotationComparisonQuoteDetails(UpdateQuotationComparisonQuoteDetails request)
		{
			// Quote details and quoter selection go to the dedicated quoter-update service, not
			// the general update service.
			return ExecuteWork(() => _quotationComparisonQuoterUpdateDomainService.UpdateQuotationComparisonQuoteDetails(_currentContext.ProjectId, request.QuoteDetails));
		}
		public UpdateSelectedQuoterResponse UpdateSelectedQuoter(UpdateSelectedQuoterRequest request)
		{
			return ExecuteWork(() => _quotationComparisonQuoterUpdateDomainService.UpdateSelectedQuoter(_currentContext.ProjectId, request.QuotationComparisonId, request.QuoterId));
		}

		public UpdateSelectedQuoterConfirmedResponse UpdateSelectedQuoterConfirmed(UpdateSelectedQuoterConfirmedRequest request)
		{
			// Takes the same comparison and quoter ids as UpdateSelectedQuoter but calls a
			// separate domain method.
			return ExecuteWork(() => _quotationComparisonQuoterUpdateDomainService.UpdateSelectedQuoterConfirmed(_currentContext.ProjectId, request.QuotationComparisonId, request.QuoterId));
		}


		#endregion Quoter Operations
	}
}
