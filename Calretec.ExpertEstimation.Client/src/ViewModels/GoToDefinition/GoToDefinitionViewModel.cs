/*
 * Holds a fixed, sorted list of referenced defines and one selection, which is the only state that
 * changes after construction. Each change to SelectedDefine re-raises CanOk, which Caliburn.Micro
 * uses by name to enable the Ok action. Ok closes with true and Cancel with false.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.GoToDefinition
{
    /// <summary>
    /// Dialog listing the defines the selected lines refer to; the user picks the one whose
    /// definition to open. With a single define it starts selected.
    /// </summary>
    public class GoToDefinitionViewModel : PopupViewModel
    {
        public delegate GoToDefinitionViewModel Factory(IEnumerable<ReferencedDefineDataModel> defines);

        private ReferencedDefineDataModel _selectedDefine;

        public GoToDefinitionViewModel(IEnumerable<ReferencedDefineDataModel> defines, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)

            : base(clientEventBroker, securityProvider)

        {
            // A null argument gives an empty list. Sorting is by Scope, then by Name within a
            // scope. ToArray copies the result, so later changes to the passed sequence do not
            // alter the list.
            Defines = (defines ?? Enumerable.Empty<ReferencedDefineDataModel>())
                .OrderBy(d => d.Scope)
                .ThenBy(d => d.Name)
                .ToArray();
            // With exactly one define, Ok is enabled at once. With none or several, nothing is
            // selected and Ok stays disabled until the user picks one.
            _selectedDefine = Defines.Count == 1 ? Defines[0] : null;
            DisplayName = "Go To Definition";
        }

        public IReadOnlyList<ReferencedDefineDataModel> Defines { get; }

        public ReferencedDefineDataModel SelectedDefine
        {
            get => _selectedDefine;
            set
            {
                _selectedDefine = value;
                NotifyOfPropertyChange();
                // CanOk is computed from the selection, so its change has to be raised here by
                // hand.
                NotifyOfPropertyChange(nameof(CanOk));
            }
        }

        public bool CanOk => SelectedDefine != null;

        public void Ok() => TryClose(true);

        public void Cancel() => TryClose(false);
    }
}
