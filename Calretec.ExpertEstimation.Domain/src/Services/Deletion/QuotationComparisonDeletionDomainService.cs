/*
 * Deletes whole quotation comparisons, or chosen quoters within one comparison, for a project, but
 * only once validation finds no reason to refuse. Both public operations load the project's
 * comparisons for write through the controller service and the shared unit of work, then run
 * GetValidationFailureMessages. If it returns any message, that message goes back to the caller as
 * a rejection and nothing is removed. On success the removed items are turned into reinsert models
 * and returned in the response. Quoter removal also raises a QuoteComparisonQuotersRemoved fact,
 * while comparison deletion clears the comparison link on every resource it covered in the
 * resource schedule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Exceptions.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
	/// <summary>
	/// The base class holds the unit of work given to the constructor, and both public methods pass
	/// it to GetForWrite.
	/// </summary>
	public class QuotationComparisonDeletionDomainService : DomainServiceThatWritesAggregates, IQuotationComparisonDeletionDomainService
	{
		private readonly IResourceScheduleRepository _resourceRepository;
		private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;

		private const string QuotationComparisonNotFoundErrorMessage =
			"The Quotation Comparison with Id {0} could not be found.";

		private const string QuotationComparisonQuoterLockedErrorMessage =
			"The Quoter '{0}' in Quotation Comparison '{1}' is currently being edited and cannot be deleted.";

		private const string QuotationComparisonResourcesLockedErrorMessage =
			"The Quotation Comparison '{0}' cannot be deleted because the Resources are being edited.";

		private const string QuotationComparisonQuoterToBeDeletedIsSelectedErrorMessage =
			"The Quoter '{0}' for the Quotation Comparison '{1}' cannot be deleted because it is current the Selected Quoter.";

		/// <summary>
		/// Unlike the other two-argument templates, {0} here is the comparison name and {1} the
		/// quoter name, which matches the FormatWith call below.
		/// </summary>
		private const string QuotationComparisonNonOriginalValuesQuoterSelectedWhenDeletingComparisonErrorMessage =
			"Unable to delete the Quotation Comparison '{0}', as the Selected Quoter ('{1}') is not the Original Values Quoter.";

		private const string QuotationComparisonQuoterIdNotFound =
			"The Quoter Id '{0}' was not found on the provided Quotation Comparisons and cannot be deleted.";

		private const string QuotationComparisonQuoterToBeDeletedIsUsedAsRateSource =
			"The Quoter '{0}' for the Quotation Comparison '{1}' cannot be deleted because it is referenced in other Quotes as a Rate Source.";

		public QuotationComparisonDeletionDomainService(
			IResourceScheduleRepository resourceRepository,
			IQuotationComparisonControllerService quotationComparisonControllerService,
			IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
			_resourceRepository = resourceRepository;
			_quotationComparisonControllerService = quotationComparisonControllerService;
		}

		public RemoveQuotersResponse RemoveQuoters(Guid projectId, Guid quotationComparisonId,
			List<Guid> quoterIdsToRemove, Guid[] lockIds)
		{
			// An empty list throws as a caller error instead of being reported as a rejection
			// reason like the checks below.
			if (quoterIdsToRemove.None())
			{
				throw new QuotationComparisonNoQuotersToRemoveException();
			}

			var response = new RemoveQuotersResponse();
			var quotationComparisons = _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);
			var quotationComparison = quotationComparisons.FirstOrDefault(i => i.Id == quotationComparisonId);
			if (quotationComparison == null)
			{
				// A missing comparison replaces the rejection list with this single message, and
				// validation does not run.
				response.ReasonsWhyDeleteWasRejected = new List<string>
				{
					QuotationComparisonNotFoundErrorMessage.FormatWith(quotationComparisonId)
				};

				return response;
			}

			// Validation covers only the target comparison. AddRange consumes the lazy iterator,
			// so every message is collected before the Any check.
			var validationErrors = GetValidationFailureMessages(lockIds, new[] { quotationComparison }, quoterIdsToRemove);
			response.ReasonsWhyDeleteWasRejected.AddRange(validationErrors);
			if (response.ReasonsWhyDeleteWasRejected.Any())
			{
				return response;
			}

			var reinsertModel = new List<global::Calretec.ExpertEstimation.ReInsert.QuotationComparisonQuoterReinsertModel>();
			var quotersRemoved = new List<IQuotationComparisonQuoterDomainModel>();
			// Each reinsert model is built before RemoveQuoter takes the quoter out, so it
			// captures the quoter as it was. Validation has already rejected any id not found in
			// this comparison.
			quoterIdsToRemove.ForEach(quoterId =>
			{
				var quoterToRemove = quotationComparison.QuoterList.Quoters.FirstOrDefault(i => i.Id == quoterId);
				if (quoterToRemove == null)
				{
					throw new QuotationComparisonQuoterNotFoundException(quoterId, quotationComparison.Name);
				}

				quotersRemoved.Add(quoterToRemove);
				reinsertModel.Add(QuotationComparisonQuoterTranslation.ToReinsertModel(quoterToRemove));
				quotationComparison.QuoterList.RemoveQuoter(projectId, quoterId, quotationComparison.Name);
				// Rewrites lines in the remaining quoters that still point at the removed quoter.
				RemoveQuoteReferences(projectId, quotationComparison, quoterToRemove.Id);
			});

			response.ReInsertModels = reinsertModel;

			DomainFacts.Raise(new QuoteComparisonQuotersRemoved(projectId, quotationComparisonId, quotersRemoved.ToArray()));

			return response;
		}

		/// <summary>
		/// Finds every other quoter in the comparison whose quote lines have QuoterId equal to the
		/// removed quoter, keyed to just those lines. It rewrites each of those lines through
		/// UpdateLine with 0 as the second argument and the owning quoter's id, and carries the
		/// line's currency, factor, tax, comments, allocation and quantity factor over unchanged.
		/// </summary>
		private void RemoveQuoteReferences(Guid projectId, IQuotationComparisonDomainModel comparison,
			Guid referencedQuoterId)
		{
			var quotesReferencingTheQuoterThatWasDeleted = comparison.QuoterList.Quoters
				.Where(quoter => quoter.Id != referencedQuoterId &&
				                 quoter.QuoteLines.Any(ql => ql.QuoterId == referencedQuoterId))
				.ToDictionaryWithCapacity(q => q, v => v.QuoteLines.Where(ql => ql.QuoterId == referencedQuoterId));

			foreach (var quotationComparisonQuoterDomainModelAndQuoteLines in quotesReferencingTheQuoterThatWasDeleted)
			{
				var quoteId = quotationComparisonQuoterDomainModelAndQuoteLines.Key.Id;
				// for each quote line
				foreach (var quoteLine in quotationComparisonQuoterDomainModelAndQuoteLines.Value)
				{
					quoteLine.UpdateLine(projectId, 0, quoteLine.CurrencyCode, quoteLine.Factor, quoteLine.TaxImpost,
						quoteLine.Comments, quoteLine.PercentageAllocated, quoteId, quoteLine.QuantityFactor);
				}
			}
		}

		public DeleteQuotationComparisonsResponse DeleteQuotationComparisons(Guid projectId,
			List<Guid> comparisonIdsToDelete, Guid[] lockIds)
		{
			var comparisons = _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);
			// The schedule is loaded for write because resources are updated after the comparisons
			// are removed.
			var resourceSchedule = _resourceRepository.GetForWrite(projectId, UnitOfWork);

			// Requested ids that match no comparison are dropped here, so they cause neither a
			// rejection nor an error during validation.
			var comparisonsMarkedForDeletion =
				comparisons.Where(comparison => comparisonIdsToDelete.Contains(comparison.Id)).ToArray();

			var response = new DeleteQuotationComparisonsResponse();

			var validationErrors = GetValidationFailureMessages(lockIds, comparisonsMarkedForDeletion);
			response.ReasonsWhyDeleteWasRejected.AddRange(validationErrors);
			if (response.ReasonsWhyDeleteWasRejected.Any())
			{
				return response;
			}

			// remove the comparisons
			var reinsertModel = _quotationComparisonControllerService
				.Remove(projectId, comparisonIdsToDelete.ToArray())
				.Select(comparison =>
				{
					// Select is lazy, so this runs when ToList enumerates the removed comparisons.
					// Each covered resource must exist in the schedule and be a base resource, or
					// the call throws. Otherwise its comparison id is set to null.
					comparison.Resources.ForEach(qr =>
					{
						if (!resourceSchedule.ItemsById.TryGetValue(qr.ResourceId, out var updatableResource))
						{
							throw new ResourceNotFoundException(qr.ResourceId);
						}

						var updatableBaseResource = updatableResource as IUpdatableBaseResource;
						if (updatableBaseResource == null)
						{
							throw new ResourceIsNotBaseResourceException(updatableResource.Name);
						}

						updatableBaseResource.SetQuoteComparisonId(projectId, null, false);
					});

					return comparison.ToReinsertModel();
				})
				.ToList();

			// A fresh response is returned, so it carries only the reinsert models. The rejection
			// list had to be empty to reach this point.
			return new DeleteQuotationComparisonsResponse
			{
				ReInsertModels = reinsertModel
			};
		}

		/// <summary>
		/// Yields one message per problem, lazily. A null quoterIdsToRemove means whole comparisons
		/// are being deleted, and a list means only those quoters are being removed. Lock checks
		/// compare against lockIds: a quoter's own id in both modes, and the comparison's
		/// ResourceLockId in deletion mode only.
		/// </summary>
		private IEnumerable<string> GetValidationFailureMessages(Guid[] lockIds,
			IQuotationComparisonDomainModel[] quotationComparisons, List<Guid> quoterIdsToRemove = null)
		{
			foreach (var quotationComparison in quotationComparisons)
			{
				if (quoterIdsToRemove != null)
				{
					// Ids are gathered across all the given comparisons, but this check sits
					// inside the per-comparison loop. With the single comparison RemoveQuoters
					// passes, each unknown id is reported once.
					var allQuoterIds = quotationComparisons.SelectMany(comparison =>
						comparison.QuoterList.Quoters.Select(quoter => quoter.Id));

					var quotersThatDoNotExist = quoterIdsToRemove.Where(quoterId => !allQuoterIds.Contains(quoterId));
					foreach (var quoterIdThatDoesNotExist in quotersThatDoNotExist)
					{
						yield return QuotationComparisonQuoterIdNotFound.FormatWith(quoterIdThatDoesNotExist);
					}
				}

				foreach (var quoter in quotationComparison.QuoterList.Quoters)
				{
					// if the quoter is locked
					// then validation failure
					if (lockIds.Contains(quoter.Id))
					{
						// In deletion mode every locked quoter blocks the request. In removal mode
						// only a locked quoter that is itself being removed does.
						if (quoterIdsToRemove == null || quoterIdsToRemove.Contains(quoter.Id))
						{
							yield return QuotationComparisonQuoterLockedErrorMessage.FormatWith(quoter.Name,
								quotationComparison.Name);
						}
					}

					// if they are trying to delete a non 'original values' qube and it contains the 'selected quote'
					// then validation failure
					if (quoterIdsToRemove == null)
					{
						// A comparison cannot be deleted while its selected quote belongs to any
						// quoter other than the original values quoter.
						if (quoter.IsOriginalValuesQuoter == false)
						{
							if (quoter.SelectedQuote)
							{
								yield return
									QuotationComparisonNonOriginalValuesQuoterSelectedWhenDeletingComparisonErrorMessage
										.FormatWith(quotationComparison.Name, quoter.Name);
							}
						}
					}

					// if the quoter is currently the selected quoter 
					if (quoterIdsToRemove != null)
					{
						if (quoterIdsToRemove.Contains(quoter.Id) && quoter.SelectedQuote)
						{
							yield return QuotationComparisonQuoterToBeDeletedIsSelectedErrorMessage.FormatWith(quoter.Name,
								quotationComparison.Name);
						}

						// Collects the quoters being removed that this quoter's lines draw rates
						// from, ignoring lines that point at the quoter itself. For example,
						// removing [B] when C has a line with QuoterId B gives {B} minus {C},
						// intersected with {B}, which is {B}. The message then names B, the rate
						// source, and not C, and this holds even if C is also being removed.
						var stillUsedRateSources =
							quoter.QuoteLines.Select(quoteLine => quoteLine.QuoterId)
								.Except(new[] { quoter.Id })
								.Intersect(quoterIdsToRemove)
								.Select(rateSourceQuoterId =>
									quotationComparison.QuoterList.Quoters.SingleOrDefault(quoterListQuoter =>
										quoterListQuoter.Id == rateSourceQuoterId))
								.ToArray();

						foreach (var quoterStillBeingUsed in stillUsedRateSources)
						{
							yield return QuotationComparisonQuoterToBeDeletedIsUsedAsRateSource.FormatWith(quoterStillBeingUsed.Name,
								quotationComparison.Name);
						}
					}
				}

				// if the resource is being edited
				if (quoterIdsToRemove == null && lockIds.Contains(quotationComparison.ResourceLockId))
				{
					// This check runs only when whole comparisons are deleted; quoter removal
					// ignores the resource lock.
					yield return QuotationComparisonResourcesLockedErrorMessage.FormatWith(quotationComparison.Name);
				}
			}
		}
	}
}
