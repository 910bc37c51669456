/*
 * A popup that asks how to resolve one pasted currency conflict and records the answer in Decision
 * for the caller to read once the popup closes. Its title and message are fixed at construction
 * from the conflict's existing and pasted rates. Keep and overwrite set Decision and
 * CompletedSuccessfully, then close the popup. Cancel clears Decision and closes without setting
 * CompletedSuccessfully.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectCurrencyConflictResolution
{
    /// <summary>
    /// Asks how a pasted currency whose code the project holds at other rates is resolved: keep
    /// the project's rates or overwrite them with the pasted ones, for this conflict or (with
    /// ApplyToAllConflicts) for every remaining one. Cancel leaves Decision null.
    /// </summary>
    public class ProjectCurrencyConflictResolutionViewModel : PopupViewModel
    {
        public delegate ProjectCurrencyConflictResolutionViewModel Factory(ProjectCurrencyResolutionDto conflict);

        private bool _applyToAllConflicts;

        public ProjectCurrencyConflictResolutionViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ProjectCurrencyResolutionDto conflict)
            : base(clientEventBroker, securityProvider)
        {
            Conflict = conflict;
            // Null-safe, so with no conflict or no existing currency the title ends after the
            // dash.
            var code = conflict?.ExistingCurrency?.CurrencyCode;
            DisplayName = $"Currency Conflict - {code}";
            // With no conflict the message is empty. Pasted rates are read with null checks, so
            // with no resolved currency those numbers are left out of the text.
            Message = conflict == null
                ? string.Empty
                : $"The project already holds {code} at other rates (base to currency {conflict.ExistingCurrency.BaseCurrencyToCurrency}, currency to base {conflict.ExistingCurrency.CurrencyToBaseCurrency}); "
                  + $"the pasted rates are {conflict.ResolvedCurrency?.BaseCurrencyToCurrency} and {conflict.ResolvedCurrency?.CurrencyToBaseCurrency}.";
            IsReady = true;
        }

        public ProjectCurrencyResolutionDto Conflict { get; }

        public string Message { get; }

        public bool ApplyToAllConflicts
        {
            get => _applyToAllConflicts;
            set
            {
                // Notifies only on a real change.
                if (_applyToAllConflicts == value) return;
                _applyToAllConflicts = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// The user's choice; null when cancelled.
        /// </summary>
        public CurrencyResolutionDecision? Decision { get; private set; }

        public IEnumerable<IResult> ResolveAsKeepExisting()
        {
            // Keeping the existing currency maps to KeepProjectItem.
            return Resolve(CurrencyResolutionDecision.KeepProjectItem);
        }

        public IEnumerable<IResult> ResolveAsOverwrite()
        {
            // Overwriting with the pasted rates maps to KeepPastedItem.
            return Resolve(CurrencyResolutionDecision.KeepPastedItem);
        }

        public IEnumerable<IResult> Cancel()
        {
            // As an iterator, this body runs only when the caller enumerates the results, so
            // Decision is cleared at that point, not when Cancel is called.
            Decision = null;
            yield return Close.Screen(this);
        }

        /// <summary>
        /// Also an iterator: Decision and CompletedSuccessfully are set only once enumeration
        /// starts, just before the close result is handed back.
        /// </summary>
        private IEnumerable<IResult> Resolve(CurrencyResolutionDecision decision)
        {
            Decision = decision;
            CompletedSuccessfully = true;
            yield return Close.Screen(this);
        }
    }
}
