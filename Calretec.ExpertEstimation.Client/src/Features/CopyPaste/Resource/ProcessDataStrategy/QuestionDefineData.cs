/*
 * Copies question-define values from the clipboard onto group resources already queued in
 * results.Resources for pasting. Process checks its arguments and hands off to
 * ProcessResourceData. That method matches clipboard entries first by resource name and then by
 * question-define name, and writes either the pasted value or the define's default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Configuration;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ProcessDataStrategy
{
    [RegisterTransient]
    [AutofacExplicit]
    public class QuestionDefineData : IProcessResourcePasteData, IHaveAProcessOrder
    {
        /// <summary>
        /// Ordering key from IHaveAProcessOrder; this strategy reads results.Resources, which
        /// ResourcePasteData (order 1) fills, so with an empty list no value is changed.
        /// </summary>
        public int ProcessOrder => 6;

        public void Process(ResourceConflictResults results, ResourceScheduleClipboardModel model, ConflictResolutionDecisions decisions)
        {
            if (results == null) throw new ArgumentNullException(nameof(results));
            if (model == null) throw new ArgumentNullException(nameof(model));
            if (decisions == null) throw new ArgumentNullException(nameof(decisions));
            ProcessResourceData(results, decisions);
        }

        protected void ProcessResourceData(ResourceConflictResults results, ConflictResolutionDecisions decisions)
        {
            if (results == null) throw new ArgumentNullException(nameof(results));
            if (decisions == null) throw new ArgumentNullException(nameof(decisions));
            // Keyed by resource name, the same key the question-define groups use; ToDictionary
            // throws if two queued resources share a name.
            var resourcePasteLookup = results.Resources.ToDictionary(i => i.Resource.Name);
            // process the resource selected
            decisions.ResourceQuestionDefines
                .ForEach(qd => ProcessQuestionDefine(resourcePasteLookup, qd));
            // process the dependent resources
            decisions.DependencyTree
                .Where(kvp => (kvp.Value.Resolution ?? decisions.DefaultResourceDecision) != ResourceResolutionDecision.IgnorePasted)
                .ForEach(kvp =>
                {
                    // Entries resolved as IgnorePasted are filtered out above, whether explicitly
                    // or through DefaultResourceDecision when Resolution is null, so their defines
                    // are never applied.
                    kvp.Value.ResourceQuestionDefines
                        .ForEach(qd => ProcessQuestionDefine(resourcePasteLookup, qd));
                });
        }

        private static void ProcessQuestionDefine(Dictionary<string, ResourcePasteRequestDto> resourcePasteLookup,
            KeyValuePair<string, Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>> item)
        {
            // item.Key is a resource name; defines belonging to resources that are not being
            // pasted are skipped.
            if (!resourcePasteLookup.TryGetValue(item.Key, out var resource)) return;
            // Only group resources have their question defines overwritten.
            if (!resource.Resource.IsGroupResource) return;
            // ToDictionary throws if the cost estimate holds two defines with the same name.
            var questionDefineLookup = resource.Resource.CostEstimate.QuestionDefines.ToDictionary(i => i.Name);
            item.Value.ForEach(d =>
            {
                if (!questionDefineLookup.TryGetValue(d.Key.Name, out var local)) return;
                // Reset takes the clipboard define's DefaultValue and any other decision takes its
                // pasted Value; e.g. pasted 5 with default 0 gives 0 on Reset and 5 otherwise.
                local.Value = d.Value == QuestionDefineResolutionDecision.Reset ? d.Key.DefaultValue : d.Key.Value;
            });
        }
    }
}
