/*
 * Supplies the fixed help metadata for the resource unit grid column of the direct cost schedule
 * through the ISavvyHelpItem properties. The class has no fields, so the getters share no state
 * and can be called in any order. Title is composed from Target and ElementType, while
 * RelatedHelpTargets and ParentHelpTarget build new objects on every access.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Enums.SavvyHelp;
  using Extensions;
  using Binding;

  public class DirectCostScheduleResourceUnitSavvyHelpItem: ISavvyHelpItem
  {
    public string Content
    {
      get { return DirectCostScheduleSavvyDescriptions.ResourceUnit; }
    }

    public SavvyHelpTarget Target
    {
      get { return SavvyHelpTarget.DirectCostScheduleResourceUnit; }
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
      // into the second, ending with a colon, so editing either property also changes this title.
      get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
    }

    public List<RelatedSavvyHelpTarget> RelatedHelpTargets
    {
      get
      {
        // Builds and wraps a new list of 21 targets on every read, in the order written here, so
        // callers cannot affect one another through the returned list. It contains this item's own
        // resource unit target and also the window target that is returned as the parent.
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
      // Each read yields a distinct wrapper around the window target.
      get { return new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow); }
    }

    public string HelpFilePage
    {
      // This is the same page name the resource rate, resource type and unit items return.
      get { return "Direct_Cost_Schedule_Window.htm"; }
    }

    public string KnowledgeBaseCode
    {
      // This is the same code the other three direct cost schedule items return.
      get { return "3EE"; }
    }
  }
}
