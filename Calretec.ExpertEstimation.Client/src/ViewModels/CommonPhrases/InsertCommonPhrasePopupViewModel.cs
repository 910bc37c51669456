/*
 * PopulateData asks the screen that owns the lock scope for its section and filters the phrases in
 * the user's settings through IsAvailableTo. It then sorts them and selects the first one. The
 * view binds to CommonPhrases, SelectedCommonPhrase and CanInsert, and InsertText follows the
 * selection. Insert sets CompletedSuccessfully before closing, while Cancel closes with false and
 * leaves it unset. A selection that is still present after a cancel therefore does not mean a
 * phrase was chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CommonPhrases;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CommonPhrases
{
    /// <summary>
    /// Popup listing the user's common phrases (the text-insert macros of the options) that the
    /// screen of the given lock scope may use: the screen says its section through
    /// CommonPhrasesContextClientRequest, and a screen that does not answer gets every phrase.
    /// The chosen phrase's text is InsertText, read when the popup completed successfully.
    /// </summary>
    public class InsertCommonPhrasePopupViewModel : PopupViewModel
    {
        private readonly IUserSettingsProvider _userSettingsProvider;
        /// <summary>
        /// Lock scope of the screen the phrase is inserted into; it is the only value sent in the
        /// context request.
        /// </summary>
        private readonly Guid _consumerLockScope;
        private TextInsertUserMacroModel _selectedCommonPhrase;

        public InsertCommonPhrasePopupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider, Guid consumerLockScope)
            : base(clientEventBroker, securityProvider)
        {
            _userSettingsProvider = userSettingsProvider;
            _consumerLockScope = consumerLockScope;
            DisplayName = "Insert Common Phrase";
        }

        public BindableCollection<TextInsertUserMacroModel> CommonPhrases { get; } = new BindableCollection<TextInsertUserMacroModel>();

        public TextInsertUserMacroModel SelectedCommonPhrase
        {
            get => _selectedCommonPhrase;
            set
            {
                // Setting the same instance again raises no change notices.
                if (ReferenceEquals(_selectedCommonPhrase, value)) return;
                _selectedCommonPhrase = value;
                NotifyOfPropertyChange();
                // CanInsert depends on the selection, so bindings to it are refreshed together
                // with it.
                NotifyOfPropertyChange(nameof(CanInsert));
            }
        }

        public string InsertText => SelectedCommonPhrase?.InsertText;

        public bool CanInsert => SelectedCommonPhrase != null;

        public override void PopulateData()
        {
            var request = new CommonPhrasesContextClientRequest(_consumerLockScope);
            // IsHandled is read as soon as PublishClientRequest returns. An unanswered request
            // leaves section null, and the filter below then lets every phrase through.
            ClientEventBroker.PublishClientRequest(request, false);
            UserMacroSectionContext? section = request.IsHandled ? request.SectionContext : (UserMacroSectionContext?)null;

            // A missing setting gives an empty array, so the popup opens with no phrases, no
            // selection and CanInsert false.
            var phrases = _userSettingsProvider.GetSetting(m => m.Options.CommonPhrasesOptions.RegisteredTextInsertMacros)
                          ?? new TextInsertUserMacroModel[0];
            // Sorted by grouping and then by description, ignoring case under the current culture.
            // For example, a phrase in group "A" comes before one in group "b", whatever their
            // descriptions.
            var offered = phrases
                .Where(p => section == null || IsAvailableTo(p, section.Value))
                .OrderBy(p => p.Grouping, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(p => p.Description, StringComparer.CurrentCultureIgnoreCase)
                .ToArray();

            CommonPhrases.Clear();
            CommonPhrases.AddRange(offered);
            // The first phrase in sorted order is preselected, so CanInsert is true whenever any
            // phrase is offered.
            SelectedCommonPhrase = offered.FirstOrDefault();
            IsReady = true;
        }

        /// <summary>
        /// Whether the phrase is offered on screens of the section. The quotation comparison
        /// estimate shares the subcontractor comparison estimate's flag (the phrase options have
        /// no flag of its own).
        /// </summary>
        public static bool IsAvailableTo(UserMacroModel phrase, UserMacroSectionContext section)
        {
            switch (section)
            {
                case UserMacroSectionContext.DirectCostSchedule: return phrase.AvailableToDirectCostSchedule;
                case UserMacroSectionContext.OverheadCostSchedule: return phrase.AvailableToOverheadCostSchedule;
                case UserMacroSectionContext.DirectCostEstimate: return phrase.AvailableToDirectCostEstimate;
                case UserMacroSectionContext.OverheadCostEstimate: return phrase.AvailableToOverheadCostEstimate;
                case UserMacroSectionContext.GroupResourceCostEstimate: return phrase.AvailableToGroupResourceCostEstimate;
                case UserMacroSectionContext.SubcontractorComparisonCostEstimate:
                // Both comparison estimate sections read the same flag, so changing it affects
                // phrases on both kinds of screen.
                case UserMacroSectionContext.QuotationComparisonCostEstimate: return phrase.AvailableToSubcontractorComparisonCostEstimate;
                case UserMacroSectionContext.MatrixItemCostEstimateTemplate: return phrase.AvailableToMatrixItemCostEstimateTemplate;
                case UserMacroSectionContext.TakeOffCalculationSheet: return phrase.AvailableToTakeOffCalculationSheet;
                case UserMacroSectionContext.ResourceCalculationSheet: return phrase.AvailableToResourceCalculationSheet;
                // A section not listed here offers no phrases.
                default: return false;
            }
        }

        public IResult Insert()
        {
            // Set before closing, so code reading the popup after the close sees the success flag.
            CompletedSuccessfully = true;
            return Close.Screen(this);
        }

        public void Cancel()
        {
            // Closing with false leaves CompletedSuccessfully as it was.
            TryClose(false);
        }
    }
}
