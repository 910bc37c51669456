/*
 * Lookup helpers that find a quotation comparison, a calculation result, a quoter or a quoter
 * result by Guid in a collection, and report a miss with a specific not-found exception. Each
 * lookup comes in two forms: one returns the match or throws, and one returns a bool with the
 * match and an error message as out values. The bool form still throws by default; it returns
 * false only when the caller passes throwException as false. Every lookup uses SingleOrDefault, so
 * two elements with the same id throw InvalidOperationException rather than yielding either one,
 * and a null collection throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Extensions
{
    public static class QuotationComparisonExtensions
    {
        /// <summary>
        /// Despite its name, this returns the single comparison whose Id equals quotationId and
        /// throws QuotationComparisonNotFoundException when there is none.
        /// </summary>
        public static IQuotationComparisonDomainModel TryGetQuotationComparison(
            this IQuotationComparisonDomainModel[] quotationComparisons, Guid quotationId)
        {
            var quotationComparison =
                quotationComparisons.SingleOrDefault(comparison => comparison.Id == quotationId);
            if (quotationComparison == null)
            {
                throw new QuotationComparisonNotFoundException(quotationId);
            }

            return quotationComparison;
        }

        /// <summary>
        /// On a miss the exception is always built so errorMessage gets its Message. With
        /// throwException false the method returns false with a null comparison; a hit returns true
        /// with a null errorMessage.
        /// </summary>
        public static bool TryGetQuotationComparison(
            this IQuotationComparisonDomainModel[] quotationComparisons, Guid quotationId,
            out IQuotationComparisonDomainModel quotationComparison, out string errorMessage, bool throwException = true)
        {
            quotationComparison = quotationComparisons.SingleOrDefault(comparison => comparison.Id == quotationId);
            if (quotationComparison == null)
            {
                var ex = new QuotationComparisonNotFoundException(quotationId);
                errorMessage = ex.Message;
                // With the default of true, a miss still throws, so a false return only ever comes
                // from callers that pass false.
                if (throwException)
                {
                    throw ex;
                }

                return false;
            }

            // errorMessage is an out value, so it must be set on the success path too; null marks
            // "no error".
            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Returns the single calculation result with the given id or throws
        /// QuotationComparisonCalculationResultNotFoundException; results are matched on their own
        /// Id against quotationId.
        /// </summary>
        public static IQuotationComparisonCalculationResultDomainModel TryGetQuotationComparisonCalculationResult(
            this IQuotationComparisonCalculationResultDomainModel[] quotationComparisonCalculationResults,
            Guid quotationId)
        {
            var quotationComparisonCalculationResult =
                quotationComparisonCalculationResults.SingleOrDefault(comparisonResult =>
                    comparisonResult.Id == quotationId);
            if (quotationComparisonCalculationResult == null)
            {
                throw new QuotationComparisonCalculationResultNotFoundException(quotationId);
            }

            return quotationComparisonCalculationResult;
        }

        /// <summary>
        /// Same contract as the bool comparison lookup: the default throwException true throws on a
        /// miss, false returns false with errorMessage holding the exception's message.
        /// </summary>
        public static bool TryGetQuotationComparisonCalculationResult(
            this IQuotationComparisonCalculationResultDomainModel[] quotationComparisonCalculationResults,
            Guid quotationId, out IQuotationComparisonCalculationResultDomainModel quotationComparisonCalculationResult,
            out string errorMessage, bool throwException = true)
        {
            quotationComparisonCalculationResult =
                quotationComparisonCalculationResults.SingleOrDefault(comparison => comparison.Id == quotationId);
            if (quotationComparisonCalculationResult == null)
            {
                var ex = new QuotationComparisonCalculationResultNotFoundException(quotationId);
                errorMessage = ex.Message;
                if (throwException)
                {
                    throw ex;
                }

                return false;
            }

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Works on any IEnumerable, so it may enumerate a lazy sequence fully; the comparison name
        /// only goes into the not-found exception.
        /// </summary>
        public static IQuotationComparisonQuoterDomainModel TryGetQuoter(
            this IEnumerable<IQuotationComparisonQuoterDomainModel> quotationComparisonQuoters,
            Guid quoterId, string quotationComparisonName)
        {
            var quoter = quotationComparisonQuoters.SingleOrDefault(quoter => quoter.Id == quoterId);
            if (quoter == null)
            {
                throw new QuotationComparisonQuoterNotFoundException(quoterId, quotationComparisonName);
            }

            return quoter;
        }

        /// <summary>
        /// Bool form of the quoter lookup with the same throw, false and errorMessage rules as the
        /// lookups above.
        /// </summary>
        public static bool TryGetQuoter(
            this IEnumerable<IQuotationComparisonQuoterDomainModel> quotationComparisonQuoters, Guid quoterId,
            string quotationComparisonName, out IQuotationComparisonQuoterDomainModel quoter, out string errorMessage,
            bool throwException = true)
        {
            quoter = quotationComparisonQuoters.SingleOrDefault(comparison => comparison.Id == quoterId);
            if (quoter == null)
            {
                var ex = new QuotationComparisonQuoterNotFoundException(quoterId, quotationComparisonName);
                errorMessage = ex.Message;
                if (throwException)
                {
                    throw ex;
                }

                return false;
            }

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// The quoter id is used only for matching; the exception is built from quoterName and the
        /// comparison name, so a miss message shows names, not ids.
        /// </summary>
        public static IQuotationComparisonQuoterCalculationResultDomainModel TryGetQuoterResult(
            this IEnumerable<IQuotationComparisonQuoterCalculationResultDomainModel> quotationComparisonQuoterResults,
            Guid quoterId, string quoterName, string quotationComparisonName)
        {
            var quoter = quotationComparisonQuoterResults.SingleOrDefault(quoter => quoter.Id == quoterId);
            if (quoter == null)
            {
                throw new QuotationComparisonQuoterCalculationResultNotFoundException(quoterName,
                    quotationComparisonName);
            }

            return quoter;
        }

        /// <summary>
        /// Bool form of the quoter result lookup; on a miss errorMessage holds the name-based
        /// message even when false is returned.
        /// </summary>
        public static bool TryGetQuoterResult(
            this IEnumerable<IQuotationComparisonQuoterCalculationResultDomainModel> quotationComparisonQuoterResults,
            Guid quoterId, string quoterName, string quotationComparisonName,
            out IQuotationComparisonQuoterCalculationResultDomainModel quoterResult, out string errorMessage,
            bool throwException = true)
        {
            quoterResult = quotationComparisonQuoterResults.SingleOrDefault(comparison => comparison.Id == quoterId);
            if (quoterResult == null)
            {
                var ex = new QuotationComparisonQuoterCalculationResultNotFoundException(quoterName,
                    quotationComparisonName);
                errorMessage = ex.Message;
                if (throwException)
                {
                    throw ex;
                }

                return false;
            }

            errorMessage = null;
            return true;
        }
    }
}
