/*
 * Holds the user's text-insert phrases for the options dialog. LoadOptions fills Phrases with the
 * same phrase objects the options model holds, so edits in the view change those objects directly.
 * AddPhrase and RemovePhrase keep SelectedPhrase pointing at a phrase in the list, or at null when
 * the list is empty. SaveOptions stores the list as a new array of those objects. ResetOptions
 * reloads from a new OptionsModel.
 */
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// The Common Phrases page of the options: the user's text-insert phrases (text, grouping,
    /// description, shortcut and the screens they are offered in), added and removed here and kept
    /// in CommonPhrasesOptions.
    /// </summary>
    public class CommonPhrasesOptionsViewModel : ViewModel, IAmAUserOptionsViewModel
    {
        private TextInsertUserMacroModel _selectedPhrase;

        public CommonPhrasesOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            IsReady = true;
        }

        public string HeaderText => "Common Phrases";

        public string Description => null;

        public BindableCollection<TextInsertUserMacroModel> Phrases { get; } = new BindableCollection<TextInsertUserMacroModel>();

        public TextInsertUserMacroModel SelectedPhrase
        {
            get => _selectedPhrase;
            set
            {
                // The check is on reference, so reselecting the same phrase raises no
                // notifications.
                if (ReferenceEquals(_selectedPhrase, value)) return;
                _selectedPhrase = value;
                NotifyOfPropertyChange();
                // Caliburn re-reads the CanRemovePhrase guard only when it is notified, so this
                // keeps the Remove button in step with the selection.
                NotifyOfPropertyChange(nameof(CanRemovePhrase));
            }
        }

        /// <summary>
        /// Adds an empty phrase offered in every screen and selects it.
        /// </summary>
        public void AddPhrase()
        {
            var phrase = new TextInsertUserMacroModel
            {
                InsertText = string.Empty,
                AvailableToDirectCostSchedule = true,
                AvailableToOverheadCostSchedule = true,
                AvailableToDirectCostEstimate = true,
                AvailableToOverheadCostEstimate = true,
                AvailableToGroupResourceCostEstimate = true,
                AvailableToSubcontractorComparisonCostEstimate = true
            };
            Phrases.Add(phrase);
            SelectedPhrase = phrase;
        }

        public bool CanRemovePhrase => SelectedPhrase != null;

        public void RemovePhrase()
        {
            Phrases.Remove(SelectedPhrase);
            // After a removal the first remaining phrase is selected; once the list is empty the
            // selection is null, which disables Remove.
            SelectedPhrase = Phrases.FirstOrDefault();
        }

        public void LoadOptions(OptionsModel options)
        {
            Phrases.Clear();
            // Options without a CommonPhrasesOptions section load as an empty list, not as an
            // error.
            Phrases.AddRange(options.CommonPhrasesOptions?.RegisteredTextInsertMacros ?? new TextInsertUserMacroModel[0]);
            SelectedPhrase = Phrases.FirstOrDefault();
        }

        public void SaveOptions(OptionsModel options)
        {
            options.CommonPhrasesOptions = new CommonPhrasesOptionsModel
            {
                RegisteredTextInsertMacros = Phrases.ToArray()
            };
        }

        public void ResetOptions()
        {
            LoadOptions(new OptionsModel());
        }

        /// <summary>
        /// Every phrase must have text to insert.
        /// </summary>
        bool IAmAOptionsViewModel.IsValid()
        {
            // The base validation must also pass; for example, a phrase whose InsertText is only
            // spaces makes the whole page invalid.
            return IsValid() && Phrases.All(p => !string.IsNullOrWhiteSpace(p.InsertText));
        }
    }
}
