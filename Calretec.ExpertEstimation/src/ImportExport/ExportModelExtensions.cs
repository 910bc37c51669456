/*
 * Checks a project export model before import and returns one validation result per problem found,
 * or an empty list when nothing fails. The public Validate gathers results from private iterator
 * overloads, chosen by argument type: cost schedules are checked for missing and duplicated line
 * numbers, take off sets for repeated define names, quotation comparisons for how many quoters are
 * selected, and resources and global defines for repeated names. Each overload stops at once when
 * its guard finds no input. AddRange enumerates each iterator fully, so the error logging in the
 * cost schedule check happens during the public call.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using ReadOnlyCollectionExtension = Calretec.ExpertEstimation.Extensions.ReadonlyCollectionExtension;
using Calretec.ExpertEstimation.Utils;
using System.Collections.Generic;
using System;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;

namespace Calretec.ExpertEstimation.ImportExport
{
    public static class ExportModelExtensions
    {
        public static IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(
            this ProjectExportModel model
        )
        {
            var results = new List<System.ComponentModel.DataAnnotations.ValidationResult>();

            // Results keep the order of these calls, from the direct cost schedule to the global
            // defines, and the label passed here is placed into each schedule message.
            results.AddRange(Validate(model.DirectCostSchedule, "Direct Cost"));
            results.AddRange(Validate(model.OverheadCostSchedule, "Overhead Cost"));
            results.AddRange(Validate(model.TakeOffSets));
            results.AddRange(Validate(model.QuotationComparisons));
            // ResourceSchedule and GlobalDefines are dereferenced directly, so they must be
            // non-null; only their inner collections go through the empty check.
            results.AddRange(Validate(model.ResourceSchedule.Resources));
            results.AddRange(Validate(model.GlobalDefines.GlobalDefines));

            return results;
        }

        private static IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(
            this IReadOnlyCollection<QuotationComparisonExportModel> quotationComparisons
        )
        {
            // Goes through the aliased ReadonlyCollectionExtension, because this argument is an
            // IReadOnlyCollection rather than the ICollection used by the resource and global
            // define overloads.
            if (ReadOnlyCollectionExtension.IsNullOrEmpty(quotationComparisons))
            {
                yield break;
            }

            foreach (var quotationComparison in quotationComparisons)
            {
                // Exactly one selected quote is the only passing state; none or several yield an
                // error result.
                var selectedQuoterCount = quotationComparison.Quoters.Count(quoter => quoter.SelectedQuote);
                if (selectedQuoterCount == 0)
                {
                    yield return new System.ComponentModel.DataAnnotations.ValidationResult(
                        QuotationComparisonNoSelectedQuoterException.GetErrorMessage(quotationComparison.Name)
                    );
                }
                else if (selectedQuoterCount > 1)
                {
                    yield return new System.ComponentModel.DataAnnotations.ValidationResult(
                        $"Quotation Comparison {quotationComparison.Name} has more than one selected quoter and cannot be imported."
                    );
                }
            }
        }

        private static IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(
            this ICollection<ResourceExportModel> resources
        )
        {
            if (CollectionExtensions.IsNullOrEmpty(resources))
            {
                yield break;
            }

            // The duplicates come back as a HashSet, so each repeated name yields exactly one
            // result, however many times it occurs.
            if (DuplicateDetectionHelper.DetectDuplicatesInCollection(resources, item => item.Name,
                    out HashSet<string> duplicates))
            {
                foreach (var duplicateName in duplicates)
                {
                    yield return new System.ComponentModel.DataAnnotations.ValidationResult(
                        $"Duplicate Resource name '{duplicateName}' exists within the project."
                    );
                }
            }
        }

        private static IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(
            this ICollection<GlobalDefineExportModel> globalDefines
        )
        {
            if (CollectionExtensions.IsNullOrEmpty(globalDefines))
            {
                yield break;
            }

            if (DuplicateDetectionHelper.DetectDuplicatesInCollection(globalDefines, item => item.Name,
                    out HashSet<string> duplicates))
            {
                foreach (var duplicateName in duplicates)
                {
                    yield return new System.ComponentModel.DataAnnotations.ValidationResult(
                        $"Duplicate Global Defines name '{duplicateName}' exists within the project."
                    );
                }
            }
        }

        private static IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(
            this TakeOffSetExportModel[] models
        )
        {
            // Unlike the cost schedule check, a take off set whose DefinesList or Defines is null
            // is not guarded, so it must be present.
            if (models == null || models.None())
            {
                yield break;
            }

            foreach (var model in models)
            {
                // Grouping by Name flags a set whose defines repeat any name; the set gets one
                // result however many names repeat, and the message does not list them.
                var duplicateDefines = model.DefinesList.Defines
                    .GroupBy(d => d.Name)
                    .Any(g => g.Count() > 1);

                if (duplicateDefines)
                {
                    var message = $"Take Off Set {model.Name} contains duplicate defines and cannot be imported.";

                    yield return new System.ComponentModel.DataAnnotations.ValidationResult(message);
                }
            }
        }

        private static IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(
            this CostScheduleExportModel model,
            string scheduleType)
        {
            if (model == null || model.Items == null || model.Items.None())
            {
                yield break;
            }

            // Items must be numbered exactly 1 to Count. For example, 4 items numbered 1, 2, 2, 5
            // give missing {3, 4} and duplicated {2}; the out-of-range 5 shows up only as a gap.
            var expectedLineNumbers = Enumerable.Range(1, model.Items.Count);
            var actualLineNumbers = model.Items.Select(csi => csi.LineNumber);

            // Except is deferred and returns distinct values in range order, so it is evaluated
            // again by Any and inside BuildScheduleErrorMessage.
            var missingLineNumbers = expectedLineNumbers.Except(actualLineNumbers);
            if (missingLineNumbers.Any())
            {
                var missingLinesValidationResult = BuildScheduleErrorMessage(missingLineNumbers, scheduleType,
                    "missing from");
                // Logs when enumeration reaches this point, not when Validate is first called.
                Serilog.Log.Error($"[EME] Import Validation Errors:\r\n{missingLinesValidationResult}");
                yield return missingLinesValidationResult;
            }

            // Materialized with ToArray, so the counting and joining that follow do not regroup
            // the items.
            var duplicatedLineNumbers = model.Items
                .GroupBy(i => i.LineNumber)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key)
                .ToArray();

            if (duplicatedLineNumbers.Any())
            {
                var duplicatedLinesValidationResult = BuildScheduleErrorMessage(duplicatedLineNumbers, scheduleType,
                    "duplicated in");
                Serilog.Log.Error($"[EME] Import Validation Errors:\r\n{duplicatedLinesValidationResult}");
                yield return duplicatedLinesValidationResult;
            }
        }

        private static System.ComponentModel.DataAnnotations.ValidationResult BuildScheduleErrorMessage(
            IEnumerable<int> faultingLineNumbers, string scheduleType, string faultContext)
        {
            // Plural wording follows the count. For {3, 4} with "missing from" and "Direct Cost"
            // the message is "Line numbers 3, 4 are missing from the Direct Cost Schedule"; a
            // single line uses "number" and "is".
            var multipleFaultingLines = faultingLineNumbers.Count() > 1;
            var faultingLines = string.Join(", ", faultingLineNumbers);
            return new System.ComponentModel.DataAnnotations.ValidationResult(
                $"Line number{(multipleFaultingLines ? "s" : "")} {faultingLines} {(multipleFaultingLines ? "are" : "is")} {faultContext} the {scheduleType} Schedule");
        }
    }
}
