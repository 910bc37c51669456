/*
 * Loads one calculation sheet's penalty rate classifications as local row copies, lets them be
 * changed only while the sheet's classifications lock is held, and answers the broker's requests
 * for the rows, for save permission and for the data to save. Initialize sets LockRecordId from
 * the provider before it loads the rows and attaches the lock behaviour. Start edit takes the lock
 * and sets IsEditing, which publishes the editing state for this scope. Save and cancel give the
 * lock back, and cancel also throws away edits by reloading from the provider. Closing while
 * editing gives the lock back through UnlockFromClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates
{
    /// <summary>
    /// The penalty rate classifications of one resource calculation sheet (opened with the
    /// parameter calculationSheetId). The rows come from the calculation templates provider; they
    /// are edited under the sheet's classifications lock, added and removed by the ribbon actions
    /// and saved by the save action (which asks this screen for the data); cancelling reloads them.
    /// </summary>
    [ViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    public class PenaltyRateClassificationsViewModel : ViewModel,
        IHandle<GetLineItemsClientRequest<PenaltyRateClassificationViewModel>>,
        IHandle<ChangeIsEditingClientRequest>,
        IHandle<CanSaveClientRequest>,
        IHandle<DataToSaveClientRequest<PenaltyRateClassificationMetadataListDto>>
    {
        private readonly IResourceCalculationTemplatesProvider _templatesProvider;
        private readonly IViewModelLockBehaviour _viewModelLockBehaviour;
        private PenaltyRateClassificationViewModel _focusedItem;
        private bool _isEditing;

        public PenaltyRateClassificationsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IResourceCalculationTemplatesProvider templatesProvider, IViewModelLockBehaviour viewModelLockBehaviour,
            Guid calculationSheetId)
            : base(clientEventBroker, securityProvider)
        {
            _templatesProvider = templatesProvider;
            _viewModelLockBehaviour = viewModelLockBehaviour;
            CalculationSheetId = calculationSheetId;
            DisplayName = "Penalty Rate Classifications";
        }

        public Guid CalculationSheetId { get; }

        /// <summary>
        /// The property has only a getter, so this one collection instance lasts for the whole
        /// screen. PopulateData replaces its contents, so bindings and anyone handed it through
        /// GetLineItems keep seeing the current rows.
        /// </summary>
        public BindableCollectionEx<PenaltyRateClassificationViewModel> PenaltyRateClassifications { get; } =
            new BindableCollectionEx<PenaltyRateClassificationViewModel>();

        public PenaltyRateClassificationViewModel FocusedItem
        {
            get => _focusedItem;
            // This setter publishes a selection message on every set, even when the value is the
            // same. The selection holds one row, or is empty for null, and AllItems is the full
            // list.
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<PenaltyRateClassificationViewModel>(LockScope,
                    value == null ? Array.Empty<PenaltyRateClassificationViewModel>() : new[] { value }, value)
                {
                    AllItems = PenaltyRateClassifications
                });
            }
        }

        public bool IsEditing
        {
            get => _isEditing;
            set
            {
                // This guard keeps repeated start-edit or save requests from publishing
                // IsEditingChangedClientMessage again.
                if (_isEditing == value)
                {
                    return;
                }

                _isEditing = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new IsEditingChangedClientMessage(LockScope, _isEditing));
            }
        }

        public override IEnumerable<IResult> Initialize()
        {
            foreach (var result in base.Initialize())
            {
                yield return result;
            }

            // The lock record id is fetched before the rows load and before the lock behaviour is
            // attached to this screen.
            LockRecordId = _templatesProvider.GetPenaltyRateClassificationsLockId(CalculationSheetId);
            PopulateData();
            _viewModelLockBehaviour.Attach(this);
            IsReady = true;
        }

        /// <summary>
        /// Copies of the provider's rows, so edits stay local until they are saved.
        /// </summary>
        public override void PopulateData()
        {
            // Each copy gets this screen's LockScope and the provider row's Id, so saved rows keep
            // the ids they were loaded with. ToArray builds the whole list before it replaces the
            // old one.
            PenaltyRateClassifications.ReplaceWith(_templatesProvider.GetPenaltyRateClassifications(CalculationSheetId)
                .Select(c => new PenaltyRateClassificationViewModel(LockScope)
                {
                    Id = c.Id,
                    Name = c.Name,
                    Description = c.Description,
                    Factor = c.Factor,
                    IsNameReadOnly = c.IsNameReadOnly
                })
                .ToArray());
            // Focus goes to the first row, or to null when the sheet has no classifications;
            // either way the setter publishes the selection.
            FocusedItem = PenaltyRateClassifications.FirstOrDefault();
        }

        public void Handle(GetLineItemsClientRequest<PenaltyRateClassificationViewModel> message)
        {
            // This hands out the live collection, not a copy, so a requester that adds or removes
            // rows changes this grid's rows.
            message.Items = PenaltyRateClassifications;
            message.IsHandled = true;
        }

        /// <summary>
        /// Editing takes the sheet's classifications lock; cancel reloads the rows, save and cancel
        /// give the lock back.
        /// </summary>
        public void Handle(ChangeIsEditingClientRequest message)
        {
            // The request is marked handled even for reasons that this method then ignores.
            message.IsHandled = true;
            if (message.Reason == ChangeIsEditingReason.StartEdit)
            {
                // If the lock is refused, IsEditing stays false and the rows stay read-only.
                if (!_viewModelLockBehaviour.Lock())
                {
                    Alert.OfError(DisplayName, "The penalty rate classifications could not be locked for editing: they are being edited by another user.");
                    return;
                }

                IsEditing = true;
                return;
            }

            // Only cancel and save end an edit here; any other reason leaves the lock and the
            // editing state as they are.
            if (message.Reason != ChangeIsEditingReason.CancelEdit && message.Reason != ChangeIsEditingReason.Save)
            {
                return;
            }

            // The lock is given back before the reload, and save does no reload, so the saved rows
            // stay on screen as edited.
            _viewModelLockBehaviour.Unlock();
            IsEditing = false;
            if (message.Reason == ChangeIsEditingReason.CancelEdit)
            {
                PopulateData();
            }
        }

        /// <summary>
        /// Every row needs a unique, non-empty name.
        /// </summary>
        public void Handle(CanSaveClientRequest message)
        {
            // Names are trimmed only for this check. For example, " Day " and "day" become "Day"
            // and "day"; case-insensitive Distinct counts 1 against 2 rows, so CanSave is false. A
            // null name stays null and fails the empty test. With no rows, CanSave is true.
            var names = PenaltyRateClassifications.Select(c => c.Name?.Trim()).ToArray();
            message.CanSave = names.All(n => !string.IsNullOrEmpty(n))
                              && names.Distinct(StringComparer.OrdinalIgnoreCase).Count() == names.Length;
            message.IsHandled = true;
        }

        public void Handle(DataToSaveClientRequest<PenaltyRateClassificationMetadataListDto> message)
        {
            // Names are sent as typed, untrimmed. Each row's Id, Name, Description and Factor go
            // into the DTO.
            message.Data = new PenaltyRateClassificationMetadataListDto
            {
                CalculationSheetId = CalculationSheetId,
                PenaltyRateClassifications = PenaltyRateClassifications.Select(c => new PenaltyRateClassificationMetadataDto
                {
                    Id = c.Id,
                    Name = c.Name,
                    Description = c.Description,
                    Factor = c.Factor
                }).ToArray()
            };
            message.IsHandled = true;
        }

        public override IEnumerable<IResult> GetCloseRoutine()
        {
            // Closing while editing gives the lock back without reloading, so unsaved edits go
            // away with the screen.
            if (IsEditing)
            {
                _viewModelLockBehaviour.UnlockFromClose();
                IsEditing = false;
            }

            return base.GetCloseRoutine();
        }
    }
}
