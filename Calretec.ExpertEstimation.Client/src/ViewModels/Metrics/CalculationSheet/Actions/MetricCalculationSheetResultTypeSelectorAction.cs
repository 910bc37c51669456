/*
 * Ribbon combo box that shows and changes the Metric Result Type of the calculation sheet
 * identified by the action's LockScope. Values lists every MetricResultType name, and EditValue
 * exposes the current one as text. A user choice that parses to a different type is stored and
 * announced in a selection-changed message carrying the LockScope. An initialized message for the
 * same scope sets the value without publishing anything, so loading a sheet does not send a change
 * back out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Manage.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using ViewIds = Calretec.ExpertEstimation.Constants.ViewIds;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Actions;

[RibbonOwnerViewId(ViewIds.MetricCalculationSheets)]
[MinimumProductEdition(FeatureToggling.Editions.Consultant)]
[Privilege(typeof(EditMetricPrivilege))]
[RibbonGroup(RibbonGroup.HomeMetricCalculationSheetsEdit, 2)]
[RibbonKeyTip("RT")]
[RibbonGlyph("Edit", IconSize.Size14)]
[RibbonCaption("Result Type")]
[RibbonToolTip("Select the Metric Result Type.")]
public sealed class MetricCalculationSheetResultTypeSelectorAction
    : ScopedActionBase, IComboboxButtonAction, IHandle<MetricCalculationSheetResultTypeInitializedClientMessage>
{
    private readonly IClientEventBroker _eventBroker;
    /// <summary>
    /// Holds the enum's default value until an initialized message or a user choice replaces it.
    /// </summary>
    private MetricResultType _selected;

    public MetricCalculationSheetResultTypeSelectorAction(
        ISecurityProvider securityProvider,
        IProductEditionProvider editionProvider,
        IClientEventBroker eventBroker)
        : base(securityProvider, editionProvider)
    {
        _eventBroker = eventBroker;
    }

    public string EditValue
    {
        get => _selected.ToString();
        set
        {
            // Identical text needs no work; the comparison is ordinal, so text that differs only
            // in case goes on to the parse.
            if (string.Equals(EditValue, value, StringComparison.Ordinal))
            {
                return;
            }

            // This overload of Enum.TryParse is case-sensitive; text that fails to parse, or that
            // names the current type, changes nothing and publishes nothing.
            if (Enum.TryParse<MetricResultType>(value, out var type) && type != _selected)
            {
                _selected = type;
                _eventBroker.PublishClientMessage(new MetricCalculationSheetResultTypeSelectionChangedClientMessage(LockScope, _selected));
            }

            // Raised even when the text was rejected, so a combo box holding unparseable text
            // re-reads EditValue and shows the stored name again.
            NotifyOfPropertyChange();
        }
    }

    public IEnumerable<string> Values => Enum
                                         .GetValues(typeof(MetricResultType)).Cast<MetricResultType>()
                                         .Select(resultType => resultType.ToString());

    public void Handle(MetricCalculationSheetResultTypeInitializedClientMessage message)
    {
        // Messages for other lock scopes concern other sheets and are ignored.
        if (message.LockScope != LockScope)
        {
            return;
        }

        _selected = message.ResultType;
        // Only the property notification is raised; an initialization publishes no
        // selection-changed message.
        NotifyOfPropertyChange(nameof(EditValue));
    }
}
