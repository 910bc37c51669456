/*
 * Lists schedule question-define conflicts as editable resolutions, one for each question define,
 * grouped by schedule item. UpdateResolutions walks each schedule item's defines in OrderNumber
 * order and creates or reuses a cached resolution for each. It wires two callbacks, one for the
 * decision and one for the entered value, and then publishes every cached resolution as
 * ItemSource. IsValid holds only while every listed resolution reports itself valid.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    public class ScheduleQuestionDefinesViewModel : ResolutionTabCommonBaseViewModel<QuestionDefineClipboardModel, CostScheduleQuestionDefineResolution, CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        private readonly IClientEventBroker _eventBroker;

        public ScheduleQuestionDefinesViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
            // The list starts empty, so IsValid is true before the first update and
            // ClearResolutions can clear it without a null check.
            ItemSource = new List<CostScheduleQuestionDefineResolution>();
        }

        protected override string GetHeaderText()
        {
            return ResolutionSection.ScheduleQuestionDefines.ToDescription();
        }

        private List<CostScheduleQuestionDefineResolution> _itemSource;

        public List<CostScheduleQuestionDefineResolution> ItemSource
        {
            get { return _itemSource; }
            private set
            {
                // Assigning the same list instance raises no notifications.
                if (_itemSource == value)
                {
                    return;
                }

                _itemSource = value;
                // IsValid is derived from ItemSource, so it is announced again whenever the list
                // is replaced. Edits inside a resolution do not raise it here.
                NotifyOfPropertyChange(() => IsValid);
                NotifyOfPropertyChange(() => ItemSource);
            }
        }

        public bool IsValid => ItemSource.All(i => i.IsValid());

        protected override void ClearResolutions()
        {
            // The visible list is emptied before the base class clears its own state.
            ItemSource.Clear();
            base.ClearResolutions();
        }

        protected override void UpdateResolutions()
        {
            Decision.ScheduleQuestionDefines.ForEach(
                kvp =>
                {
                    kvp.Value.OrderBy((j) => j.Key.OrderNumber).ForEach(
                        i =>
                        {
                            var resolution = GetResolutionFor(i.Key, kvp.Key, i.Value);
                            resolution.ApplyDecisionChanges.Add(x =>
                            {
                                // Writes the chosen decision into the nested dictionary, where the
                                // outer key is the schedule item and the inner key is the question
                                // define.
                                Decision.ScheduleQuestionDefines[kvp.Key][i.Key] = x;
                            });
                            resolution.ApplyValueChanges.Add(x =>
                            {
                                // A value entered on the resolution is stored directly on the
                                // question-define model.
                                i.Key.Value = x;
                            });
                        });
                });

            // The list is replaced with a new one holding every resolution built so far.
            ItemSource = Resolutions.Values.ToList();
        }

        private CostScheduleQuestionDefineResolution GetResolutionFor(QuestionDefineClipboardModel dto, CostScheduleItemClipboardModel scheduleItem, QuestionDefineResolutionDecision decision)
        {
            if (!Resolutions.ContainsKey(dto))
            {
                // A missing value falls back to DefaultValue: for example, Value null with
                // DefaultValue 2 starts the resolution at 2. The schedule item's line number and
                // description label the row.
                Resolutions[dto] = new CostScheduleQuestionDefineResolution(scheduleItem.LineNumber, scheduleItem.Description, decision, dto.Question, dto.Value.GetValueOrDefault(dto.DefaultValue), dto.DefaultValue, dto.MinValue, dto.MaxValue, dto.DecimalPlaces, _eventBroker);
            }

            return Resolutions[dto];
        }
    }
}
