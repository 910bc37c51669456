/*
 * Defines five help items for the overhead cost schedule grid. Each is a class implementing
 * ISavvyHelpItem whose properties return fixed values and keep no state. All five report the same
 * area, the GridColumn element type, the same parent target and the same help page. They differ in
 * their target and the description text they expose, and the last two also differ in their
 * related-target list. Title is built from Target and ElementType each time it is read, so
 * changing either property changes the heading. RelatedHelpTargets and ParentHelpTarget build new
 * objects on each read, so callers need no particular call order and share nothing between reads.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.OverheadCostSchedule
{
    /// <summary>
    /// Help item for the resource unit column. Its Content and Target come from the ResourceUnit
    /// entries, and every other value matches the sibling items in this file.
    /// </summary>
    public class OverheadCostScheduleResourceUnitSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                // The text is read from the shared descriptions holder on every access rather than
                // stored in the item, so callers see whatever that member returns at the time of
                // the read.
                return OverheadCostScheduleSavvyDescriptions.ResourceUnit;
            }
        }
        public SavvyHelpTarget Target
        {
            get
            {
                // This value supplies the first half of Title, so the heading follows the target
                // instead of being written out as a literal.
                return SavvyHelpTarget.OverheadCostScheduleResourceUnit;
            }
        }
        public SavvyHelpElementType ElementType
        {
            get
            {
                // Also feeds the second half of Title. Each class has its own copy of this getter,
                // so changing it here changes the heading of this item only.
                return SavvyHelpElementType.GridColumn;
            }
        }
        public SavvyHelpArea Area
        {
            get
            {
                // All five items in this file give this same area, which is the one value that
                // groups them apart from their targets.
                return SavvyHelpArea.OverheadCostSchedule;
            }
        }
        public string Title
        {
            get
            {
                // Joins the two descriptions with a space and ends with a colon. If the target's
                // description were "Resource Unit" and the element type's were "Grid Column", the
                // title would be "Resource Unit Grid Column:". Both parts are looked up again on
                // each read.
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Built anew on each read, so a caller that adds or removes entries does not
                // change what the next caller gets. The list includes this item's own target and
                // also the window target. Select and ToList keep the written order, giving 20
                // entries here.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.OverheadCostScheduleResourceDescription,
                    SavvyHelpTarget.OverheadCostScheduleResourceUnit,
                    SavvyHelpTarget.OverheadCostScheduleResourceRate,
                    SavvyHelpTarget.OverheadCostScheduleResourceType,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleInformation,
                    SavvyHelpTarget.OverheadCostScheduleItemNumber,
                    SavvyHelpTarget.OverheadCostScheduleQuantity,
                    SavvyHelpTarget.OverheadCostScheduleUnit,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedRate,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleFormula,
                    SavvyHelpTarget.OverheadCostScheduleParentLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleItemState,
                    SavvyHelpTarget.OverheadCostScheduleResourceName,
                    SavvyHelpTarget.OverheadCostScheduleExcluded,
                    SavvyHelpTarget.OverheadCostScheduleItemType,
                    SavvyHelpTarget.OverheadCostScheduleWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public RelatedSavvyHelpTarget ParentHelpTarget
        {
            get
            {
                // The window target is also the last entry of RelatedHelpTargets, so callers
                // receive it both as the parent and as a related item. A new object is built on
                // every read.
                return new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);
            }
        }

        public string HelpFilePage
        {
            get
            {
                // Every item in this file points at this one page, so renaming the page means
                // changing the literal in all five classes.
                return "Overhead_Cost_Schedule_Window.htm";
            }
        }
    }

    /// <summary>
    /// Help item for the resource rate column. Apart from Content and Target, it repeats the
    /// resource unit item value for value, including the 20-entry related list in the same order.
    /// </summary>
    public class OverheadCostScheduleResourceRateSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return OverheadCostScheduleSavvyDescriptions.ResourceRate;
            }
        }
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.OverheadCostScheduleResourceRate;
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
                return SavvyHelpArea.OverheadCostSchedule;
            }
        }
        public string Title
        {
            get
            {
                // Uses the same format as the other items, so this heading differs from the unit
                // item's only through the target's description.
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Identical to the list in the resource unit item. Edits to one list are not
                // shared with the other and must be copied by hand to keep them alike.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.OverheadCostScheduleResourceDescription,
                    SavvyHelpTarget.OverheadCostScheduleResourceUnit,
                    SavvyHelpTarget.OverheadCostScheduleResourceRate,
                    SavvyHelpTarget.OverheadCostScheduleResourceType,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleInformation,
                    SavvyHelpTarget.OverheadCostScheduleItemNumber,
                    SavvyHelpTarget.OverheadCostScheduleQuantity,
                    SavvyHelpTarget.OverheadCostScheduleUnit,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedRate,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleFormula,
                    SavvyHelpTarget.OverheadCostScheduleParentLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleItemState,
                    SavvyHelpTarget.OverheadCostScheduleResourceName,
                    SavvyHelpTarget.OverheadCostScheduleExcluded,
                    SavvyHelpTarget.OverheadCostScheduleItemType,
                    SavvyHelpTarget.OverheadCostScheduleWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public RelatedSavvyHelpTarget ParentHelpTarget
        {
            get
            {
                // Uses the same parent window as the rest of the file, and that window is again
                // the last related target.
                return new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);
            }
        }

        public string HelpFilePage
        {
            get
            {
                // Uses the same help page literal as the other four items.
                return "Overhead_Cost_Schedule_Window.htm";
            }
        }
    }

    /// <summary>
    /// Help item for the resource type column, built the same way as the rate and unit items, with
    /// a 20-entry related list.
    /// </summary>
    public class OverheadCostScheduleResourceTypeSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return OverheadCostScheduleSavvyDescriptions.ResourceType;
            }
        }
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.OverheadCostScheduleResourceType;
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
                return SavvyHelpArea.OverheadCostSchedule;
            }
        }
        public string Title
        {
            get
            {
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // ResourceType appears among the related targets, so this item's own column is
                // part of the list it offers.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.OverheadCostScheduleResourceDescription,
                    SavvyHelpTarget.OverheadCostScheduleResourceUnit,
                    SavvyHelpTarget.OverheadCostScheduleResourceRate,
                    SavvyHelpTarget.OverheadCostScheduleResourceType,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleInformation,
                    SavvyHelpTarget.OverheadCostScheduleItemNumber,
                    SavvyHelpTarget.OverheadCostScheduleQuantity,
                    SavvyHelpTarget.OverheadCostScheduleUnit,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedRate,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleFormula,
                    SavvyHelpTarget.OverheadCostScheduleParentLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleItemState,
                    SavvyHelpTarget.OverheadCostScheduleResourceName,
                    SavvyHelpTarget.OverheadCostScheduleExcluded,
                    SavvyHelpTarget.OverheadCostScheduleItemType,
                    SavvyHelpTarget.OverheadCostScheduleWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public RelatedSavvyHelpTarget ParentHelpTarget
        {
            get
            {
                // Same parent as the other items, created fresh on each read like theirs.
                return new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);
            }
        }

        public string HelpFilePage
        {
            get
            {
                return "Overhead_Cost_Schedule_Window.htm";
            }
        }
    }

    /// <summary>
    /// Help item for the anticipated total column. Its related list is longer than the three
    /// resource items' lists and ordered differently from them.
    /// </summary>
    public class OverheadCostScheduleAnticipatedTotalSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return OverheadCostScheduleSavvyDescriptions.AnticipatedTotal;
            }
        }
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal;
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
                return SavvyHelpArea.OverheadCostSchedule;
            }
        }
        public string Title
        {
            get
            {
                // The heading follows this item's AnticipatedTotal target, joined with the
                // GridColumn description.
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Has 21 entries. It adds EstimateRepresents after EstimatedTotal, and it places
                // AnticipatedTotal before AnticipatedRate, the reverse of the resource items'
                // order. Callers that show the list in sequence will show that order.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.OverheadCostScheduleResourceDescription,
                    SavvyHelpTarget.OverheadCostScheduleResourceUnit,
                    SavvyHelpTarget.OverheadCostScheduleResourceRate,
                    SavvyHelpTarget.OverheadCostScheduleResourceType,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
                    SavvyHelpTarget.OverheadCostScheduleLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleInformation,
                    SavvyHelpTarget.OverheadCostScheduleItemNumber,
                    SavvyHelpTarget.OverheadCostScheduleQuantity,
                    SavvyHelpTarget.OverheadCostScheduleUnit,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedRate,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleEstimateRepresents,
                    SavvyHelpTarget.OverheadCostScheduleFormula,
                    SavvyHelpTarget.OverheadCostScheduleParentLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleItemState,
                    SavvyHelpTarget.OverheadCostScheduleResourceName,
                    SavvyHelpTarget.OverheadCostScheduleExcluded,
                    SavvyHelpTarget.OverheadCostScheduleItemType,
                    SavvyHelpTarget.OverheadCostScheduleWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public RelatedSavvyHelpTarget ParentHelpTarget
        {
            get
            {
                return new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);
            }
        }

        public string HelpFilePage
        {
            get
            {
                // Same page as every other item in this file.
                return "Overhead_Cost_Schedule_Window.htm";
            }
        }
    }

    /// <summary>
    /// Help item for the description column. Like the anticipated total item, it has a 21-entry
    /// related list.
    /// </summary>
    public class OverheadCostScheduleDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return OverheadCostScheduleSavvyDescriptions.Description;
            }
        }
        public SavvyHelpTarget Target
        {
            get
            {
                // The target here is OverheadCostScheduleDescription, while the related list below
                // names OverheadCostScheduleResourceDescription rather than this target.
                return SavvyHelpTarget.OverheadCostScheduleDescription;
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
                return SavvyHelpArea.OverheadCostSchedule;
            }
        }
        public string Title
        {
            get
            {
                return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Has 21 entries, including EstimateRepresents as in the anticipated total item.
                // Here, however, AnticipatedRate and AnticipatedTotal come just before the window
                // target instead of right after ResourceType. The window stays last, matching
                // every other list in the file.
                return new List<SavvyHelpTarget>
                {
                    SavvyHelpTarget.OverheadCostScheduleResourceDescription,
                    SavvyHelpTarget.OverheadCostScheduleResourceUnit,
                    SavvyHelpTarget.OverheadCostScheduleResourceRate,
                    SavvyHelpTarget.OverheadCostScheduleResourceType,
                    SavvyHelpTarget.OverheadCostScheduleLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleInformation,
                    SavvyHelpTarget.OverheadCostScheduleItemNumber,
                    SavvyHelpTarget.OverheadCostScheduleQuantity,
                    SavvyHelpTarget.OverheadCostScheduleUnit,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedRate,
                    SavvyHelpTarget.OverheadCostScheduleEstimatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleEstimateRepresents,
                    SavvyHelpTarget.OverheadCostScheduleFormula,
                    SavvyHelpTarget.OverheadCostScheduleParentLineNumber,
                    SavvyHelpTarget.OverheadCostScheduleItemState,
                    SavvyHelpTarget.OverheadCostScheduleResourceName,
                    SavvyHelpTarget.OverheadCostScheduleExcluded,
                    SavvyHelpTarget.OverheadCostScheduleItemType,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedRate,
                    SavvyHelpTarget.OverheadCostScheduleAnticipatedTotal,
                    SavvyHelpTarget.OverheadCostScheduleWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }

        public RelatedSavvyHelpTarget ParentHelpTarget
        {
            get
            {
                // Same parent as every other item, and again also the last related target.
                return new RelatedSavvyHelpTarget(SavvyHelpTarget.OverheadCostScheduleWindow);
            }
        }

        public string HelpFilePage
        {
            get
            {
                // Same shared help page, so all five columns open the one window topic.
                return "Overhead_Cost_Schedule_Window.htm";
            }
        }
    }
}
