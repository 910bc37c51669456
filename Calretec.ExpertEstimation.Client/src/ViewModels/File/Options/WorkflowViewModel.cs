/*
 * Holds the workflow section of the user options so a view can edit it. LoadOptions copies each
 * WorkflowOptions value from an OptionsModel into change-notifying properties, SaveOptions writes
 * them back, and ResetOptions reloads from a freshly constructed OptionsModel. Every setter
 * ignores a value equal to the current one and otherwise raises a property-change notification.
 * The seven resource-filter setters and AutomaticallyAddLine also publish an
 * OptionsValidationRequiredClientMessage through the event broker, and Validate then checks that
 * at least one filter is on. The search-navigation choice is held as one of two resource strings
 * and mapped to and from a bool at the load and save boundaries.
 */
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Resources;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
    /// <summary>
    /// Implements IValidatableObject so the at-least-one-filter rule in Validate can be reported,
    /// and forwards the IAmAOptionsViewModel.IsValid member explicitly to the base
    /// ViewModel.IsValid.
    /// </summary>
    public class WorkflowViewModel : ViewModel, IAmAUserOptionsViewModel, IValidatableObject
    {
        /// <summary>
        /// Read only by IsCopySelfPerformedVisible, which queries the edition again on every read
        /// rather than caching it.
        /// </summary>
        private readonly IProductEditionProvider _productEditionProvider;

        /// <summary>
        /// Backing fields for the seven filter flags and AutomaticallyAddLine, declared together
        /// because their setters share the extra step of publishing a validation-required message.
        /// </summary>
        private bool _resourcesFilteredUsingName;
        private bool _resourcesFilteredUsingFolderPath;
        private bool _resourcesFilteredUsingUnit;
        private bool _resourcesFilteredUsingCalculatedRate;
        private bool _resourcesFilteredUsingDescription;
        private bool _resourcesFilteredUsingSupplier;
        private bool _resourcesFilteredUsingUserDefinedColumns;
        private bool _automaticallyAddLine;

        /// <summary>
        /// The event broker and security provider go to the base ViewModel; the setters below
        /// publish through the base class's ClientEventBroker property.
        /// </summary>
        public WorkflowViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider)
        {
            _productEditionProvider = productEditionProvider;
        }

        /// <summary>
        /// A fixed literal, not read from the Resources class, unlike the search-navigation
        /// strings.
        /// </summary>
        public string HeaderText => "Workflow";
        public string Description { get; }

        /// <summary>
        /// Expects options to be non-null, since it is dereferenced before any check. If
        /// WorkflowOptions is null the method returns at once and every property keeps its current
        /// value. Each value is assigned through its public setter, so only values that actually
        /// differ raise notifications. Each filter flag or AutomaticallyAddLine that changes
        /// publishes its own validation message, so one load can publish up to eight of them.
        /// </summary>
        public void LoadOptions(OptionsModel options)
        {
            if (options.WorkflowOptions == null)
            {
                return;
            }

            // Visible in the view only when IsCopySelfPerformedVisible is true, but it is loaded
            // and saved regardless of edition.
            CopySelfPerformedCostEstimateWhenCreatingSubcontractor = options.WorkflowOptions.CopySelfPerformedCostEstimateWhenCreatingSubcontractor;

            PastedFinishedDirectCostScheduleItemState = options.WorkflowOptions.PastedFinishedDirectCostScheduleItemState;
            PastedCheckDirectCostScheduleItemState = options.WorkflowOptions.PastedCheckDirectCostScheduleItemState;
            PastedFinishedOverheadCostScheduleItemState = options.WorkflowOptions.PastedFinishedOverheadCostScheduleItemState;
            PastedCheckOverheadCostScheduleItemState = options.WorkflowOptions.PastedCheckOverheadCostScheduleItemState;
            PastedFinishedGroupResourceState = options.WorkflowOptions.PastedFinishedGroupResourceState;
            PastedCheckGroupResourceState = options.WorkflowOptions.PastedCheckGroupResourceState;
            PastedUnpluggedBaseResourceState = options.WorkflowOptions.PastedUnpluggedBaseResourceState;
            PastedConfirmedBaseResourceState = options.WorkflowOptions.PastedConfirmedBaseResourceState;

            // The remaining sections load in the same order as SaveOptions writes them, which
            // keeps the two methods easy to compare field by field.
            OptimisticallySelectMatch = options.WorkflowOptions.OptimisticallySelectMatch;

            ResourcesFilteredUsingName = options.WorkflowOptions.ResourcesFilteredUsingName;
            ResourcesFilteredUsingFolderPath = options.WorkflowOptions.ResourcesFilteredUsingFolderPath;
            ResourcesFilteredUsingUnit = options.WorkflowOptions.ResourcesFilteredUsingUnit;
            ResourcesFilteredUsingCalculatedRate = options.WorkflowOptions.ResourcesFilteredUsingCalculatedRate;
            ResourcesFilteredUsingDescription = options.WorkflowOptions.ResourcesFilteredUsingDescription;
            ResourcesFilteredUsingSupplier = options.WorkflowOptions.ResourcesFilteredUsingSupplier;
            ResourcesFilteredUsingUserDefinedColumns = options.WorkflowOptions.ResourcesFilteredUsingUserDefinedColumns;

            AutomaticallyAddLine = options.WorkflowOptions.AutomaticallyAddLine;

            IncludeColumnHeadingsInCopiedData = options.WorkflowOptions.IncludeColumnHeadingsInCopiedData;

            // Turns the stored bool into the display string. For example, true selects
            // Resources.SearchResultNewWindow and false selects
            // Resources.SearchResultCurrentWindow. SaveOptions compares the selection against the
            // first string, so a value loaded here round-trips unchanged.
            DefaultSearchNavigation = options.WorkflowOptions.SearchNavigationNewWindow
                ? Resources.SearchResultNewWindow
                : Resources.SearchResultCurrentWindow;

            // Only this method sets the value, because the property setter is private. Nothing in
            // the view model can change it otherwise, so SaveOptions writes back what was loaded.
            RemoveSubfolderOption = options.WorkflowOptions.RemoveSubfolderOption;
        }

        /// <summary>
        /// Expects options and options.WorkflowOptions to be non-null. Unlike LoadOptions, it has
        /// no guard, so a null WorkflowOptions fails at the first assignment. Every workflow field
        /// is overwritten with the view model's current value, including ones the user never
        /// touched.
        /// </summary>
        public void SaveOptions(OptionsModel options)
        {
            // Saved even in editions where the property is hidden, so a value set elsewhere is
            // kept.
            options.WorkflowOptions.CopySelfPerformedCostEstimateWhenCreatingSubcontractor = CopySelfPerformedCostEstimateWhenCreatingSubcontractor;

            options.WorkflowOptions.PastedFinishedDirectCostScheduleItemState = PastedFinishedDirectCostScheduleItemState;
            options.WorkflowOptions.PastedCheckDirectCostScheduleItemState = PastedCheckDirectCostScheduleItemState;
            options.WorkflowOptions.PastedFinishedOverheadCostScheduleItemState = PastedFinishedOverheadCostScheduleItemState;
            options.WorkflowOptions.PastedCheckOverheadCostScheduleItemState = PastedCheckOverheadCostScheduleItemState;
            options.WorkflowOptions.PastedFinishedGroupResourceState = PastedFinishedGroupResourceState;
            options.WorkflowOptions.PastedCheckGroupResourceState = PastedCheckGroupResourceState;
            options.WorkflowOptions.PastedUnpluggedBaseResourceState = PastedUnpluggedBaseResourceState;
            options.WorkflowOptions.PastedConfirmedBaseResourceState = PastedConfirmedBaseResourceState;

            options.WorkflowOptions.OptimisticallySelectMatch = OptimisticallySelectMatch;

            options.WorkflowOptions.ResourcesFilteredUsingName = ResourcesFilteredUsingName;
            options.WorkflowOptions.ResourcesFilteredUsingFolderPath = ResourcesFilteredUsingFolderPath;
            options.WorkflowOptions.ResourcesFilteredUsingUnit = ResourcesFilteredUsingUnit;
            options.WorkflowOptions.ResourcesFilteredUsingCalculatedRate = ResourcesFilteredUsingCalculatedRate;
            options.WorkflowOptions.ResourcesFilteredUsingDescription = ResourcesFilteredUsingDescription;
            options.WorkflowOptions.ResourcesFilteredUsingSupplier = ResourcesFilteredUsingSupplier;
            options.WorkflowOptions.ResourcesFilteredUsingUserDefinedColumns = ResourcesFilteredUsingUserDefinedColumns;

            options.WorkflowOptions.AutomaticallyAddLine = AutomaticallyAddLine;

            options.WorkflowOptions.IncludeColumnHeadingsInCopiedData = IncludeColumnHeadingsInCopiedData;

            // Only an calvetro, case-sensitive match with Resources.SearchResultNewWindow saves true.
            // Any other value saves false, including null when nothing was loaded.
            options.WorkflowOptions.SearchNavigationNewWindow = DefaultSearchNavigation == Resources.SearchResultNewWindow;

            // Written back exactly as LoadOptions read it, because the private setter lets nothing
            // in between change it.
            options.WorkflowOptions.RemoveSubfolderOption = RemoveSubfolderOption;
        }

        /// <summary>
        /// The result depends entirely on what a default-constructed OptionsModel holds. If its
        /// WorkflowOptions is null, LoadOptions returns early and nothing is reset. Changed filter
        /// flags publish validation messages here just as they do during a normal load.
        /// </summary>
        public void ResetOptions()
        {
            LoadOptions(new OptionsModel());
        }

        /// <summary>
        /// Computed on each read and never announced through NotifyOfPropertyChange, so a bound
        /// view sees the edition only when it reads the property. It is true when the current
        /// edition is at least JobCosting.
        /// </summary>
        public bool IsCopySelfPerformedVisible => _productEditionProvider.GetEdition().IsAtLeast(Editions.JobCosting);

        private bool _copySelfPerformedCostEstimateWhenCreatingSubcontractor;
        public bool CopySelfPerformedCostEstimateWhenCreatingSubcontractor
        {
            get => _copySelfPerformedCostEstimateWhenCreatingSubcontractor;
            set
            {
                // Uses object.Equals on the boxed values. This skips both the store and the
                // notification when nothing changed, which stops a load of identical values from
                // marking the view as modified. Every setter in this class follows this same
                // guard-then-notify pattern.
                if (Equals(_copySelfPerformedCostEstimateWhenCreatingSubcontractor, value))
                {
                    return;
                }

                _copySelfPerformedCostEstimateWhenCreatingSubcontractor = value;
                NotifyOfPropertyChange(nameof(CopySelfPerformedCostEstimateWhenCreatingSubcontractor));
            }
        }
        /// <summary>
        /// Four CostScheduleItemState properties and four ResourceState properties follow. Each
        /// gives the state applied to a pasted item of its kind, and each offers its choices
        /// through one of the Possible lists below.
        /// </summary>
        private CostScheduleItemState _pastedFinishedDirectCostScheduleItemState;
        public CostScheduleItemState PastedFinishedDirectCostScheduleItemState
        {
            get => _pastedFinishedDirectCostScheduleItemState;
            set
            {
                if (Equals(_pastedFinishedDirectCostScheduleItemState, value))
                {
                    return;
                }

                _pastedFinishedDirectCostScheduleItemState = value;
                NotifyOfPropertyChange(nameof(PastedFinishedDirectCostScheduleItemState));
            }
        }

        private CostScheduleItemState _pastedCheckDirectCostScheduleItemState;
        public CostScheduleItemState PastedCheckDirectCostScheduleItemState
        {
            get => _pastedCheckDirectCostScheduleItemState;
            set
            {
                if (Equals(_pastedCheckDirectCostScheduleItemState, value))
                {
                    return;
                }

                _pastedCheckDirectCostScheduleItemState = value;
                NotifyOfPropertyChange(nameof(PastedCheckDirectCostScheduleItemState));
            }
        }

        private CostScheduleItemState _pastedFinishedOverheadCostScheduleItemState;
        public CostScheduleItemState PastedFinishedOverheadCostScheduleItemState
        {
            get => _pastedFinishedOverheadCostScheduleItemState;
            set
            {
                if (Equals(_pastedFinishedOverheadCostScheduleItemState, value))
                {
                    return;
                }

                _pastedFinishedOverheadCostScheduleItemState = value;
                NotifyOfPropertyChange(nameof(PastedFinishedOverheadCostScheduleItemState));
            }
        }
        private CostScheduleItemState _pastedCheckOverheadCostScheduleItemState;
        public CostScheduleItemState PastedCheckOverheadCostScheduleItemState
        {
            get => _pastedCheckOverheadCostScheduleItemState;
            set
            {
                if (Equals(_pastedCheckOverheadCostScheduleItemState, value))
                {
                    return;
                }

                _pastedCheckOverheadCostScheduleItemState = value;
                NotifyOfPropertyChange(nameof(PastedCheckOverheadCostScheduleItemState));
            }
        }
        /// <summary>
        /// The ResourceState properties use the same guard pattern. Their choices come from the
        /// group or base resource lists, depending on the property.
        /// </summary>
        private ResourceState _pastedFinishedGroupResourceState;
        public ResourceState PastedFinishedGroupResourceState
        {
            get => _pastedFinishedGroupResourceState;
            set
            {
                if (Equals(_pastedFinishedGroupResourceState, value))
                {
                    return;
                }

                _pastedFinishedGroupResourceState = value;
                NotifyOfPropertyChange(nameof(PastedFinishedGroupResourceState));
            }
        }

        private ResourceState _pastedCheckGroupResourceState;
        public ResourceState PastedCheckGroupResourceState
        {
            get => _pastedCheckGroupResourceState;
            set
            {
                if (Equals(_pastedCheckGroupResourceState, value))
                {
                    return;
                }

                _pastedCheckGroupResourceState = value;
                NotifyOfPropertyChange(nameof(PastedCheckGroupResourceState));
            }
        }

        private ResourceState _pastedUnpluggedBaseResourceState;
        public ResourceState PastedUnpluggedBaseResourceState
        {
            get => _pastedUnpluggedBaseResourceState;
            set
            {
                if (Equals(_pastedUnpluggedBaseResourceState, value))
                {
                    return;
                }

                _pastedUnpluggedBaseResourceState = value;
                NotifyOfPropertyChange(nameof(PastedUnpluggedBaseResourceState));
            }
        }

        private ResourceState _pastedConfirmedBaseResourceState;
        public ResourceState PastedConfirmedBaseResourceState
        {
            get => _pastedConfirmedBaseResourceState;
            set
            {
                if (Equals(_pastedConfirmedBaseResourceState, value))
                {
                    return;
                }

                _pastedConfirmedBaseResourceState = value;
                NotifyOfPropertyChange(nameof(PastedConfirmedBaseResourceState));
            }
        }

        /// <summary>
        /// Builds a new list on each read, offering Finished, Check and Unfinished. The setters do
        /// not check membership, so a loaded value outside this list is still stored and saved.
        /// </summary>
        public IEnumerable<CostScheduleItemState> PossibleFinishedCostScheduleItemStates => new List<CostScheduleItemState>
        {
            CostScheduleItemState.Finished,
            CostScheduleItemState.Check,
            CostScheduleItemState.Unfinished
        };

        /// <summary>
        /// Leaves out Finished, so a Check item can be pasted only as Check or Unfinished.
        /// </summary>
        public IEnumerable<CostScheduleItemState> PossibleCheckCostScheduleItemStates => new List<CostScheduleItemState>
        {
            CostScheduleItemState.Check,
            CostScheduleItemState.Unfinished
        };

        /// <summary>
        /// Mirrors PossibleFinishedCostScheduleItemStates for ResourceState.
        /// </summary>
        public IEnumerable<ResourceState> PossibleFinishedGroupResourceStates => new List<ResourceState>
        {
            ResourceState.Finished,
            ResourceState.Check,
            ResourceState.Unfinished
        };

        /// <summary>
        /// Mirrors PossibleCheckCostScheduleItemStates, again without Finished.
        /// </summary>
        public IEnumerable<ResourceState> PossibleCheckGroupResourceStates => new List<ResourceState>
        {
            ResourceState.Check,
            ResourceState.Unfinished
        };

        /// <summary>
        /// Base-resource choices use Confirmed, Plugged and Unplugged rather than the Finished,
        /// Check and Unfinished set used for groups.
        /// </summary>
        public IEnumerable<ResourceState> PossibleConfirmedBaseResourceStates => new List<ResourceState>
        {
            ResourceState.Confirmed,
            ResourceState.Plugged,
            ResourceState.Unplugged
        };

        /// <summary>
        /// Leaves out Confirmed, so an unplugged base resource can be pasted only as Plugged or
        /// Unplugged.
        /// </summary>
        public IEnumerable<ResourceState> PossibleUnpluggedBaseStates => new List<ResourceState>
        {
            ResourceState.Plugged,
            ResourceState.Unplugged
        };

        private bool _optimisticallySelectMatch;
        public bool OptimisticallySelectMatch
        {
            get => _optimisticallySelectMatch;
            set
            {
                if (Equals(_optimisticallySelectMatch, value))
                {
                    return;
                }

                _optimisticallySelectMatch = value;
                NotifyOfPropertyChange(nameof(OptimisticallySelectMatch));
            }
        }

        /// <summary>
        /// First of the seven filter flags that Validate reads. After notifying, it publishes an
        /// OptionsValidationRequiredClientMessage so listeners can re-run validation. The message
        /// is sent only after a real change, because the guard returns first.
        /// </summary>
        public bool ResourcesFilteredUsingName
        {
            get => _resourcesFilteredUsingName;
            set
            {
                if (Equals(_resourcesFilteredUsingName, value))
                {
                    return;
                }

                _resourcesFilteredUsingName = value;
                NotifyOfPropertyChange(nameof(ResourcesFilteredUsingName));
                // Published after the field is stored, so anything that re-validates in response
                // already sees the new value.
                ClientEventBroker.PublishClientMessage(new OptionsValidationRequiredClientMessage());
            }
        }

        public bool ResourcesFilteredUsingFolderPath
        {
            get => _resourcesFilteredUsingFolderPath;
            set
            {
                if (Equals(_resourcesFilteredUsingFolderPath, value))
                {
                    return;
                }

                _resourcesFilteredUsingFolderPath = value;
                NotifyOfPropertyChange(nameof(ResourcesFilteredUsingFolderPath));
                ClientEventBroker.PublishClientMessage(new OptionsValidationRequiredClientMessage());
            }
        }

        public bool ResourcesFilteredUsingUnit
        {
            get => _resourcesFilteredUsingUnit;
            set
            {
                if (Equals(_resourcesFilteredUsingUnit, value))
                {
                    return;
                }

                _resourcesFilteredUsingUnit = value;
                NotifyOfPropertyChange(nameof(ResourcesFilteredUsingUnit));
                ClientEventBroker.PublishClientMessage(new OptionsValidationRequiredClientMessage());
            }
        }

        public bool ResourcesFilteredUsingCalculatedRate
        {
            get => _resourcesFilteredUsingCalculatedRate;
            set
            {
                if (Equals(_resourcesFilteredUsingCalculatedRate, value))
                {
                    return;
                }

                _resourcesFilteredUsingCalculatedRate = value;
                NotifyOfPropertyChange(nameof(ResourcesFilteredUsingCalculatedRate));
                ClientEventBroker.PublishClientMessage(new OptionsValidationRequiredClientMessage());
            }
        }

        public bool ResourcesFilteredUsingDescription
        {
            get => _resourcesFilteredUsingDescription;
            set
            {
                if (Equals(_resourcesFilteredUsingDescription, value))
                {
                    return;
                }

                _resourcesFilteredUsingDescription = value;
                NotifyOfPropertyChange(nameof(ResourcesFilteredUsingDescription));
                ClientEventBroker.PublishClientMessage(new OptionsValidationRequiredClientMessage());
            }
        }

        public bool ResourcesFilteredUsingSupplier
        {
            get => _resourcesFilteredUsingSupplier;
            set
            {
                if (Equals(_resourcesFilteredUsingSupplier, value))
                {
                    return;
                }

                _resourcesFilteredUsingSupplier = value;
                NotifyOfPropertyChange(nameof(ResourcesFilteredUsingSupplier));
                ClientEventBroker.PublishClientMessage(new OptionsValidationRequiredClientMessage());
            }
        }

        public bool ResourcesFilteredUsingUserDefinedColumns
        {
            get => _resourcesFilteredUsingUserDefinedColumns;
            set
            {
                if (Equals(_resourcesFilteredUsingUserDefinedColumns, value))
                {
                    return;
                }

                _resourcesFilteredUsingUserDefinedColumns = value;
                NotifyOfPropertyChange(nameof(ResourcesFilteredUsingUserDefinedColumns));
                ClientEventBroker.PublishClientMessage(new OptionsValidationRequiredClientMessage());
            }
        }

        /// <summary>
        /// Publishes the validation-required message just as the filter flags do, although Validate
        /// does not read this property.
        /// </summary>
        public bool AutomaticallyAddLine
        {
            get => _automaticallyAddLine;
            set
            {
                if (Equals(_automaticallyAddLine, value))
                {
                    return;
                }

                _automaticallyAddLine = value;
                NotifyOfPropertyChange(nameof(AutomaticallyAddLine));
                ClientEventBroker.PublishClientMessage(new OptionsValidationRequiredClientMessage());
            }
        }

        /// <summary>
        /// Holds a display string, not a bool. It is null until LoadOptions runs. The setter
        /// accepts any string, and one that is not the new-window resource string is saved as
        /// false.
        /// </summary>
        private string _defaultSearchNavigation;
        public string DefaultSearchNavigation
        {
            get => _defaultSearchNavigation;
            set
            {
                // Uses an ordinal comparison, matching the plain string equality SaveOptions uses
                // to turn the selection back into a bool.
                if (string.Equals(_defaultSearchNavigation, value, StringComparison.Ordinal))
                {
                    return;
                }

                _defaultSearchNavigation = value;
                NotifyOfPropertyChange(nameof(DefaultSearchNavigation));
            }
        }

        /// <summary>
        /// The private setter means this option is changed only by LoadOptions.
        /// </summary>
        private EmptyFolderOption _removeSubfolderOption;
        public EmptyFolderOption RemoveSubfolderOption
        {
            get => _removeSubfolderOption;
            private set
            {
                if (Equals(_removeSubfolderOption, value))
                {
                    return;
                }

                _removeSubfolderOption = value;
                NotifyOfPropertyChange(nameof(RemoveSubfolderOption));
            }
        }

        private bool _includeColumnHeadingsInCopiedData;
        public bool IncludeColumnHeadingsInCopiedData
        {
            get => _includeColumnHeadingsInCopiedData;
            set
            {
                if (Equals(_includeColumnHeadingsInCopiedData, value))
                {
                    return;
                }

                _includeColumnHeadingsInCopiedData = value;
                NotifyOfPropertyChange(nameof(IncludeColumnHeadingsInCopiedData));
            }
        }

        /// <summary>
        /// Builds a new list on each read, holding the only two strings LoadOptions can produce.
        /// The new-window string comes first.
        /// </summary>
        public List<string> PossibleDefaultSearchNavigation => new List<string> { Resources.SearchResultNewWindow, Resources.SearchResultCurrentWindow };

        /// <summary>
        /// Yields a failure when all seven filter flags are false, then always yields
        /// ValidationResult.Success. For example, with every flag false it yields the error
        /// followed by Success. With only ResourcesFilteredUsingUnit true it yields only Success.
        /// AutomaticallyAddLine and every other option play no part in the result.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (!(ResourcesFilteredUsingName
                  || ResourcesFilteredUsingFolderPath
                  || ResourcesFilteredUsingUnit
                  || ResourcesFilteredUsingCalculatedRate
                  || ResourcesFilteredUsingDescription
                  || ResourcesFilteredUsingSupplier
                  || ResourcesFilteredUsingUserDefinedColumns))
            {
                yield return new ValidationResult("At least one Resource Filtering option must be selected.");
            }

            yield return ValidationResult.Success;
        }
        /// <summary>
        /// An explicit interface implementation that passes straight to the base class check, so
        /// the result is whatever ViewModel.IsValid decides.
        /// </summary>
        bool IAmAOptionsViewModel.IsValid()
        {
            return base.IsValid();
        }
    }
}
