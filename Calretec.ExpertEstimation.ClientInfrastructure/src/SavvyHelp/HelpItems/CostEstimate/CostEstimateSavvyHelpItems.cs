/*
 * Supplies the in-app help entries for the cost estimate grid's columns: each class is a stateless
 * ISavvyHelpItem whose getters return constants or values derived from them, so an instance can be
 * created and read in any order. Content is read from the matching member of
 * CostEstimateSavvyDescriptions, Target, ElementType and Area are fixed enum values, and Title is
 * derived from Target and ElementType. Every class here reports ElementType GridColumn and Area
 * CostEstimate and names the same HelpFilePage. RelatedHelpTargets lists eleven targets, the other
 * cost estimate columns plus the window target, with the item's own target left out, so a reader
 * can move from one column to its neighbours.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.CostEstimate
{
    /// <summary>
    /// Help entry for the Description column; its related list is the only one in this file that
    /// omits CostEstimateDescription, since that is its own target.
    /// </summary>
    public class CostEstimateDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        /// <summary>
        /// The text is looked up on each read from the static descriptions class; the item holds no
        /// state of its own.
        /// </summary>
        public string Content
        {
            get
            {
                return CostEstimateSavvyDescriptions.Description;
            }
        }

        /// <summary>
        /// Target is the value the other items in this file use in their related lists to point
        /// back to this column, and it also supplies the first half of Title.
        /// </summary>
        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.CostEstimateDescription;
            }
        }

        /// <summary>
        /// GridColumn fills the second placeholder of Title, so changing it changes the heading
        /// text as well.
        /// </summary>
        public SavvyHelpElementType ElementType
        {
            get
            {
                return SavvyHelpElementType.GridColumn;
            }
        }

        /// <summary>
        /// Area groups this item with the other cost estimate entries in this file, all of which
        /// return the same value.
        /// </summary>
        public SavvyHelpArea Area
        {
            get
            {
                return SavvyHelpArea.CostEstimate;
            }
        }

        /// <summary>
        /// Title is rebuilt on every read: the pattern puts the two descriptions around a space and
        /// ends with a colon, so descriptions "A" and "B" would give "A B:".
        /// </summary>
        public string Title
        {
            get
            {
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }

        /// <summary>
        /// Builds a fresh list on each get by wrapping every SavvyHelpTarget in a
        /// RelatedSavvyHelpTarget, so a caller that adds or removes entries does not change what
        /// the next read returns.
        /// </summary>
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // The wrapped list keeps the order written here; the trailing comma after
                // CostEstimateWindow is allowed in a C# collection initializer and adds no entry.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.CostEstimateLineNumber,
                    SavvyHelpTarget.CostEstimateFormula,
                    SavvyHelpTarget.CostEstimateResourceName,
                    SavvyHelpTarget.CostEstimateResourceRate,
                    SavvyHelpTarget.CostEstimateQuantity,
                    SavvyHelpTarget.CostEstimateUnit,
                    SavvyHelpTarget.CostEstimateResourceDescription,
                    SavvyHelpTarget.CostEstimateResourceType,
                    SavvyHelpTarget.CostEstimateTotal,
                    SavvyHelpTarget.CostEstimateContributionRate,
                    SavvyHelpTarget.CostEstimateWindow,
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }



        /// <summary>
        /// Every cost estimate item names this same page, so renaming the help file means changing
        /// each class in this file.
        /// </summary>
        public string HelpFilePage
        {
            get
            {
                return "Cost_Estimate_Window.htm";
            }
        }
    }

    /// <summary>
    /// Help entry for the Contribution Rate column; its related list leaves out
    /// CostEstimateContributionRate and ends with the window target.
    /// </summary>
    public class CostEstimateContributionRateSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return CostEstimateSavvyDescriptions.ContributionRate;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.CostEstimateContributionRate;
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
                return SavvyHelpArea.CostEstimate;
            }
        }

        public string Title
        {
            get
            {
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Same targets as the other column items minus this item's own; no list is shared
                // between classes, so adding a new column means editing each list by hand.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.CostEstimateLineNumber,
                    SavvyHelpTarget.CostEstimateDescription,
                    SavvyHelpTarget.CostEstimateFormula,
                    SavvyHelpTarget.CostEstimateResourceName,
                    SavvyHelpTarget.CostEstimateResourceRate,
                    SavvyHelpTarget.CostEstimateQuantity,
                    SavvyHelpTarget.CostEstimateUnit,
                    SavvyHelpTarget.CostEstimateResourceDescription,
                    SavvyHelpTarget.CostEstimateResourceType,
                    SavvyHelpTarget.CostEstimateTotal,
                    SavvyHelpTarget.CostEstimateWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }



        public string HelpFilePage
        {
            get
            {
                return "Cost_Estimate_Window.htm";
            }
        }
    }

    /// <summary>
    /// Formula column entry; only Content, Target and the omitted related target differ from the
    /// sibling classes.
    /// </summary>
    public class CostEstimateFormulaSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return CostEstimateSavvyDescriptions.Formula;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.CostEstimateFormula;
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
                return SavvyHelpArea.CostEstimate;
            }
        }

        public string Title
        {
            get
            {
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // CostEstimateFormula is absent here because an item does not list itself among
                // its related targets.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.CostEstimateLineNumber,
                    SavvyHelpTarget.CostEstimateDescription,
                    SavvyHelpTarget.CostEstimateResourceName,
                    SavvyHelpTarget.CostEstimateResourceRate,
                    SavvyHelpTarget.CostEstimateQuantity,
                    SavvyHelpTarget.CostEstimateUnit,
                    SavvyHelpTarget.CostEstimateResourceDescription,
                    SavvyHelpTarget.CostEstimateResourceType,
                    SavvyHelpTarget.CostEstimateTotal,
                    SavvyHelpTarget.CostEstimateContributionRate,
                    SavvyHelpTarget.CostEstimateWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }



        public string HelpFilePage
        {
            get
            {
                return "Cost_Estimate_Window.htm";
            }
        }
    }

    /// <summary>
    /// Line Number column entry, with Content taken from CostEstimateSavvyDescriptions.LineNumber.
    /// </summary>
    public class CostEstimateLineNumberSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return CostEstimateSavvyDescriptions.LineNumber;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.CostEstimateLineNumber;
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
                return SavvyHelpArea.CostEstimate;
            }
        }

        public string Title
        {
            get
            {
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // The list starts at CostEstimateDescription because CostEstimateLineNumber, which
                // heads the other lists, is this item's own target.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.CostEstimateDescription,
                    SavvyHelpTarget.CostEstimateFormula,
                    SavvyHelpTarget.CostEstimateResourceName,
                    SavvyHelpTarget.CostEstimateResourceRate,
                    SavvyHelpTarget.CostEstimateQuantity,
                    SavvyHelpTarget.CostEstimateUnit,
                    SavvyHelpTarget.CostEstimateResourceDescription,
                    SavvyHelpTarget.CostEstimateResourceType,
                    SavvyHelpTarget.CostEstimateTotal,
                    SavvyHelpTarget.CostEstimateContributionRate,
                    SavvyHelpTarget.CostEstimateWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }



        public string HelpFilePage
        {
            get
            {
                return "Cost_Estimate_Window.htm";
            }
        }
    }

    /// <summary>
    /// Quantity column entry; its Content comes from CostEstimateSavvyDescriptions.Quantity.
    /// </summary>
    public class CostEstimateQuantitySavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return CostEstimateSavvyDescriptions.Quantity;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.CostEstimateQuantity;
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
                return SavvyHelpArea.CostEstimate;
            }
        }

        public string Title
        {
            get
            {
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // CostEstimateQuantity is skipped between ResourceRate and Unit, so the remaining
                // order matches the sibling lists.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.CostEstimateLineNumber,
                    SavvyHelpTarget.CostEstimateDescription,
                    SavvyHelpTarget.CostEstimateFormula,
                    SavvyHelpTarget.CostEstimateResourceName,
                    SavvyHelpTarget.CostEstimateResourceRate,
                    SavvyHelpTarget.CostEstimateUnit,
                    SavvyHelpTarget.CostEstimateResourceDescription,
                    SavvyHelpTarget.CostEstimateResourceType,
                    SavvyHelpTarget.CostEstimateTotal,
                    SavvyHelpTarget.CostEstimateContributionRate,
                    SavvyHelpTarget.CostEstimateWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }



        public string HelpFilePage
        {
            get
            {
                return "Cost_Estimate_Window.htm";
            }
        }
    }

    /// <summary>
    /// Resource Description column entry, reporting the same GridColumn type and CostEstimate area
    /// as the others.
    /// </summary>
    public class CostEstimateResourceDescriptionSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get
            {
                return CostEstimateSavvyDescriptions.ResourceDescription;
            }
        }

        public SavvyHelpTarget Target
        {
            get
            {
                return SavvyHelpTarget.CostEstimateResourceDescription;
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
                return SavvyHelpArea.CostEstimate;
            }
        }

        public string Title
        {
            get
            {
                return "{0} {1}:".FormatWith(this.Target.GetDescription(), this.ElementType.GetDescription());
            }
        }

        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // Here CostEstimateResourceDescription is dropped between Unit and ResourceType,
                // leaving eleven entries like every other list in this file.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.CostEstimateLineNumber,
                    SavvyHelpTarget.CostEstimateDescription,
                    SavvyHelpTarget.CostEstimateFormula,
                    SavvyHelpTarget.CostEstimateResourceName,
                    SavvyHelpTarget.CostEstimateResourceRate,
                    SavvyHelpTarget.CostEstimateQuantity,
                    SavvyHelpTarget.CostEstimateUnit,
                    SavvyHelpTarget.CostEstimateResourceType,
                    SavvyHelpTarget.CostEstimateTotal,
                    SavvyHelpTarget.CostEstimateContributionRate,
                    SavvyHelpTarget.CostEstimateWindow
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }



        /// <summary>
        /// All six column entries in this file return this page name.
        /// </summary>
        public string HelpFilePage
        {
            get
            {
                return "Cost_Estimate_Window.htm";
            }
        }
    }
}
