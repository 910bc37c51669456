/*
 * Finds which global defines referenced by pasted cost-estimate data clash with the target
 * project's defines. PopulateResolutionDecision runs the base resource check first, then the
 * cost-estimate lines, then the matrices. It writes every finding into the shared decisions object
 * it is given. Conflicting defines are stored as keys with a null value. Non-conflicting defines
 * are stored by name, but only when the name is not already in ExistingGlobalNames.
 */
namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy
{
    using System.Collections.Generic;
    using System.Linq;

    using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper;
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
    using Calretec.ExpertEstimation.ClipboardModel;
    using Calretec.ExpertEstimation.Extensions;

    using ResourceGlobals = Client.Features.CopyPaste.Resource.ConflictExtractionStrategy.GlobalDefines;

    /// <summary>
    /// Builds on the resource-level strategy and reuses its GlobalDefinesProvider,
    /// ExistingGlobalNames and GetGlobalDefines.
    /// </summary>
    public class Globals : ResourceGlobals, ICostEstimateConflictExtractor, IHaveAProcessOrder, IAmApplicableToSameProjectPastes
    {
        public Globals(IGlobalDefinesProvider globalDefinesProvider)
            : base(globalDefinesProvider)
        {
        }

        /// <summary>
        /// Each step adds to the same result object, so all three findings end up in one decisions
        /// instance.
        /// </summary>
        public void PopulateResolutionDecision(CostEstimateClipboardModel model, CostEstimateConflictResolutionDecisions result)
        {
            this.ProcessResource(model.ResourceScheduleDetails, result);

            this.ProcessCostEstimateLines(model.CostEstimate, result);

            this.ProcessMatrices(model.Matrices, result);
        }

        /// <summary>
        /// Returns without touching the result when there is no estimate or it has no lines.
        /// </summary>
        protected void ProcessCostEstimateLines(CostEstimateDetailsClipboardModel costEstimate, CostEstimateConflictResolutionDecisions result)
        {
            if (costEstimate == null || costEstimate.Lines == null)
            {
                return;
            }

            // Skips lines whose ReferencedDefines is null, then flattens the remaining lists into
            // one sequence before GetGlobalDefines runs on it.
            this.ProcessReferenceDefines(result, ResourceGlobals.GetGlobalDefines(costEstimate.Lines.WithoutNullElements(l => l.ReferencedDefines).SelectMany(l => l.ReferencedDefines)));
        }

        /// <summary>
        /// Records findings for the top-level estimate. Conflicts go into ConflictedItemGlobals and
        /// non-conflicting defines into NonConflictingGlobals; an empty array leaves both
        /// unchanged.
        /// </summary>
        protected void ProcessReferenceDefines(
            CostEstimateConflictResolutionDecisions result,
            ReferencedDefineClipboardModel[] globals)
        {
            if (globals.Any())
            {
                // DefineConflicts returns the defines that clash with the provider's current
                // defines and hands back the rest through its out parameter.
                DefineConflicts(globals, this.GlobalDefinesProvider.Defines.ToArray(), out var nonConflictingGlobals)
                    .ForEach(g => result.ConflictedItemGlobals[g] = null);

                // A non-conflicting define whose name the project already has is not recorded, so
                // it is not offered as new.
                nonConflictingGlobals.ForEach(g =>
                    {
                        if (!this.ExistingGlobalNames.Contains(g.Name))
                        {
                            result.NonConflictingGlobals[g.Name] = g;
                        }
                    });
            }
        }

        /// <summary>
        /// Handles existing matrices first, with results kept per template, and then new matrices,
        /// with results kept at the top level.
        /// </summary>
        protected void ProcessMatrices(IEnumerable<MatrixClipboardModel> matrices, CostEstimateConflictResolutionDecisions result)
        {
            // Maps each dependency-tree key by its clipboard matrix name; two keys with the same
            // name would make ToDictionary throw.
            var matrixKeyLookup = result.MatrixCollectionOfTemplateDepedencyTree.ToDictionary(i => i.Key.ClipboardModel.Name, i => i.Key);

            // Matrices listed in NewMatrix are skipped here because the loop at the end handles
            // them.
            matrices.Where(matrix => !result.NewMatrix.ContainsKey(matrix.Name)).ForEach(
                matrix =>
                    {
                        if (!matrixKeyLookup.TryGetValue(matrix.Name, out var difference))
                        {
                            return;
                        }

                        if (!result.MatrixCollectionOfTemplateDepedencyTree.TryGetValue(
                            difference, out var matrixResult))
                        {
                            return;
                        }

                        // A template is only checked if it has referenced defines and its own
                        // entry in matrixResult.
                        matrix.CostEstimateTemplates.ForEach(template =>
                        {
                            var globalDefines = ResourceGlobals.GetGlobalDefines(
                                template.CostEstimate.Lines.WithoutNullElements(l => l.ReferencedDefines)
                                    .SelectMany(l => l.ReferencedDefines));

                            if (globalDefines.None())
                            {
                                return;
                            }

                            if (!matrixResult.TryGetValue(template, out var templateResult))
                            {
                                return;
                            }

                            // For existing matrices, conflicts are stored on the template's own
                            // result, not on the shared top-level dictionaries.
                            DefineConflicts(globalDefines, this.GlobalDefinesProvider.Defines.ToArray(), out var nonConflictingGlobalDefines)
                            .ForEach(g => templateResult.GlobalDefines[g] = null);

                            nonConflictingGlobalDefines.ForEach(
                                g =>
                                    {
                                        if (!this.ExistingGlobalNames.Contains(g.Name))
                                        {
                                            templateResult.NonConflictingGlobalDefines[g.Name] = g;
                                        }
                                    });
                        });
                    });

            // Templates of new matrices have no per-template result, so their conflicts go into
            // ConflictedGlobals and their non-conflicting defines go into NonConflictingGlobals.
            result.NewMatrix.ForEach(matrix => matrix.Value.CostEstimateTemplates.ForEach(template =>
            {
                var globalDefines = ResourceGlobals.GetGlobalDefines(
                    template.CostEstimate.Lines.WithoutNullElements(l => l.ReferencedDefines)
                        .SelectMany(l => l.ReferencedDefines));

                if (globalDefines.None())
                {
                    return;
                }

                DefineConflicts(globalDefines, this.GlobalDefinesProvider.Defines.ToArray(), out var nonConflictingGlobalDefines)
                .ForEach(g => result.ConflictedGlobals[g] = null);

                nonConflictingGlobalDefines.ForEach(
                    g =>
                        {
                            if (!this.ExistingGlobalNames.Contains(g.Name))
                            {
                                result.NonConflictingGlobals[g.Name] = g;
                            }
                        });
            }));

        }
    }
}
