/*
 * Builds the list of global-define paste requests for a resource paste. After argument checks,
 * Process collects the names of defines that already exist and hands them to ProcessResourceData,
 * which walks the user's conflict decisions and the dependency tree of pasted resources and
 * templates. Each selected define goes through ProcessGlobalsToPaste, which appends one request
 * per pasted name to results.Globals and records the resolved name in the shared name list, so
 * later requests in the same run avoid it. Non-conflicting defines are queued before those marked
 * keep-both, and because the first request for a name wins, that order decides which definition is
 * used.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ProcessDataStrategy
{
    public class GlobalDefinesPasteData : IProcessResourcePasteData, IHaveAProcessOrder
    {
        private readonly IGlobalDefinesProvider _globalDefinesProvider;

        /// <summary>
        /// Position of this strategy among the other paste-data processors that expose
        /// IHaveAProcessOrder.
        /// </summary>
        public int ProcessOrder => 3;

        public GlobalDefinesPasteData(IGlobalDefinesProvider globalDefinesProvider)
        {
            _globalDefinesProvider = globalDefinesProvider;
        }

        public void Process(ResourceConflictResults results, ResourceScheduleClipboardModel model,
            ConflictResolutionDecisions decisions)
        {
            if (results == null)
            {
                throw new ArgumentNullException(nameof(results));
            }

            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            if (decisions == null)
            {
                throw new ArgumentNullException(nameof(decisions));
            }

            Dictionary<string, ReferencedDefineClipboardModel> conflictedGlobalNames =
                new Dictionary<string, ReferencedDefineClipboardModel>();

            // Starts the shared name list from the defines the provider already knows;
            // ProcessResourceData extends it as each name is resolved.
            List<string> allNames = GetAllExistingGlobalNames();

            ProcessResourceData(results, decisions, conflictedGlobalNames, allNames);
        }

        protected void ProcessResourceData(ResourceConflictResults results, ConflictResolutionDecisions decisions,
            Dictionary<string, ReferencedDefineClipboardModel> allConflictedGlobalNames, List<string> allGlobalNames)
        {
            if (results == null)
            {
                throw new ArgumentNullException(nameof(results));
            }

            if (decisions == null)
            {
                throw new ArgumentNullException(nameof(decisions));
            }

            // Existing define names are added here as well, so a caller passing an empty list
            // still resolves against them.
            allGlobalNames.AddRange(_globalDefinesProvider.Defines.Select(i => i.Name));

            decisions.NonConflictingGlobals.ForEach(g =>
                ProcessGlobalsToPaste(g.Value, results.Globals, allGlobalNames));

            Dictionary<string, ReferencedDefineClipboardModel> nonConflictingGlobals =
                new Dictionary<string, ReferencedDefineClipboardModel>();

            List<ResourceClipboardModel> resourcesPasted =
                results.Resources.Select(i => i.Resource).ToList();

            // Only dependency entries for resources actually present in results.Resources count.
            // Keying by name collapses repeats: if two resources both carry a non-conflicting
            // define named Tax, the later one overwrites the first and a single request is made.
            decisions.DependencyTree.Where(i => resourcesPasted.Contains(i.Key)).SelectMany(r => r.Value.NonConflictingGlobals)
                .Select(r => r.Value).ForEach(r => { nonConflictingGlobals[r.Name] = r; });

            nonConflictingGlobals.ForEach(kvp => ProcessGlobalsToPaste(kvp.Value, results.Globals, allGlobalNames));

            List<string> pastedTemplatesNames =
                results.Templates.Select(i => i.ClipboardModel.Name).ToList();

            List<KeyValuePair<ResourceClipboardModel, ResourceConflictDecisions>> resultsToPaste =
                decisions.DependencyTree.Where(i => resourcesPasted.Contains(i.Key)).ToList();

            // A null decision falls back to DefaultGlobalDecision, so undecided conflicts count as
            // keep-both whenever that is the default.
            ReferencedDefineClipboardModel[] keepBoth =
                resultsToPaste.SelectMany(i => i.Value.Globals)
                    .Where(i => i.Value.GetValueOrDefault(decisions.DefaultGlobalDecision) == GlobalResolutionDecision.KeepBothItems)
                    .Select(i => i.Key.Reference)
                    .ToArray();

            // Template globals count only when the resource's template is among the pasted
            // templates; conflicting and non-conflicting template globals are merged before the
            // keep-both filter.
            ReferencedDefineClipboardModel[] templateGlobals =
                resultsToPaste
                    .Where(i => pastedTemplatesNames.Contains(i.Key.TemplateName))
                    .SelectMany(i => i.Value.TemplateGlobals.Values.Union(i.Value.NonConflictingTemplateGlobals.Values))
                    .SelectMany(i => i.ToList())
                    .Where(i => i.Value.GetValueOrDefault(decisions.DefaultGlobalDecision) == GlobalResolutionDecision.KeepBothItems)
                    .Select(i => i.Key.Reference)
                    .ToArray();

            ReferencedDefineClipboardModel[] allKeepBothGlobals = decisions.ConflictedGlobals
                .Where(i => i.Value.GetValueOrDefault(decisions.DefaultGlobalDecision) == GlobalResolutionDecision.KeepBothItems)
                .Select(i => i.Key.Reference).ToArray();

            ReferencedDefineClipboardModel[] allKeepBothTemplateGlobals = decisions.ConflictedTemplateGlobals
                .Where(i => pastedTemplatesNames.Contains(i.Key))
                .SelectMany(i => i.Value)
                .Where(i => i.Value.GetValueOrDefault(decisions.DefaultGlobalDecision) == GlobalResolutionDecision.KeepBothItems)
                .Select(i => i.Key.Reference).ToArray();

            // Union drops repeated references across the four sources, then the dictionary keeps
            // one define per name, the last one seen winning.
            keepBoth.Union(templateGlobals).Union(allKeepBothGlobals).Union(allKeepBothTemplateGlobals).ForEach(def =>
            {
                allConflictedGlobalNames[def.Name] = def;
            });

            allConflictedGlobalNames.ForEach(def =>
                ProcessGlobalsToPaste(def.Value, results.Globals, allGlobalNames));
        }

        protected List<string> GetAllExistingGlobalNames()
        {
            return _globalDefinesProvider.Defines.Select(i => i.Name).ToList();
        }

        public static void ProcessGlobalsToPaste(ReferencedDefineClipboardModel dto, List<GlobalDefinePasteRequestDto> toPaste, List<string> allNames)
        {
            // A name that already has a request is skipped, so the first definition queued for it
            // is the one pasted; for example, Rate queued as non-conflicting blocks a later
            // keep-both Rate.
            if (toPaste.Any(r => r.PastedName == dto.Name))
            {
                return;
            }

            // The extension resolves dto.Name against every taken name, comparing
            // case-insensitively and using the "_{0}" pattern.
            string resolvedName = dto.Name.ToUniqueString(allNames, StringComparison.CurrentCultureIgnoreCase, "_{0}");

            toPaste.Add(new GlobalDefinePasteRequestDto()
            {
                PastedName = dto.Name,
                ResolvedName = resolvedName,
                Description = dto.Description,
                Reference = dto.Reference,
                Value = dto.Value
            });
            // Recording the resolved name keeps later requests in this run from resolving to the
            // same name.
            allNames.Add(resolvedName);
        }
    }
}
