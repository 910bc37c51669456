/*
 * Supplies the fixed help metadata for the resource rate grid column of the direct cost schedule
 * through the ISavvyHelpItem properties. The class has no fields, so every getter stands alone and
 * can be read in any order. Title is the only value built from other members: it combines Target
 * and ElementType. Getters that return objects build new ones on each read.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Enums.SavvyHelp;
  using Extensions;
  using Binding;

  public class DirectCostScheduleResourceRateSavvyHelpItem: ISavvyHelpItem
  {
    public string Content
    {
      get { return DirectCostScheduleSavvyDescriptions.ResourceRate; }
    }

    public SavvyHelpTarget Target
    {
      get { return SavvyHelpTarget.DirectCostScheduleResourceRate; }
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
      // into the second, ending with a colon, so changing either property also changes the title.
      get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
    }

    public List<RelatedSavvyHelpTarget> RelatedHelpTargets
    {
      get
      {
        // Builds a new list of 21 targets on every read and wraps each one in
        // RelatedSavvyHelpTarget, keeping the listed order. A caller can change the returned list
        // without affecting later reads. The list includes this item's own target and also the
        // window target that ParentHelpTarget returns.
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
      // Each read creates a separate wrapper instance around the window target.
      get { return new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow); }
    }

    public string HelpFilePage
    {
      // The resource type, resource unit and unit items return the same page name.
      get { return "Direct_Cost_Schedule_Window.htm"; }
    }

    public string KnowledgeBaseCode
    {
      // The same code string is returned by the other three direct cost schedule items.
      get { return "3EE"; }
    }
  }
}
