/*
 * Holds one node's escalation schedule of dated rate values in the cash flow scenario escalation
 * options tree. When the node inherits, the schedule is another node's list instead of its own.
 * The constructor builds value view models from the model in date order, chaining each one's
 * starting rate from the previous value's Rate, and subscribes to selection and per-item changes.
 * Turning inheritance on publishes a request through the client event broker, and the source node
 * arrives later through SetInheritingEscalationOptions; turning it off drops that link. Editing a
 * value's Rate pushes the new rate into the next later-dated value, and validation rejects
 * duplicate dates in the node's own list with an error alert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Client.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.InheritingNodeModel;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Validation;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions.CashFlowEscalation
{
    public class ScenarioEscalationOptionsNodeViewModel : ValidatedModelBase, IDisposable, IInheritingNodeModel,
        IHaveAParent, IIdentifiable, Caliburn.Micro.IHandle<ScenarioEscalationDatesChangedClientMessage>
    {
        /// <summary>
        /// Supplies this node's Id and the stored values read once by CreateEscalationValues.
        /// </summary>
        private readonly ResourceNodeEscalationValuesModel    _nodeModel;
        private readonly IClientEventBroker                   _clientEventBroker;
        /// <summary>
        /// Sent along with the request for an inheriting parent when inheritance is turned on.
        /// </summary>
        private readonly Guid                                 _lockScope;
        private readonly ResourceEscalationValueViewModel.Factory _resourceEscalationValueFactory;

        // The node's own calculated rate, used as the starting rate for the first escalation value
        private readonly decimal? _nodeCalculatedRate;

        /// <summary>
        /// Takes the same arguments as the constructor except the event broker and the value
        /// factory.
        /// </summary>
        public delegate ScenarioEscalationOptionsNodeViewModel Factory(ResourceNodeEscalationValuesModel nodeModel,
            Guid parentNodeId, Guid lockScope, InheritingNodeModelType type, decimal? nodeCalculatedRate = null);

        public ScenarioEscalationOptionsNodeViewModel(ResourceNodeEscalationValuesModel nodeModel, Guid parentNodeId,
            IClientEventBroker clientEventBroker, Guid lockScope,
            ResourceEscalationValueViewModel.Factory resourceEscalationValueFactory,
            InheritingNodeModelType type,
            decimal? nodeCalculatedRate = null)
        {
            _nodeModel                   = nodeModel;
            ParentId                     = parentNodeId;
            Type                         = type;
            _clientEventBroker           = clientEventBroker;
            _lockScope                   = lockScope;
            _resourceEscalationValueFactory = resourceEscalationValueFactory;
            _nodeCalculatedRate          = nodeCalculatedRate;

            // The starting list is built before the handlers are attached, so the handlers are
            // wired to an already filled collection.
            CreateEscalationValues();

            SelectedRows.CollectionChanged += SelectionChanged;
            EscalationValues.ItemChanged   += EsclationValueChanged;
        }

        public InheritingNodeModelType Type  { get; }
        public Guid  Id       => _nodeModel.Id;
        public Guid  ParentId { get; }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                // Setting an identical name (ordinal, case-sensitive comparison) raises no
                // notifications.
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;

                _name = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => InheritFromText);
                NotifyOfPropertyChange(() => Name);
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (Equals(_isExpanded, value))
                    return;

                _isExpanded = value;
                NotifyOfPropertyChange(() => IsExpanded);
            }
        }

        /// <summary>
        /// The top-level node is recognised by an empty Guid Id; it cannot inherit, and
        /// ShowIsInheriting hides the option for it.
        /// </summary>
        public bool IsTopLevelNode => Id == Guid.Empty;

        public bool IsResourceNode => Type == InheritingNodeModelType.Resource;

        public string Summary
        {
            get
            {
                // For example, a node with 3 own values reads "3 set directly", while an
                // inheriting node counts the source node's values, because EscalationValues then
                // returns that node's list.
                if (!IsInheriting)
                    return $"{EscalationValues.Count} set directly";

                return $"Inheriting {EscalationValues.Count} values from {EscalationOptionsInheritingFolderNode.Name}";
            }
        }

        /// <summary>
        /// Shows "&lt;unknown&gt;" until SetNearestNonInheritingParentNode supplies a node.
        /// </summary>
        public string InheritFromText => "Inherit Escalation options from " + (NearestNonInheritingParentFolderNode?.Name ?? "<unknown>");

        private ScenarioEscalationOptionsNodeViewModel _nearestNonInheritingParentFolderNode;
        public ScenarioEscalationOptionsNodeViewModel NearestNonInheritingParentFolderNode
        {
            get => _nearestNonInheritingParentFolderNode;
            private set
            {
                if (_nearestNonInheritingParentFolderNode == value)
                    return;

                _nearestNonInheritingParentFolderNode = value;
                NotifyOfPropertyChange(() => InheritFromText);
                NotifyOfPropertyChange(() => NearestNonInheritingParentFolderNode);
            }
        }

        /// <summary>
        /// The node whose values are shown while inheriting; null means the node uses its own list.
        /// The setter re-raises every property that depends on the inheriting state.
        /// </summary>
        private ScenarioEscalationOptionsNodeViewModel _escalationOptionsInheritingFolderNode;
        public ScenarioEscalationOptionsNodeViewModel EscalationOptionsInheritingFolderNode
        {
            get => _escalationOptionsInheritingFolderNode;
            private set
            {
                if (_escalationOptionsInheritingFolderNode == value)
                    return;

                _escalationOptionsInheritingFolderNode = value;
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => EscalationValues);
                NotifyOfPropertyChange(() => IsInheriting);
                NotifyOfPropertyChange(() => CanAddRow);
                NotifyOfPropertyChange(() => CanRemoveRows);
                NotifyOfPropertyChange(() => EscalationOptionsInheritingFolderNode);
            }
        }

        private BindableCollectionEx<ResourceEscalationValueViewModel> _selectedRows = new BindableCollectionEx<ResourceEscalationValueViewModel>(true);
        public BindableCollectionEx<ResourceEscalationValueViewModel> SelectedRows
        {
            get => _selectedRows;
            private set
            {
                if (_selectedRows == value)
                    return;

                _selectedRows = value;
                NotifyOfPropertyChange(() => CanRemoveRows);
                NotifyOfPropertyChange(() => SelectedRows);
            }
        }

        /// <summary>
        /// The node's own values. They stay untouched while the node inherits, so turning
        /// inheritance off shows them again.
        /// </summary>
        private readonly BindableCollectionEx<ResourceEscalationValueViewModel> _escalationValues = new BindableCollectionEx<ResourceEscalationValueViewModel>(true);

        /// <summary>
        /// CustomValidation passes this property's current value, own or inherited, to
        /// ValidateEscalationValues.
        /// </summary>
        [CollectionValidate]
        [CustomValidation(typeof(ScenarioEscalationOptionsNodeViewModel), nameof(ValidateEscalationValues))]
        public BindableCollectionEx<ResourceEscalationValueViewModel> EscalationValues
        {
            get
            {
                // While inheriting, this returns the source node's collection object itself, not a
                // copy.
                if (!IsInheriting)
                    return _escalationValues;
                return EscalationOptionsInheritingFolderNode.EscalationValues;
            }
        }

        /// <summary>
        /// Gets the escalation values for this node. Intended for restoring non-inherited
        /// node specific escalation values in the ViewModel state, where we don't actually
        /// want to mess around with inherited values or other nodes.
        /// </summary>
        /// <returns>An Enumberable of Escalation dates and rates specific to this object </returns>
        public IEnumerable<ResourceEscalationValueViewModel> GetNodeSpecificEscalationValues()
        {
            // Returns a snapshot array of the own list and ignores any inherited source.
            return _escalationValues?.ToArray();
        }
        
        public bool ShowIsInheriting => !IsTopLevelNode;

        public bool IsInheriting
        {
            get => !IsTopLevelNode && EscalationOptionsInheritingFolderNode != null; //we can't inherit from the topmost folder as the base
            set
            {
                if (Equals(IsInheriting, value))
                    return;

                // Only turning inheritance on can throw here. Turning it off on the top-level node
                // already returns at the equality check, because IsInheriting is always false for
                // that node.
                if (IsTopLevelNode && value)
                    throw new ExpertEstimationException("The top-level node cannot be set to inherit.");

                // The setter does not set the source itself: IsInheriting stays false until
                // SetInheritingEscalationOptions receives a node.
                if (value)
                {
                    var request = new CashFlowScenarioEscalationOptionsInheritingParentRequest(Id, _lockScope);
                    _clientEventBroker.PublishClientRequest(request, true); 
                }
                else
                {
                    // Dropping the source also clears the selection, which may hold rows of the
                    // source node's list.
                    EscalationOptionsInheritingFolderNode = null;
                    SelectedRows.Clear();
                }

                NotifyOfPropertyChange(() => IsInheriting);
                NotifyOfPropertyChange(() => EscalationValues);
                // Other listeners learn of the change through this broker message, keyed by node
                // Id.
                _clientEventBroker.PublishClientMessage(new ScenarioEscalationResourceNodeInheritingChangedClientMessage(Id));
                NotifyOfPropertyChange(() => Summary);
                NotifyOfPropertyChange(() => EscalationValues);
                NotifyOfPropertyChange(() => CanAddRow);
                NotifyOfPropertyChange(() => CanRemoveRows);
                NotifyOfPropertyChange(() => IsInheriting);
            }
        }

        /// <summary>
        /// A non-null node switches this node to showing that node's values; null switches it back
        /// to its own list.
        /// </summary>
        public void SetInheritingEscalationOptions(ScenarioEscalationOptionsNodeViewModel inheritingNode)
        {
            EscalationOptionsInheritingFolderNode = inheritingNode;

            NotifyOfPropertyChange(() => IsInheriting);
            NotifyOfPropertyChange(() => EscalationValues);
        }

        public void SetNearestNonInheritingParentNode(ScenarioEscalationOptionsNodeViewModel newarestNonInheritingNode)
        {
            NearestNonInheritingParentFolderNode = newarestNonInheritingNode;
        }

        public bool CanAddRow => !IsInheriting;
        public void AddRow()
        {
            if (IsInheriting)
                return;

            // The new row's date is today when the own list is empty. Otherwise it is one day
            // after the latest date, so a list ending on day D gets D plus one day.
            var orderedValues = _escalationValues.OrderBy(v => v.Date);
            var date = orderedValues.IsNullOrEmpty()
                ? DateTime.Today
                : orderedValues.Last().Date.AddDays(1);

            // A new row takes over the rate of the last listed value;
            // the first row starts from the node's own calculated rate.
            var last = orderedValues.LastOrDefault();

            // The first row starts from _nodeCalculatedRate and later rows from the latest value's
            // Rate. Only resource nodes pass this rate on; folder nodes pass null.
            decimal? rate;
            if (last == null)
                rate = _nodeCalculatedRate;
            else
                rate = last.Rate;

            // The new value's model takes 0 and an empty string as its other arguments, and every
            // value shares the same date uniqueness check.
            _escalationValues.Add(
                _resourceEscalationValueFactory(
                    new ResourceTypeEscalationModel(date, 0, ""),
                    ValidateDateIsUnique,
                    IsResourceNode
                        ? rate
                        : null));

            // The selection is replaced by the new row, which Add placed at the end of the list.
            SelectedRows.Clear();
            SelectedRows.Add(_escalationValues.Last());
        }

        private bool ValidateDateIsUnique(DateTime escDate)
        {
            // The count includes the value being checked, so one match is unique; two rows on the
            // same date give 2 and fail.
            var escalationsWithSameDate = _escalationValues.Count(e => e.Date == escDate);
            return escalationsWithSameDate <= 1;
        }

        public bool CanRemoveRows => !IsInheriting && SelectedRows.Any();
        public void RemoveRows()
        {
            if (IsInheriting) return;

            // The selection is copied before removal because SelectedRows is cleared right after.
            var rows = SelectedRows.ToArray();
            _escalationValues.RemoveRange(rows);
            SelectedRows.Clear();

            // The first remaining value is selected again, so CanRemoveRows stays true while rows
            // remain.
            if (_escalationValues.Any())
                SelectedRows.Add(_escalationValues.First());
        }

        public static ValidationResult ValidateEscalationValues(BindableCollectionEx<ResourceEscalationValueViewModel> values, ValidationContext validationContext)
        {
            ValidationResult result = ValidationResult.Success;
            // A null or empty collection passes without looking at the object instance.
            if (values.IsNullOrEmpty())
                return result;

            var viewModel = validationContext.ObjectInstance as ScenarioEscalationOptionsNodeViewModel;
            if (viewModel == null)
                throw new ValidationException("Cannot validate object based on unidentified type.");

            // The check runs on the instance's own list (_escalationValues), not on the collection
            // passed in.
            result = viewModel.ValidateResourceTypeDates();

            return result;
        }

        public ValidationResult ValidateResourceTypeDates()
        {
            // Values are grouped by exact Date; for example, dates D, D and E give a group of two
            // for D, which fails.
            bool resourceHasDuplicateDates =
                _escalationValues.GroupBy(v => v.Date)
                    .Any(g => g.Count() > 1);
            if (!resourceHasDuplicateDates)
                return ValidationResult.Success;

            var message = Name + " contains duplicate escalation values for the same date.";
            // Every failing validation pass also raises an error alert as a side effect.
            Alert.OfError("Cash Flow Scenario Escalation Options", message);
            return new ValidationResult(message);
        }

        public void Dispose()
        {
            // Only the selection handler is detached here.
            SelectedRows.CollectionChanged -= SelectionChanged;
        }

        /// <summary>
        /// Reacts only to Rate changes. Among later-dated values, only the nearest one gets the new
        /// rate as its current rate. For example, with values on D1, D2 and D3, editing D1's rate
        /// updates D2 only.
        /// </summary>
        private void EsclationValueChanged(object sender, NotifyCollectionItemChangeEventArgs<ResourceEscalationValueViewModel> e)
        {
            if (e.PropertyName != nameof(ResourceEscalationValueViewModel.Rate))
                return;

            var updatedValueVm = e.Item;
            var subsequentValuesVms = _escalationValues.Where(v => v.Date > updatedValueVm.Date);
            if (!subsequentValuesVms.Any())
                return;

            var newRate = updatedValueVm.Rate;

            subsequentValuesVms.OrderBy(v => v.Date)
                .First()
                .SetResourceCurrentRate(newRate);
        }

        /// <summary>
        /// Besides refreshing bindings, this publishes a dates-changed message with this Id. Handle
        /// uses that message so that nodes inheriting from this one can refresh their Summary.
        /// </summary>
        private void SelectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => EscalationValues);
            NotifyOfPropertyChange(() => CanRemoveRows);

            _clientEventBroker.PublishClientMessage(new ScenarioEscalationDatesChangedClientMessage(Id));
        }

        private void CreateEscalationValues()
        {
            // Starting rates chain through the dated values: the first starts from the node's
            // calculated rate, and each later one starts from the previous value's Rate.
            decimal? currentRate = _nodeCalculatedRate;

            var createdEscalations = _nodeModel.EscalationValues
                .OrderBy(v => v.Date)
                .Select(v =>
                {
                    var vm = _resourceEscalationValueFactory(
                        v, ValidateDateIsUnique, currentRate);
                    currentRate = vm.Rate;
                    return vm;
                })
                .ToArray();

            // The list is cleared before the new values are added, so any earlier contents are
            // replaced.
            _escalationValues.Clear();
            _escalationValues.AddRange(createdEscalations);
        }

        public SavvyHelpTarget CashFlowScenarioOptionsEscalationPageInheritOptions => SavvyHelpTarget.CashFlowScenarioOptionsEscalationPageInheritOptions;

        public void Handle(ScenarioEscalationDatesChangedClientMessage message)
        {
            // Only nodes inheriting from the node named in the message refresh their Summary,
            // since their value count comes from that node.
            if (IsInheriting && EscalationOptionsInheritingFolderNode.Id == message.NodeIdUpdated)
                NotifyOfPropertyChange(() => Summary);
        }
    }
}
