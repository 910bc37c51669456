/*
 * Supplies the fixed help metadata for the resource type grid column of the direct cost schedule
 * through the ISavvyHelpItem properties. The class has no fields, so every getter is independent
 * and order of access does not matter. Title is derived from Target and ElementType, and the
 * getters that return objects create new ones each time they are read.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Enums.SavvyHelp;
  using Extensions;
  using Binding;

  public class DirectCostScheduleResourceTypeSavvyHelpItem: ISavvyHelpItem
  {
    public string Content
    {
      get { return DirectCostScheduleSavvyDescriptions.ResourceType; }
    }

    public SavvyHelpTarget Target
    {
      get { return SavvyHelpTarget.DirectCostScheduleResourceType; }
    }

    public SavvyHelpElementType ElementType
    {
      get { return SavvyHelpElementType.GridColumn; }
    }

    public SavvyHelpArea Area
    {
      get { return SavvyHelpArea.DirectCostSchedule; }
    }

    public String Title
    {
      // Puts the GetDescription text of Target into the first placeholder and that of ElementType
      // into the second, ending with a colon, so the title follows any change to those two
      // properties.
      get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
    }

    public List<RelatedSavvyHelpTarget> RelatedHelpTargets
    {
      get
      {
        // Returns a freshly built list of 21 wrapped targets in the listed order, so changes a
        // caller makes to it do not carry over to the next read. This item's own resource type
        // target is part of the list, and so is the window target that also serves as the parent.
        return new List<SavvyHelpTarget>
               {
        SavvyHelpTarget.DirectCostScheduleResourceDescription, SavvyHelpTarget.DirectCostScheduleResourceUnit, SavvyHelpTarget.DirectCostScheduleResourceRate, SavvyHelpTarget.DirectCostScheduleResourceType, SavvyHelpTarget.DirectCostScheduleEstimatedTotal, SavvyHelpTarget.DirectCostScheduleEstimatedRate, SavvyHelpTarget.DirectCostScheduleEstimateRepresents, SavvyHelpTarget.DirectCostScheduleDescription, SavvyHelpTarget.DirectCostScheduleExcluded, SavvyHelpTarget.DirectCostScheduleFormula, SavvyHelpTarget.DirectCostScheduleInformation, SavvyHelpTarget.DirectCostScheduleItemNumber, SavvyHelpTarget.DirectCostScheduleItemState, SavvyHelpTarget.DirectCostScheduleItemType, SavvyHelpTarget.DirectCostScheduleLineNumber, SavvyHelpTarget.DirectCostScheduleParentLineNumber, SavvyHelpTarget.DirectCostScheduleProvisionalSum, SavvyHelpTarget.DirectCostScheduleResourceName, SavvyHelpTarget.DirectCostScheduleAnticipatedTotal, SavvyHelpTarget.DirectCostScheduleAnticipatedRate, SavvyHelpTarget.DirectCostScheduleWindow
               }
               .Select(t => new RelatedSavvyHelpTarget(t))
               .ToList();
      }
    }

    public RelatedSavvyHelpTarget ParentHelpTarget
    {
      // Each read returns a separate wrapper instance around the window target.
      get { return new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow); }
    }

    public string HelpFilePage
    {
      // The resource rate, resource unit and unit items return this same page name.
      get { return "Direct_Cost_Schedule_Window.htm"; }
    }

    public string KnowledgeBaseCode
    {
      // This matches the code returned by the other three items in this area.
      get { return "3EE"; }
    }
  }
}
