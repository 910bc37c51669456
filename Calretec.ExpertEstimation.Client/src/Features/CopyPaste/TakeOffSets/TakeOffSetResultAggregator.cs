/*
 * Turns resolved take-off-set decisions into paste requests. Non-conflicting sets are pasted with
 * their names unchanged. A conflicted set is pasted only when its decision, or the default when
 * none was set, is KeepBothItems. Such a set then gets a unique name and reference, and its
 * defines' names follow the new reference. The names of the sets from the provider, plus each name
 * assigned along the way, form the pool that later names must avoid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Client.Providers.TakeOff;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.TakeOffSets {
    public class TakeOffSetResultAggregator : ITakeOffSetResultAggregator {

        private readonly ITakeOffSetProvider _takeOffSetProvider;

        public TakeOffSetResultAggregator(ITakeOffSetProvider takeOffSetProvider) {
            _takeOffSetProvider = takeOffSetProvider;
        }
        
        public TakeoffSetConflictResults Process(ConflictResolutionDecisions decisions) {
            var result = new TakeoffSetConflictResults();

            // The pools start from the sets already present, so renamed sets avoid those names as
            // well as each other's.
            var takeOffSets = _takeOffSetProvider.GetTakeOffSets();

            var allNames = takeOffSets.Select(i => i.Name).ToHashSet();
            var allReferenceNames = takeOffSets.Select(i => i.ReferenceName).ToHashSet();

            // AddRange enumerates the lazy Select at once, so the non-conflicting names are in the
            // pools before any conflicted set is renamed below. If these additions ran after the
            // second AddRange, a rename could take one of their names.
            result.TakeOffs.AddRange(
                decisions.NonConflictingTakeOffSets.Values.Select(i => {
                    allNames.Add(i.Name);
                    allReferenceNames.Add(i.ReferenceName);

                    return new TakeOffSetPasteRequest {
                        TakeOffSet = i,
                        Resolution = Dtos.TakeOffSets.ConflictResolution.KeepBoth,
                        PastedName = i.Name,
                        PastedReference = i.ReferenceName
                    };
                })
            );

            result.TakeOffs.AddRange(
                decisions.ConflictedTakeOffSets
                    .Where(i => i.Value.GetValueOrDefault(decisions.DefaultTakeOffSetDecision) == TakeOffSetResolutionDecision.KeepBothItems)
                    .Select(i => {

                        var takeOffSet = i.Key.TakeOffSet;

                        var nameToSuggest = takeOffSet.Name.ToUniqueString(allNames, System.StringComparison.CurrentCultureIgnoreCase);
                        var referenceName = takeOffSet.ReferenceName;
                        var newReferenceName = takeOffSet.ReferenceName.ToUniqueString(allReferenceNames, System.StringComparison.CurrentCultureIgnoreCase);

                        // Adding each new value at once stops two conflicted sets with the same
                        // name from receiving the same unique name.
                        allNames.Add(nameToSuggest);
                        allReferenceNames.Add(newReferenceName);

                        takeOffSet.Name = nameToSuggest;
                        takeOffSet.ReferenceName = newReferenceName;

                        // Escaping makes the old reference match literally, even when it contains
                        // characters such as '.' or '('.
                        var re = new Regex(Regex.Escape(referenceName));


                        takeOffSet.TakeOffDefines.ForEach(d => {
                            // Only the first occurrence is replaced. If old reference W became W2,
                            // a define named W-W would become W2-W.
                            d.Name = re.Replace(d.Name, newReferenceName, 1);
                        });

                        // The set was changed in place above, so the request carries the new name
                        // and reference through the TakeOffSet it holds.
                        return new TakeOffSetPasteRequest {
                            TakeOffSet = i.Key.TakeOffSet,
                            Resolution = Dtos.TakeOffSets.ConflictResolution.KeepBoth
                        };

                    })
            );

            return result;
        }
    }
}
