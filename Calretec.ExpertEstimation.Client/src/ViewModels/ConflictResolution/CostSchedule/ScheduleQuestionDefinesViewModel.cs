/*
 * Builds one editable resolution for each conflicting question define found under cost schedule
 * items. `UpdateResolutions` walks the schedule-item to define to decision map and creates or
 * reuses a resolution keyed by the define. It registers two callbacks on each resolution: one
 * writes the chosen decision back into the map, the other writes the chosen value onto the define.
 * `ItemSource` is then republished from the resolutions, and `IsValid` requires every one of them
 * to be valid. `ClearResolutions` empties the list before the base clears its own state.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

using DecisionsType = System.Collections.Generic.Dictionary<Calretec.ExpertEstimation.ClipboardModel.CostScheduleItemClipboardModel, System.Collections.Generic.Dictionary<Calretec.ExpertEstimation.ClipboardModel.QuestionDefineClipboardModel, Calretec.ExpertEstimation.Client.Features.CopyPaste.QuestionDefineResolutionDecision>>;
using QuestionDefineDecisionDto = System.Collections.Generic.KeyValuePair<Calretec.ExpertEstimation.ClipboardModel.CostScheduleItemClipboardModel, System.Collections.Generic.Dictionary<Calretec.ExpertEstimation.ClipboardModel.QuestionDefineClipboardModel, Calretec.ExpertEstimation.Client.Features.CopyPaste.QuestionDefineResolutionDecision>>;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    public class ScheduleQuestionDefinesViewModel: ResolutionTabCommonBaseViewModel<QuestionDefineClipboardModel, CostScheduleQuestionDefineResolution, Features.CopyPaste.CostScheduleConflictResolutionDecisions>
    {
        /// <summary>
        /// Kept so each new resolution can receive the broker when `GetResolutionFor` creates it.
        /// </summary>
        private readonly IClientEventBroker _eventBroker;

        public ScheduleQuestionDefinesViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker  = eventBroker;
            // Starts empty so `IsValid` can be evaluated before the first update. `All` over an
            // empty list returns true.
            ItemSource = new List<CostScheduleQuestionDefineResolution>();
        }

        protected override string GetHeaderText()
        {
            return ResolutionSection.ScheduleQuestionDefines.ToDescription();
        }

        private List<CostScheduleQuestionDefineResolution> _itemSource;
        public List<CostScheduleQuestionDefineResolution> ItemSource
        {
            get => this._itemSource;
            private set
            {
                // Assigning the same list instance raises no notifications.
                if (Equals(this._itemSource, value))
                {
                    return;
                }

                _itemSource = value;
                // `IsValid` is computed from `ItemSource`, so both are announced whenever the list
                // is replaced.
                NotifyOfPropertyChange(nameof(IsValid));
                NotifyOfPropertyChange(nameof(ItemSource));
            }
        }

        public bool IsValid => ItemSource.All(i => i.IsValid());

        protected override void ClearResolutions()
        {
            // Clears the current list in place. The setter is not used here, so no notifications
            // fire until `UpdateResolutions` assigns a new list.
            ItemSource.Clear();
            base.ClearResolutions();
        }

        protected override void UpdateResolutions()
        {
            Decision.ScheduleQuestionDefines.ForEach(kvp =>
            {
                // Defines are ordered by `OrderNumber` only within each schedule item. Items are
                // visited in the map's own order.
                kvp.Value.OrderBy(j => j.Key.OrderNumber).ForEach(i =>
                {
                    // Resolutions are keyed by the define alone. If one define appears under two
                    // schedule items, the resolution keeps the first item's line number and
                    // description, and both items' callbacks are added to it.
                    var resolution = GetResolutionFor(i.Key, kvp.Key, i.Value);

                    resolution.ApplyDecisionChanges.Add(x =>
                    {
                        // Re-indexes the nested map when invoked, so the chosen decision replaces
                        // the stored one for that item and define.
                        Decision.ScheduleQuestionDefines[kvp.Key][i.Key] = x;
                    });

                    resolution.ApplyValueChanges.Add(x =>
                    {
                        // Changes the define model itself, not a copy held by the resolution.
                        i.Key.Value = x;
                    });
                });
            });

            // A new list instance always differs from the old reference, so `IsValid` and
            // `ItemSource` are both announced.
            ItemSource = Resolutions.Values.ToList();
        }

        private CostScheduleQuestionDefineResolution GetResolutionFor(QuestionDefineClipboardModel dto, CostScheduleItemClipboardModel scheduleItem, ExpertEstimation.Client.Features.CopyPaste.QuestionDefineResolutionDecision decision)
        {
            if (!Resolutions.ContainsKey(dto))
            {
                // The starting value falls back to `DefaultValue` when `Value` is null. For
                // example, with Value null and DefaultValue 5, the resolution starts at 5 while
                // still keeping 5 as its default.
                Resolutions[dto] = new CostScheduleQuestionDefineResolution(scheduleItem.LineNumber, scheduleItem.Description, decision, dto.Question, dto.Value ?? dto.DefaultValue, dto.DefaultValue, dto.MinValue, dto.MaxValue, dto.DecimalPlaces, _eventBroker);
            }
             
            return Resolutions[dto];
        }
    }
}
