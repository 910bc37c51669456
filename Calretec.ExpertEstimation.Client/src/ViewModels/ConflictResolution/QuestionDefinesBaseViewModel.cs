/*
 * Builds the question defines rows from two sources: the paste's own ResourceQuestionDefines, then
 * those of each dependency-tree resource whose decision, or the default decision when it has none,
 * is not IgnorePasted. Each row shows one Difference, the question's default value against the
 * pasted answer. The same resource and question can turn up in several dictionaries. It then gets
 * a single row carrying one writer per occurrence, so one choice is written into each dictionary
 * that holds it. The base Refresh clears Resolutions before it calls UpdateResolutions, so rows
 * never pile up across refreshes.
 */
using System.Collections.Generic;
using System.Globalization;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Resource question defines tab: one row per question answered in a pasted group resource's
    /// cost estimate, keyed by resource and question name.
    /// </summary>
    public abstract class QuestionDefinesBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<QuestionDefineResolutionDecision>, TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected QuestionDefinesBaseViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<QuestionDefineResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.QuestionDefines.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            AddRows(Decision.ResourceQuestionDefines);
            foreach (var resource in Decision.DependencyTree.Values)
            {
                // A resource with no decision of its own follows DefaultResourceDecision. Only
                // IgnorePasted drops its questions, because those answers will not be pasted.
                if ((resource.Resolution ?? Decision.DefaultResourceDecision) != ResourceResolutionDecision.IgnorePasted)
                {
                    AddRows(resource.ResourceQuestionDefines);
                }
            }
        }

        private void AddRows(Dictionary<string, Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>> resources)
        {
            foreach (var resource in resources)
            {
                var questions = resource.Value;
                foreach (var question in questions)
                {
                    var define = question.Key;
                    // The key joins the resource name and question name with a dot: resource
                    // "Pump" and question "Depth" give "Pump.Depth".
                    var key = resource.Key + "." + define.Name;
                    if (!Resolutions.TryGetValue(key, out var resolution))
                    {
                        // The first occurrence of a key seeds the row's decision. Later duplicates
                        // only add writers.
                        resolution = new Resolution<QuestionDefineResolutionDecision>(question.Value, _eventBroker, new[]
                        {
                            new Difference
                            {
                                Parameter = define.Question,
                                Existing = define.DefaultValue.ToString(CultureInfo.CurrentCulture),
                                New = define.Value?.ToString(CultureInfo.CurrentCulture)
                            }
                        });
                        Resolutions[key] = resolution;
                    }

                    // The writer captures this dictionary and define, so a decision set on the row
                    // replaces the value stored under that define.
                    resolution.ApplyChanges.Add(x => questions[define] = x);
                }
            }
        }
    }
}
