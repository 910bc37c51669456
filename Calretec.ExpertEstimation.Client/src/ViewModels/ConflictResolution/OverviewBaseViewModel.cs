/*
 * Counts clashes per section from the decisions into Resolutions, keyed by ResolutionSection. Each
 * top-level collection is added to the same collection summed over every dependency-tree resource.
 * Counts of zero are not stored, so Summary lists only sections that have clashes.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// The first tab of the popup: how many clashes of each kind the paste has.
    /// </summary>
    public abstract class OverviewBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<ResolutionSection, int, TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        /// <summary>
        /// One line per kind of clash found, e.g. "Resources: 2".
        /// </summary>
        public IEnumerable<string> Summary => Resolutions.Select(r => $"{r.Key.ToDescription()}: {r.Value}");

        protected override string GetHeaderText()
        {
            return ResolutionSection.Overview.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            var tree = Decision.DependencyTree.Values;
            // Counts one per dependency-tree entry. The sums below take every tree entry,
            // including those set to IgnorePasted, which the currencies tab skips.
            Count(ResolutionSection.Resources, tree.Count);
            Count(ResolutionSection.QuestionDefines, Decision.ResourceQuestionDefines.Count + tree.Sum(d => d.ResourceQuestionDefines.Count));
            Count(ResolutionSection.Currencies, Decision.ConflictedCurrencies.Count + tree.Sum(d => d.Currencies.Count));
            Count(ResolutionSection.Templates, Decision.ConflictedTemplates.Count + tree.Sum(d => d.Templates.Count));
            // Includes per-template globals at both levels. For example, 1 top-level global,
            // templates holding 2 and 3, and one resource with 1 global and a template with 1 give
            // 8.
            Count(ResolutionSection.GlobalDefines, Decision.ConflictedGlobals.Count
                                                   + Decision.ConflictedTemplateGlobals.Sum(t => t.Value.Count)
                                                   + tree.Sum(d => d.Globals.Count + d.TemplateGlobals.Sum(t => t.Value.Count)));
            Count(ResolutionSection.TakeOffSets, Decision.ConflictedTakeOffSets.Count + tree.Sum(d => d.TakeOffs.Count));
            // Carbon profiles are counted only at the top level.
            Count(ResolutionSection.CarbonProfiles, Decision.ConflictedCarbonProfiles.Count);
        }

        private void Count(ResolutionSection section, int count)
        {
            if (count != 0)
            {
                Resolutions[section] = count;
            }
        }
    }
}
