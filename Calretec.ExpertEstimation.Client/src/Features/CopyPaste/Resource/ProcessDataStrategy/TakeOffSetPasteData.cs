/*
 * Queues take-off sets to be pasted as new copies with unique names and reference names.
 * ProcessResourceData loads the existing sets from ITakeOffSetProvider and gathers the clipboard
 * sets through GetResourceTakeOffs. It passes each one to ProcessTakeOffsToPaste, which renames
 * the set and its defines and appends a KeepBoth request to results.TakeOffs. The two name sets
 * are shared across these calls and grow with each renamed set, so later sets in the same paste
 * avoid the names given to earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Providers.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Configuration;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ProcessDataStrategy
{
    [RegisterTransient]
    [AutofacExplicit]
    public class TakeOffSetPasteData : IProcessResourcePasteData, IHaveAProcessOrder
    {
        /// <summary>
        /// Source of the project's existing take-off sets, read once per ProcessResourceData call.
        /// </summary>
        protected readonly ITakeOffSetProvider TakeOffSetProvider;
        public TakeOffSetPasteData(ITakeOffSetProvider takeOffSetProvider)
        {
            TakeOffSetProvider = takeOffSetProvider;
        }
        /// <summary>
        /// Sits between ResourcePasteData (1) and QuestionDefineData (6); GetResourceTakeOffs reads
        /// the results.Resources list filled by ResourcePasteData.
        /// </summary>
        public int ProcessOrder => 4;

        public void Process(ResourceConflictResults results, ResourceScheduleClipboardModel model, ConflictResolutionDecisions decisions)
        {
            if (results == null) throw new ArgumentNullException(nameof(results));
            if (model == null) throw new ArgumentNullException(nameof(model));
            if (decisions == null) throw new ArgumentNullException(nameof(decisions));
            ProcessResourceData(results, decisions);
        }

        private void ProcessResourceData(ResourceConflictResults results, ConflictResolutionDecisions decisions)
        {
            if (results == null) throw new ArgumentNullException(nameof(results));
            if (decisions == null) throw new ArgumentNullException(nameof(decisions));
            var allTakeoffSets = TakeOffSetProvider.GetTakeOffSets();
            // Both sets are mutated by ProcessTakeOffsToPaste so that each new name is reserved as
            // soon as it is chosen.
            var allNames = allTakeoffSets.Select(i => i.Name).ToHashSet();
            var allReferenceNames = allTakeoffSets.Select(i => i.ReferenceName).ToHashSet();
            // Only the dictionary values are processed; the keys serve only to collapse entries
            // that share a key.
            GetResourceTakeOffs(results, decisions)
                .ForEach(m => ProcessTakeOffsToPaste(m.Value, results.TakeOffs, allNames, allReferenceNames));
        }
        protected Dictionary<string, TakeOffSetClipboardModel> GetResourceTakeOffs(ResourceConflictResults results,
            ConflictResolutionDecisions decisions)
        {
            if (results == null) throw new ArgumentNullException(nameof(results));
            if (decisions == null) throw new ArgumentNullException(nameof(decisions));
            // Keyed by name, so later steps replace an earlier entry with the same key; the first
            // step uses Add, which throws on a duplicate name among NonConflictingTakeOffSets.
            var modelsToPaste = new Dictionary<string, TakeOffSetClipboardModel>();
            // pull in the takeoffs for the parent resource being pasted.
            decisions.NonConflictingTakeOffSets
                .ForEach(t => modelsToPaste.Add(t.Value.Name, t.Value));
            // DependencyTree keys are matched against these queued resources, so take-offs of
            // resources not queued for paste are left out.
            var resourcesPasted = results.Resources.Select(i => i.Resource).ToList();
            // pull in all the non conflicting takeoffs on the child resources.
            decisions.DependencyTree.Where(i => resourcesPasted.Contains(i.Key))
                                    .SelectMany(r => r.Value.NonConflictingTakeOffs)
                                    .ForEach(r => modelsToPaste[r.Value.Name] = r.Value);
            // Keep Both
            decisions.ConflictedTakeOffSets
                     .Where(i => (i.Value ?? decisions.DefaultTakeOffSetDecision) == TakeOffSetResolutionDecision.KeepBothItems)
                     .ForEach(r => modelsToPaste[r.Key.ExistingReferenceName] = r.Key.TakeOffSet);
            // Child conflicted sets resolved as KeepBothItems are keyed by the set's own Name,
            // unlike the top-level ones above, which are keyed by ExistingReferenceName.
            decisions.DependencyTree.Where(i => resourcesPasted.Contains(i.Key)).SelectMany(i=>i.Value.TakeOffs)
                     .Where(i => (i.Value ?? decisions.DefaultTakeOffSetDecision) == TakeOffSetResolutionDecision.KeepBothItems)
                     .ForEach(i =>
                     {
                         modelsToPaste[i.Key.TakeOffSet.Name] = i.Key.TakeOffSet;
                     });
            // Conflicted sets resolved any way other than KeepBothItems are not included and get
            // no paste request.
            return modelsToPaste;
        }
        protected void ProcessTakeOffsToPaste(TakeOffSetClipboardModel model, List<TakeOffSetPasteRequest> takeOffs,
            HashSet<string> allNames, HashSet<string> allReferenceNames)
        {
            var existingName = model.Name;
            var existingReference = model.ReferenceName;
            // ToUniqueString is given the names already taken; each result is added to the sets
            // afterwards.
            var newName = existingName.ToUniqueString(allNames, StringComparison.CurrentCultureIgnoreCase);
            var newReference = existingReference.ToUniqueString(allReferenceNames, StringComparison.CurrentCultureIgnoreCase);
            model.TakeOffDefines.ForEach(define =>
            {
                // The first existingReference.Length characters of each define name are swapped
                // for the new reference. For example, if reference TS1 is made TS2, define TS1-A
                // becomes TS2-A. Substring throws if a define name is shorter than the old
                // reference.
                var takeOffSetName = newReference + define.Name.Substring(existingReference.Length);
                define.Name = takeOffSetName;
            });
            // The clipboard model is changed in place, and the same instance goes into the
            // request.
            model.ReferenceName = newReference;
            model.Name = newName;
            // Reserves the new names so the next set in this paste cannot take them.
            allNames.Add(newName);
            allReferenceNames.Add(newReference);
            // PastedName and PastedReference keep the clipboard's original names, while the model
            // itself carries the new ones.
            takeOffs.Add(new TakeOffSetPasteRequest { 
                TakeOffSet = model, 
                Resolution = ConflictResolution.KeepBoth,
                PastedName = existingName,
                PastedReference = existingReference
            });
        }
    }
}
