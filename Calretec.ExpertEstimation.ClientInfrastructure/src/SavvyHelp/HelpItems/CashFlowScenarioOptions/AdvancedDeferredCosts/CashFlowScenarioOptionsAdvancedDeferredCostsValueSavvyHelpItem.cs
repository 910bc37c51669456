/*
 * Describes one help entry, for the value column of the advanced deferred costs page in the cash
 * flow scenario options. Content, target, element type and area are fixed values. The title is
 * built from the descriptions of the target and the element type, and the related targets are
 * rebuilt as a new list on every read.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CashFlowScenarioOptions.AdvancedDeferredCosts;

using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

public class CashFlowScenarioOptionsAdvancedDeferredCostsValueSavvyHelpItem: ISavvyHelpItem
{
    public string Content
    {
        get
        {
            return CashFlowScenarioOptionsSavvyDescriptions.AdvancedDeferredCostsValue;
        }
    }
    public SavvyHelpTarget Target
    {
        get
        {
            return SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsValue;
        }
    }
    public SavvyHelpElementType ElementType
    {
        get
        {
            return SavvyHelpElementType.GridColumn;
        }
    }

    public SavvyHelpArea Area
    {
        get
        {
            return SavvyHelpArea.CashFlowScenarioOptions;
        }
    }

    public string Title
    {
        get
        {
            // Joins the target's description and the element type's description with a space and
            // ends with a colon, in the form "{target} {type}:". A new string is built on each
            // read.
            return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
        }
    }

    public List<RelatedSavvyHelpTarget> RelatedHelpTargets
    {
        get
        {
            // Five related targets in a fixed order: window, page, date, description and
            // cumulative value. Changing a returned list does not affect later reads.
            return new List<SavvyHelpTarget>()
                       {
                           SavvyHelpTarget.CashFlowScenarioOptionsWindow,
                                SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsPage,
                                SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDate,
                                SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsDescription,
                                SavvyHelpTarget.CashFlowScenarioOptionsAdvancedDeferredCostsCumulativeValue
                       }.Select((t) =>
                       {
                           // Each target is wrapped in its own new RelatedSavvyHelpTarget.
                           return new RelatedSavvyHelpTarget(t);
                       }).ToList();
        }
    }
}
