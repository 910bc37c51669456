/*
 * Supplies the fixed help metadata for the unit grid column of the direct cost schedule through
 * the ISavvyHelpItem properties. The class has no fields, so each getter is independent and the
 * getters can be read in any order. Title is derived from Target and ElementType, and the getters
 * that return objects allocate new ones per access.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Enums.SavvyHelp;
  using Extensions;
  using Binding;

  public class DirectCostScheduleUnitSavvyHelpItem: ISavvyHelpItem
  {
    public string Content
    {
      get { return DirectCostScheduleSavvyDescriptions.Unit; }
    }

    public SavvyHelpTarget Target
    {
      get { return SavvyHelpTarget.DirectCostScheduleUnit; }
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
      // into the second, ending with a colon, so the title tracks those two properties.
      get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
    }

    public List<RelatedSavvyHelpTarget> RelatedHelpTargets
    {
      get
      {
        // Builds a new list of 21 wrapped targets on each read, in the listed order. Unlike the
        // resource items, this list does not contain the item's own DirectCostScheduleUnit target.
        // It does contain the window target that ParentHelpTarget also returns.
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
      // Each read creates a separate wrapper around the window target.
      get { return new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow); }
    }

    public string HelpFilePage
    {
      // The three resource items return this same page name.
      get { return "Direct_Cost_Schedule_Window.htm"; }
    }

    public string KnowledgeBaseCode
    {
      // This is the same code the three resource items return.
      get { return "3EE"; }
    }
  }
}
