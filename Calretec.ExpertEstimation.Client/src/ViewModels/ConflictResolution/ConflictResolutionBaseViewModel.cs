using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// The conflict resolution popup: one tab per section that has clashes, each showing the rows
    /// of one kind of clash over the same decisions object. Update closes it with true, so the
    /// paste goes on with the decisions as they stand.
    /// </summary>
    public abstract class ConflictResolutionBaseViewModel<TDecisions> : PopupViewModel
        where TDecisions : ConflictResolutionDecisions
    {
        protected ConflictResolutionBaseViewModel(IClientEventBroker clientEventBroker, TDecisions decisions, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            Decisions = decisions;
            PropertiesTriggeringUpdate = new List<string>();

            // Every section has an entry, so a section without a registered tab stays hidden
            // instead of failing when its visibility is set.
            ResolutionSelections = Enum.GetValues(typeof(ResolutionSection))
                .Cast<ResolutionSection>()
                .ToDictionary(section => section, section => new ResolutionSelection(section));

            InitializeTriggerProperties();
            SetDisplayName();
        }

        public TDecisions Decisions { get; }

        public Dictionary<ResolutionSection, ResolutionSelection> ResolutionSelections { get; }

        /// <summary>
        /// The tabs shown, in section order.
        /// </summary>
        public IEnumerable<ResolutionSelection> VisibleResolutionSelections =>
            ResolutionSelections.Values.Where(s => s.IsVisible && s.ViewModel != null);

        /// <summary>
        /// Names of the decisions' properties whose change rebuilds every tab.
        /// </summary>
        protected List<string> PropertiesTriggeringUpdate { get; }

        public virtual bool CanUpdate => TotalQuestionDefineError == 0;

        public virtual int TotalQuestionDefineError => 0;

        /// <summary>
        /// Gives every tab the decisions and the scope, shows the tabs that have clashes and loads
        /// them.
        /// </summary>
        protected void PopulateResolutionViewModels(
            IEnumerable<Meta<IAmAConflictResolutionViewModel<TDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas,
            ResolutionScope resolutionScope = ResolutionScope.Default)
        {
            var scope = resolutionScope == ResolutionScope.Default ? Decisions.ResolutionScope : resolutionScope;
            foreach (var meta in resolutionViewModelMetas)
            {
                var viewModel = meta.Value;
                viewModel.SetResolutionScope(scope);
                viewModel.Initalize(Decisions);
                ResolutionSelections[meta.Metadata.Section].ViewModel = viewModel;
            }

            UpdateTabAccessibility();

            foreach (var selection in VisibleResolutionSelections)
            {
                selection.ViewModel.Load();
            }

            NotifyOfPropertyChange(() => VisibleResolutionSelections);
        }

        /// <summary>
        /// Called after one of the decisions' properties changed: a default decision listed in
        /// PropertiesTriggeringUpdate rebuilds the rows of every tab.
        /// </summary>
        public void DecisionChanged(string propertyName)
        {
            if (PropertiesTriggeringUpdate.Contains(propertyName))
            {
                foreach (var selection in VisibleResolutionSelections)
                {
                    (selection.ViewModel as ICanRefresh)?.Refresh();
                }
            }

            NotifyOfPropertyChange(() => CanUpdate);
        }

        public void Update()
        {
            if (!CanUpdate)
            {
                return;
            }

            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }

        /// <summary>
        /// Closing the popup unloads its tabs: each tab's Load and Unload bracket its use.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            if (close)
            {
                foreach (var selection in VisibleResolutionSelections)
                {
                    selection.ViewModel.Unload();
                }
            }

            base.OnDeactivate(close);
        }

        /// <summary>
        /// Derived popups set their own sections first and then call this.
        /// </summary>
        protected virtual void UpdateTabAccessibility()
        {
            ResolutionSelections[ResolutionSection.Overview].IsVisible = true;

            var tree = Decisions.DependencyTree.Values;
            ResolutionSelections[ResolutionSection.Resources].IsVisible |= tree.Any();
            ResolutionSelections[ResolutionSection.QuestionDefines].IsVisible |=
                Decisions.ResourceQuestionDefines.Any() || tree.Any(d => d.ResourceQuestionDefines.Any());
            ResolutionSelections[ResolutionSection.Currencies].IsVisible |=
                Decisions.ConflictedCurrencies.Any() || tree.Any(d => d.Currencies.Any());
            ResolutionSelections[ResolutionSection.Templates].IsVisible |=
                Decisions.ConflictedTemplates.Any() || tree.Any(d => d.Templates.Any());
            ResolutionSelections[ResolutionSection.GlobalDefines].IsVisible |=
                Decisions.ConflictedGlobals.Any() || Decisions.ConflictedTemplateGlobals.Any(t => t.Value.Any())
                || tree.Any(d => d.Globals.Any() || d.TemplateGlobals.Any(t => t.Value.Any()));
            ResolutionSelections[ResolutionSection.TakeOffSets].IsVisible |=
                Decisions.ConflictedTakeOffSets.Any() || tree.Any(d => d.TakeOffs.Any());
            ResolutionSelections[ResolutionSection.CarbonProfiles].IsVisible |= Decisions.ConflictedCarbonProfiles.Any();
        }

        /// <summary>
        /// Lets a popup add the names of the default decisions it offers.
        /// </summary>
        protected virtual void InitializeTriggerProperties()
        {
            PropertiesTriggeringUpdate.AddRange(new[]
            {
                nameof(ConflictResolutionDecisions.DefaultResourceDecision),
                nameof(ConflictResolutionDecisions.DefaultTemplateDecision),
                nameof(ConflictResolutionDecisions.DefaultGlobalDecision),
                nameof(ConflictResolutionDecisions.DefaultCurrencyDecision),
                nameof(ConflictResolutionDecisions.DefaultTakeOffSetDecision),
                nameof(ConflictResolutionDecisions.DefaultCarbonProfileDecision)
            });
        }

        protected abstract void SetDisplayName();
    }

    /// <summary>
    /// A section of the conflict resolution popup and the tab that shows it.
    /// </summary>
    public class ResolutionSelection : PropertyChangedBase
    {
        private bool _isVisible;

        public ResolutionSelection(ResolutionSection section)
        {
            Section = section;
        }

        public ResolutionSection Section { get; }

        public string HeaderText => ViewModel?.HeaderText ?? Section.ToDescription();

        public IAmAConflictResolutionViewModel ViewModel { get; set; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                NotifyOfPropertyChange(() => IsVisible);
            }
        }
    }
}
