/*
 * Shared logic for ribbon toggles that set one boolean flag on the selected calculation sheet
 * lines. It tracks the selection from selection-changed messages. On execution it maps every
 * distinct, non-null selected line to the negation of IsChecked, asks the event broker for the
 * operation handler of its lock scope and runs the subclass's reversible operation through it.
 * Both selection and formatting messages make bound controls read IsChecked again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Actions;

/// <summary>
/// Base of the on/off formatting toggles of the calculation sheet (italics, underline). It keeps
/// the selected lines; running it sets the flag on all of them to the opposite of the checked
/// state, as one undoable operation.
/// </summary>
public abstract class FormattingBaseAction : ReadOnlyAwareDirectActionBase, ICheckButtonAction,
    IHandle<SelectionChangedClientMessage<MetricCalculationSheetLineViewModel>>, IHandle<FormattingUpdatedClientMessage>
{
    private readonly IClientEventBroker _clientEventBroker;

    protected FormattingBaseAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(securityProvider, productEditionProvider)
    {
        _clientEventBroker = clientEventBroker;
    }

    /// <summary>
    /// Null until the first selection message arrives.
    /// </summary>
    protected MetricCalculationSheetLineViewModel[] SelectedItems { get; private set; }

    /// <summary>
    /// Subclasses derive this from the current selection. Its value before execution decides what
    /// gets written.
    /// </summary>
    public abstract bool IsChecked { get; set; }

    protected abstract IReversibleOperation GetReversibleOperation(ReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool> requests);

    public override IEnumerable<string> CanExecuteFailedReasons
    {
        get
        {
            foreach (var reason in base.CanExecuteFailedReasons)
            {
                yield return reason;
            }

            // Covers both a null selection, before any message has arrived, and an empty one.
            if (SelectedItems.IsNullOrEmpty())
            {
                yield return Properties.Resources.NoItemSelectedErrorMessage;
            }
        }
    }

    public override void OnExecute()
    {
        if (SelectedItems.IsNullOrEmpty())
        {
            return;
        }

        // Every line gets the same value: if IsChecked is true they all get false, otherwise they
        // all get true.
        var value = !IsChecked;
        // Nulls and duplicates are removed first because ToDictionary throws on a null or repeated
        // key.
        var requests = new ReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool>(
            SelectedItems.WithoutNullElements().Distinct().ToDictionary(line => line, _ => value));

        // The handler is read right after publishing, so a subscriber must fill OperationHandler
        // synchronously during PublishClientRequest.
        var request = new OperationHandlerClientRequest(LockScope);
        _clientEventBroker.PublishClientRequest(request);
        request.OperationHandler.Execute(GetReversibleOperation(requests));

        // The flags have changed, so can-execute and the checked state are evaluated again.
        NotifyCanExecuteChanged();
        NotifyOfPropertyChange(nameof(IsChecked));
    }

    public void Handle(SelectionChangedClientMessage<MetricCalculationSheetLineViewModel> message)
    {
        // The array is stored as given, null included.
        SelectedItems = message.SelectedItems;
        NotifyCanExecuteChanged();
        NotifyOfPropertyChange(nameof(IsChecked));
    }

    /// <summary>
    /// Formatting can change without the selection changing, so the checked state is read again.
    /// </summary>
    public void Handle(FormattingUpdatedClientMessage message)
    {
        NotifyOfPropertyChange(nameof(IsChecked));
    }
}
