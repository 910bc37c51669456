/*
 * Works out one effective colour for every known formatting element and copies the results onto a
 * single FormattingModel that the rest of the client reads. The precedence is: a project-level
 * colour when its Override flag is set, then the active display-options profile in user settings,
 * then the default declared by the element's attribute. Load sets IsLoaded and pulls project
 * properties from the query service. A project-properties message supplies its own elements, and
 * an options message fetches them again from the service. Both handlers then publish
 * ProjectFormattingPropertiesUpdatedClientMessage, and Clear returns the provider to the unloaded
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Formatting;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers;

/// <summary>
/// Recomputes colours in response to two client messages; IsLoaded and _formattingModel are the
/// only state shared between the entry points.
/// </summary>
public class FormattingProvider :
    IFormattingProvider,
    IHandle<OptionsUpdatedClientMessage>,
    IHandle<ProjectPropertiesUpdatedClientMessage>
{
    private readonly IUserSettingsProvider _userSettingsProvider;
    /// <summary>
    /// Null until the first recompute after Load and reset to null by Clear; between those points
    /// the same instance is mutated in place on every recompute.
    /// </summary>
    private FormattingModel? _formattingModel;
    private readonly IClientEventBroker _clientEventBroker;
    private readonly IProjectQueryService _projectQueryService;

    /// <summary>
    /// Gates every recompute: while false, option changes and project-property messages leave the
    /// model untouched.
    /// </summary>
    public bool IsLoaded { get; private set; }

    public FormattingProvider(IUserSettingsProvider userSettingsProvider,
        IClientEventBroker clientEventBroker, IProjectQueryService projectQueryService)
    {
        _userSettingsProvider = userSettingsProvider;
        _clientEventBroker = clientEventBroker;
        _projectQueryService = projectQueryService;
    }

    /// <summary>
    /// After this the FormattingModel property returns null until Load runs again and the next
    /// recompute creates a fresh model.
    /// </summary>
    public void Clear()
    {
        _formattingModel = null;
        IsLoaded = false;
    }

    /// <summary>
    /// Falls back at two levels: a missing options setting yields a default DisplayOptionsModel,
    /// and no active profile yields a default profile; SingleOrDefault throws if more than one
    /// profile is marked active.
    /// </summary>
    private DisplayOptionsFormattingProfileModel GetActiveProfile()
    {
        var optionsModel = _userSettingsProvider.GetSetting<OptionsModel>(s => s.Options)?.DisplayOptions ??
                           new DisplayOptionsModel();
        var displayOptionsFormattingProfileModel = optionsModel.FormattingProfiles.SingleOrDefault(i => i.IsActive) ??
                                                   new DisplayOptionsFormattingProfileModel();
        return displayOptionsFormattingProfileModel;
    }

    /// <summary>
    /// IsLoaded must be set before the recompute, because
    /// PopulateAndUpdateEffectiveColoursPerFormattingElement returns immediately while it is false.
    /// </summary>
    public void Load(CancellationToken cancelToken)
    {
        IsLoaded = true;
        PopulateAndUpdateEffectiveColoursPerFormattingElement(GetProjectDisplayFormattingElements());
    }

    public FormattingModel? FormattingModel => _formattingModel;

    /// <summary>
    /// Uses the formatting elements carried by the message instead of querying the service; the
    /// notification is published even when the provider is not loaded, in which case the model is
    /// left as it was.
    /// </summary>
    public void Handle(ProjectPropertiesUpdatedClientMessage message)
    {
        PopulateAndUpdateEffectiveColoursPerFormattingElement(message.ProjectFormattingProperties.FormattingElements);
        _clientEventBroker.PublishClientMessage(new ProjectFormattingPropertiesUpdatedClientMessage());
    }

    /// <summary>
    /// An options change alters only the profile layer, but the whole resolution is redone, so the
    /// project elements are fetched again from the service.
    /// </summary>
    public void Handle(OptionsUpdatedClientMessage message)
    {
        if (!IsLoaded) return;

        PopulateAndUpdateEffectiveColoursPerFormattingElement(GetProjectDisplayFormattingElements());
        _clientEventBroker.PublishClientMessage(new ProjectFormattingPropertiesUpdatedClientMessage());
    }

    /// <summary>
    /// Sends a new GetProjectProperties request on each call; nothing is cached here.
    /// </summary>
    private List<ProjectPropertiesDisplayFormattingElement> GetProjectDisplayFormattingElements()
    {
        return _projectQueryService
            .GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties.Display.FormattingElements;
    }

    /// <summary>
    /// A null argument is treated as having no project entries, so every element falls through to
    /// the profile or to its attribute default.
    /// </summary>
    private void PopulateAndUpdateEffectiveColoursPerFormattingElement(
        IEnumerable<ProjectPropertiesDisplayFormattingElement>? projectPropertiesFormattingElements)
    {
        if (!IsLoaded) return;

        // Created only on the first recompute and reused afterwards, so holders of the
        // FormattingModel reference see the updated colours.
        _formattingModel ??= new FormattingModel();

        DisplayOptionsFormattingElementModel[] options = GetActiveProfile().FormattingElements;

        Dictionary<FormattingElement, Color?> effectiveColoursPerFormattingElement =
            new();

        // Profile entries name their element as text, so this map turns each known element's
        // ToString() form back into the element value.
        var knownElementsByStringName =
            CommonConstants.FormattingElements.ToDictionary(i => i.ToString(), i => i);

        // Profile entries whose ElementName matches no known element are dropped; two entries with
        // the same known name make ToDictionary throw.
        var optionsColourDictionary =
            options.Where(i => knownElementsByStringName.ContainsKey(i.ElementName))
                .ToDictionary(i => knownElementsByStringName[i.ElementName], i => i);

        // Keyed by element, so a duplicate Element in the project list makes ToDictionary throw; a
        // null list becomes an empty map.
        var projectColourDictionary =
            projectPropertiesFormattingElements?.ToDictionary(i => i.Element, i => i)
            ?? new Dictionary<FormattingElement, ProjectPropertiesDisplayFormattingElement>();

        // Example: if the project lists CellBadBackground with Override false and the active
        // profile has a colour for it, the profile colour is used; with Override true the project
        // colour is used whatever the profile says.
        foreach (var formattingElement in knownElementsByStringName.Values)
        {
            Color? effectiveColour;

            // A project entry only counts when Override is set; otherwise it is ignored entirely
            // and the profile is consulted next.
            if (projectColourDictionary.ContainsKey(formattingElement) && projectColourDictionary[formattingElement].Override)
            {
                effectiveColour = projectColourDictionary[formattingElement].Colour;
            }
            else if (optionsColourDictionary.ContainsKey(formattingElement))
            {
                effectiveColour = optionsColourDictionary[formattingElement].Color;
            }
            else
            {
                // Last resort for an element that is neither overridden by the project nor present
                // in the active profile: the colour comes from the
                // FormattingElementDefaultColourAttribute declared on the element.
                var defaultElementColourAttribute = formattingElement.GetAttribute<FormattingElementDefaultColourAttribute>();
                effectiveColour = defaultElementColourAttribute.DefaultColour;
            }

            // Every known element gets an entry, which may be null; the reads below index this map
            // directly, so each element they name must be in CommonConstants.FormattingElements or
            // a KeyNotFoundException is thrown.
            effectiveColoursPerFormattingElement[formattingElement] = effectiveColour;
        }

        // Resolved colours are copied onto named model properties one at a time, so a new
        // formatting element reaches the model only once it is in
        // CommonConstants.FormattingElements and has its own assignment here.
        _formattingModel.ParentHighlight = effectiveColoursPerFormattingElement[FormattingElement.CostScheduleParentHighlight];
        _formattingModel.ChildHighlight = effectiveColoursPerFormattingElement[FormattingElement.CostScheduleChildHighlight];
        _formattingModel.SumHighlight = effectiveColoursPerFormattingElement[FormattingElement.CostScheduleSumFormulaHighlight];
        _formattingModel.CostScheduleFormulaHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.CostScheduleFormulaHighlight];
        _formattingModel.CostScheduleStateUnfinishedForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostScheduleStateUnfinishedForeground];
        _formattingModel.CostScheduleStateCheckForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostScheduleStateCheckForeground];
        _formattingModel.CostScheduleStateFinishedForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostScheduleStateFinishedForeground];
        _formattingModel.CostScheduleStateIsQuotedForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostScheduleStateIsQuotedForeground];
        _formattingModel.CostScheduleProvisionalItemForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostScheduleProvisionalItemForeground];
        _formattingModel.CostScheduleStandardItemForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostScheduleStandardItemForeground];
        _formattingModel.CostEstimateFormulaHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.CostEstimateFormulaHighlight];
        _formattingModel.CostEstimateDefineHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.CostEstimateDefineHighlight];
        _formattingModel.CostEstimateSummationHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.CostEstimateSummationHighlight];
        _formattingModel.CostEstimateLabourResourceTypeForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostEstimateLabourResourceTypeForeground];
        _formattingModel.CostEstimateMaterialResourceTypeForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostEstimateMaterialResourceTypeForeground];
        _formattingModel.CostEstimatePlantResourceTypeForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostEstimatePlantResourceTypeForeground];
        _formattingModel.CostEstimateSubcontractResourceTypeForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostEstimateSubcontractResourceTypeForeground];
        _formattingModel.CostEstimateOtherResourceTypeForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostEstimateOtherResourceTypeForeground];
        _formattingModel.CostEstimateGroupResourceTypeForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CostEstimateGroupResourceTypeForeground];
        // The resource-state colours are separate keys from the cost schedule state colours above,
        // so the same state can be coloured differently in each place.
        _formattingModel.ResourceStatePluggedForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ResourceStatePluggedForeground];
        _formattingModel.ResourceStateUnpluggedForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ResourceStateUnpluggedForeground];
        _formattingModel.ResourceStateConfirmedForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ResourceStateConfirmedForeground];
        _formattingModel.ResourceStateUnfinishedForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ResourceStateUnfinishedForeground];
        _formattingModel.ResourceStateCheckForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ResourceStateCheckForeground];
        _formattingModel.ResourceStateFinishedForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ResourceStateFinishedForeground];
        _formattingModel.ProjectSummaryPositiveValueForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ProjectSummaryPositiveValueForeground];
        _formattingModel.ProjectSummaryNegativeValueForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ProjectSummaryNegativeValueForeground];
        _formattingModel.FocusedBySelectedFormulaForeground =
            effectiveColoursPerFormattingElement[FormattingElement.FocusedBySelectedFormulaForeground];
        _formattingModel.ProjectMessagesPositiveValueForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ProjectMessagesPositiveValueForeground];
        _formattingModel.ProjectMessagesNegativeValueForeground =
            effectiveColoursPerFormattingElement[FormattingElement.ProjectMessagesNegativeValueForeground];
        _formattingModel.TakeOffFormulaHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.TakeOffFormulaHighlight];
        _formattingModel.TakeOffSummationHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.TakeOffSummationHighlight];
        // The four spread allocation percentage colours are independent elements, each resolved
        // through the full precedence chain on its own.
        _formattingModel.SpreadAllocationPercentageAboveHundredForeground =
            effectiveColoursPerFormattingElement[FormattingElement.SpreadAllocationPercentageAboveHundredForeground];
        _formattingModel.SpreadAllocationPercentageHundredForeground =
            effectiveColoursPerFormattingElement[FormattingElement.SpreadAllocationPercentageHundredForeground];
        _formattingModel.SpreadAllocationPercentagePositiveForeground =
            effectiveColoursPerFormattingElement[FormattingElement.SpreadAllocationPercentagePositiveForeground];
        _formattingModel.SpreadAllocationPercentageNegativeForeground =
            effectiveColoursPerFormattingElement[FormattingElement.SpreadAllocationPercentageNegativeForeground];
        _formattingModel.MetricCalculationFormulaHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.MetricCalculationFormulaHighlight];
        _formattingModel.MetricCalculationSummationHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.MetricCalculationSummationHighlight];
        _formattingModel.ResourceCalculationFormulaHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.ResourceCalculationFormulaHighlight];
        _formattingModel.ResourceCalculationSummationHighlight =
            effectiveColoursPerFormattingElement[FormattingElement.ResourceCalculationSummationHighlight];
        // Background and foreground of the bad and good cell styles are separate elements, so a
        // profile can set one and leave the other to the project or attribute default.
        _formattingModel.CellBadBackground =
            effectiveColoursPerFormattingElement[FormattingElement.CellBadBackground];
        _formattingModel.CellBadForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CellBadForeground];
        _formattingModel.CellGoodBackground =
            effectiveColoursPerFormattingElement[FormattingElement.CellGoodBackground];
        _formattingModel.CellGoodForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CellGoodForeground];
        // The rate-only colours are keyed separately from the CostScheduleState and ResourceState
        // colours, so changing those elements does not affect these three.
        _formattingModel.CheckRateOnlyForeground =
            effectiveColoursPerFormattingElement[FormattingElement.CheckRateOnlyForeground];
        _formattingModel.FinishedRateOnlyForeground =
            effectiveColoursPerFormattingElement[FormattingElement.FinishedRateOnlyForeground];
        _formattingModel.UnfinishedRateOnlyForeground =
            effectiveColoursPerFormattingElement[FormattingElement.UnfinishedRateOnlyForeground];
    }
}
