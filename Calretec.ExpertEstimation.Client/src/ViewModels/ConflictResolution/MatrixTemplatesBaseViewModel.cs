/*
 * Builds template rows from MatrixCollectionOfTemplateDepedencyTree. For each matrix and each of
 * its template entries that HasConflicts, a row keyed by matrix and template name is made or
 * reused. Each entry adds a writer that sets its own Resolution, so one choice on a shared row
 * reaches every entry with that key.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Matrix templates tab: one row per template used by pasted matrix items that differs from
    /// the project's template of that name, keyed by matrix and template name.
    /// </summary>
    public abstract class MatrixTemplatesBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<MatrixTemplateResolutionDecision>, TDecisions>
        where TDecisions : CostEstimateConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected MatrixTemplatesBaseViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<MatrixTemplateResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.MatrixTemplates.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            foreach (var matrix in Decision.MatrixCollectionOfTemplateDepedencyTree)
            {
                foreach (var template in matrix.Value.Values)
                {
                    if (!template.HasConflicts)
                    {
                        continue;
                    }

                    // For example, matrix "Walls" with template "Brick" gives the key
                    // "Walls.Brick".
                    var key = matrix.Key.ClipboardModel.Name + "." + template.Template.Name;
                    if (!Resolutions.TryGetValue(key, out var resolution))
                    {
                        // A row starts from the first entry's Resolution. A null Difference passes
                        // null texts, which gives a row with no differences.
                        resolution = new Resolution<MatrixTemplateResolutionDecision>(template.Resolution, _eventBroker,
                            DifferenceGenerator.Get(template.Difference?.ExistingDifferences, template.Difference?.NewDifferences));
                        Resolutions[key] = resolution;
                    }

                    var decisions = template;
                    // The writer sets this template object's Resolution property rather than a
                    // dictionary entry.
                    resolution.ApplyChanges.Add(x => decisions.Resolution = x);
                }
            }
        }
    }
}
