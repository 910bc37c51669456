/*
 * Checks a set of resource-to-carbon-profile assignment rows for consistency across rows. Rows are
 * grouped by trimmed resource name, and two checks run within each group. Each failure carries the
 * offending row as its CustomState, so callers can tie each message back to its row. Rows with a
 * blank name are left out of both checks.
 */
using FluentValidation;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Validation.Resources
{
    public class ResourceCarbonProfileAssignmentRowsValidator : AbstractValidator<IEnumerable<ResourceCarbonProfileAssignmentRow>>
    {
        public ResourceCarbonProfileAssignmentRowsValidator()
        {
            RuleFor(rows => rows)
                .Custom((rows, context) =>
                {
                    var listRows = rows.ToList();
                    // Names are trimmed before grouping, so "Steel" and " Steel " form one group;
                    // the comparison stays case-sensitive.
                    var groupedByResource = listRows.GroupBy(r => r.Name?.Trim()).Where(g => !string.IsNullOrWhiteSpace(g.Key));

                    foreach (var resourceGroup in groupedByResource)
                    {
                        var rowsForCurrentResource = resourceGroup.ToList();
                        var resourceName = resourceGroup.Key;
                        var emptyCarbonProfileRows = rowsForCurrentResource.Where(r => ExcelImportExportHelper.IsCellEmpty(r.CarbonProfile)).ToList();

                        // Check 1: rows with an empty Carbon Profile while other rows of the same resource have one
                        if (emptyCarbonProfileRows.Count != rowsForCurrentResource.Count)
                        {
                            // Fires only when a group mixes empty and filled profiles: three rows
                            // that are all empty give no failure, while three rows with one empty
                            // give one failure, for that row.
                            foreach (var emptyCarbonProfileRow in emptyCarbonProfileRows)
                            {
                                context.AddFailure(new FluentValidation.Results.ValidationFailure("CarbonProfile", $"Carbon Profile is empty, but resource '{resourceName}' has other profiles assigned.") { CustomState = emptyCarbonProfileRow });
                            }
                        }

                        // Check 2: the same Carbon Profile assigned more than once to a resource
                        var duplicateProfileUsageGroups = rowsForCurrentResource
                            .Where(r => !ExcelImportExportHelper.IsCellEmpty(r.CarbonProfile))
                            .GroupBy(r => r.CarbonProfile.Trim())
                            .Where(g => g.Count() > 1);

                        foreach (var duplicateGroup in duplicateProfileUsageGroups)
                        {
                            foreach (var duplicateRow in duplicateGroup)
                            {
                                // Every row in a duplicate group is reported, so rows with "A" and
                                // "A " give two failures; the message quotes each row's untrimmed
                                // profile text.
                                context.AddFailure(new FluentValidation.Results.ValidationFailure("CarbonProfile", $"Duplicate Carbon Profile '{duplicateRow.CarbonProfile}' for resource '{resourceName}'.") { CustomState = duplicateRow });
                            }
                        }
                    }
                });
        }
    }
}
