/*
 * Holds a shared decisions object and shows its append-or-replace choice as two complementary
 * boolean properties for binding. Initalize must be given the decisions first: until then both
 * flags read false, ConflictCount reads zero and writes to either flag do nothing. Load raises a
 * change for every property so bindings re-read the values after the decisions are set. A write to
 * either flag becomes one enum value on the decisions, and both flags are then raised.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    using static CostEstimateConflictResolutionDecisions.AppendOrReplaceScheduleResolutionDecision;

    /// <summary>
    /// Append or replace tab: shown when pasted schedule items already have a cost estimate; the user
    /// chooses whether the pasted estimate lines are added to it or replace it.
    /// </summary>
    public abstract class CostEstimateAppendOrReplaceBaseViewModel<TDecisions> : Screen, IAmAConflictResolutionViewModel<TDecisions>
        where TDecisions : CostEstimateConflictResolutionDecisions
    {
        protected CostEstimateAppendOrReplaceBaseViewModel(IClientEventBroker clientEventBroker)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        public TDecisions Decision { get; private set; }

        public ResolutionScope ResolutionScope { get; private set; }

        public string HeaderText => ResolutionSection.CostEstimateAppendOrReplace.ToDescription();

        /// <summary>
        /// Reads zero while no decisions object has been supplied.
        /// </summary>
        public int ConflictCount => Decision?.AppendOrReplaceConflictCount ?? 0;

        public bool IsAppend
        {
            get => Decision != null && Decision.AppendOrReplaceScheduleDecision == Append;
            // Writing false picks the other option, so IsAppend = false stores Replace.
            set => SetDecision(value ? Append : Replace);
        }

        public bool IsReplace
        {
            get => Decision != null && Decision.AppendOrReplaceScheduleDecision == Replace;
            set => SetDecision(value ? Replace : Append);
        }

        public void Initalize(TDecisions decision)
        {
            Decision = decision;
        }

        public void SetResolutionScope(ResolutionScope scope)
        {
            ResolutionScope = scope;
        }

        public void Load()
        {
            // An empty property name signals that all properties changed, so HeaderText,
            // ConflictCount and both flags refresh at once.
            NotifyOfPropertyChange(string.Empty);
        }

        public void Unload()
        {
        }

        private void SetDecision(CostEstimateConflictResolutionDecisions.AppendOrReplaceScheduleResolutionDecision decision)
        {
            // Without decisions, or when the value is already stored, nothing is written and no
            // notifications are raised, so repeated writes of the same choice stay quiet.
            if (Decision == null || Decision.AppendOrReplaceScheduleDecision == decision)
            {
                return;
            }

            Decision.AppendOrReplaceScheduleDecision = decision;
            // Both flags are raised because changing the enum flips them together.
            NotifyOfPropertyChange(() => IsAppend);
            NotifyOfPropertyChange(() => IsReplace);
        }
    }
}
