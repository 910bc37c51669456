/*
 * Plain settings classes that hold a user's saved layout for each view. Each type has a ViewId and
 * a VersionNumber; grid views add a GridLayout string and a nullable font size, and pivot and
 * Gantt views add their own layout strings. Views that show many items use a parent model whose
 * LayoutStore holds child models, and each child type carries the Id of the item it belongs to.
 * Besides property accessors, the only code is constructors and initializers that set starting
 * values: an empty store, empty selection lists, a weekly period, a true default or two chart
 * series switched on. Anything not set that way starts at its type's default: null, false, zero or
 * Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    // IViewLayoutModel and IHaveGridViewLayoutModel are declared once, in Models.UserSettings.

    /// <summary>
    /// Marks a layout kept per item Id inside a parent's IdSpecificViewLayoutModels store.
    /// </summary>
    public interface IAmASpecificIdViewLayoutModel
    {
        /// <summary>
        /// Guid, so an unassigned child holds Guid.Empty rather than null, and two unassigned
        /// children share that same value.
        /// </summary>
        Guid Id { get; set; }
    }

    /// <summary>
    /// Parent layouts keep one child layout per Id in a nested LayoutStore instead of in their own
    /// properties.
    /// </summary>
    public interface IHaveIdSpecificViewLayoutModels
    {
        /// <summary>
        /// Has a public setter, so the store each implementing constructor creates can later be
        /// replaced, including by null; readers cannot rely on the constructor's instance still
        /// being there.
        /// </summary>
        LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Unlike the grid models in this file, the pivot models that implement this carry only a
    /// layout string and no font size.
    /// </summary>
    public interface IHAvePivotGridViewLayoutModel
    {
        /// <summary>
        /// None of the implementing classes here initialises it, so it starts null.
        /// </summary>
        string PivotGridLayout { get; set; } 
    }

    /// <summary>
    /// Holds only the two members every model here has, so the About view keeps nothing beyond its
    /// view identity and version string.
    /// </summary>
    public class AboutViewLayoutModel : IViewLayoutModel
    {
        /// <summary>
        /// Starts as Guid.Empty until assigned; nothing in these classes checks or generates it.
        /// </summary>
        public Guid ViewId { get; set; }
        /// <summary>
        /// Free-form string that no code here parses or compares.
        /// </summary>
        public string VersionNumber { get; set; }
    }

    /// <summary>
    /// Grid layout for one Id, kept in the AnticipatedValueAnalysisContent parent's store.
    /// </summary>
    public class AnticipatedValueAnalysisContentSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Opaque layout text for this one Id's grid; the model neither builds nor reads it.
        /// </summary>
        public string GridLayout { get; set; }
        /// <summary>
        /// Nullable, so an Id with no font size saved can be told apart from one saved as zero.
        /// </summary>
        public double? GridFontSize { get; set; }
    }

    /// <summary>
    /// Holds no grid settings of its own, only the per-Id store, so each item's grid layout lives
    /// in a separate child rather than on this parent.
    /// </summary>
    public class AnticipatedValueAnalysisContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        /// <summary>
        /// Starts with an empty store so Id-specific layouts can be added without a null check.
        /// </summary>
        public AnticipatedValueAnalysisContentViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        /// <summary>
        /// ViewId and VersionNumber are declared again in each model because each type implements
        /// IViewLayoutModel directly; only the cost estimate models share them through a base
        /// class.
        /// </summary>
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Per-Id options child whose single setting uses a property initializer rather than a
    /// constructor to get its default.
    /// </summary>
    public class AnticipatedValueAnalysisOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Defaults to true, so an Id with no saved value shows the direct cost schedule.
        /// </summary>
        public bool IsDirectCostScheduleSelected { get; set; } = true;
    }

    /// <summary>
    /// Parent of the per-Id options children; like every parent here it builds a fresh LayoutStore
    /// in its constructor.
    /// </summary>
    public class AnticipatedValueAnalysisOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public AnticipatedValueAnalysisOptionsViewLayoutModel()
        {
            // Each parent instance gets its own new store, so two parents never share children
            // through this assignment.
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Carries only the Id and the common members, so a stored child records which item it is for
    /// and no other setting.
    /// </summary>
    public class AnticipatedValueAnalysisSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
    }

    /// <summary>
    /// Top-level parent for this analysis; its store starts empty, the same as the content and
    /// options parents.
    /// </summary>
    public class AnticipatedValueAnalysisViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public AnticipatedValueAnalysisViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Single grid for the whole view: there is no per-Id store, so one layout and one font size
    /// cover every item shown.
    /// </summary>
    public class CalculationSheetViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        /// <summary>
        /// Opaque layout text, null until assigned.
        /// </summary>
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }

    /// <summary>
    /// Sealed, unlike its sibling grid models, so no other class can derive from it.
    /// </summary>
    public sealed class CarbonFactorsViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }

    /// <summary>
    /// Same four members as the carbon factors model, but left open to subclassing.
    /// </summary>
    public class CarbonProfilesViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }

    /// <summary>
    /// UnitSelection and FactorSelection start null here, unlike CostEstimateViewLayoutModel, which
    /// starts its lists empty.
    /// </summary>
    public class CodeDetailViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel, IHaveUnitColumnsLayoutModel, IHaveFactorColumnsLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }
        /// <summary>
        /// Null until assigned, so code that adds to it must first create a list; nothing here
        /// stops duplicate entries.
        /// </summary>
        public List<string> UnitSelection { get; set; }
        /// <summary>
        /// Starts null in the same way as UnitSelection; the two lists are independent of each
        /// other.
        /// </summary>
        public List<string> FactorSelection { get; set; }
    }

    /// <summary>
    /// Grid child per Id for code flow content, with the same members as the anticipated value
    /// analysis content child.
    /// </summary>
    public class CodeFlowAnalysisContentSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }

    /// <summary>
    /// Parent of the code flow content children; its constructor gives it an empty store.
    /// </summary>
    public class CodeFlowAnalysisContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CodeFlowAnalysisContentViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Per-Id options for code flow: a value type and an optional code set.
    /// </summary>
    public class CodeFlowAnalysisOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Enum with no initializer, so a new instance holds that enum's zero value until set.
        /// </summary>
        public CodeFlowAnalysisValueTypeEnum ValueType { get; set; }
        /// <summary>
        /// Null means no code set is selected for this Id.
        /// </summary>
        public Guid? SelectedCodeSetId { get; set; }
    }

    /// <summary>
    /// Parent of the code flow options children, starting with an empty store.
    /// </summary>
    public class CodeFlowAnalysisOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CodeFlowAnalysisOptionsViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Only per-Id child here with a constructor; it uses it to choose a period other than the
    /// enum's zero value.
    /// </summary>
    public class CodeFlowAnalysisSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public CodeFlowAnalysisSpecificIdViewLayoutModel()
        {
            // A new Id starts with a weekly display period.
            DisplayPeriod = CashFlowDisplayPeriod.Weeks;
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }

        /// <summary>
        /// Same CashFlowDisplayPeriod type that the cash flow graph and results models use, so all
        /// three can hold matching values.
        /// </summary>
        public CashFlowDisplayPeriod DisplayPeriod { get; set; }
    }

    /// <summary>
    /// Top-level code flow parent; its per-Id children hold the display period.
    /// </summary>
    public class CodeFlowAnalysisViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CodeFlowAnalysisViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Saves a pivot grid layout rather than a plain grid layout, one per Id.
    /// </summary>
    public class CodeIntersectionContentSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel, IHAvePivotGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Pivot layout text for this one Id, null until assigned.
        /// </summary>
        public string PivotGridLayout { get; set; }
    }

    /// <summary>
    /// Parent of the code intersection content children; each child keeps a pivot layout rather
    /// than a grid layout.
    /// </summary>
    public class CodeIntersectionContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CodeIntersectionContentViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Per-Id options for code intersection: two optional code sets and a unit.
    /// </summary>
    public class CodeIntersectionOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// The two code sets cross in the intersection. Either may be null when nothing is
        /// selected.
        /// </summary>
        public Guid? SelectedCodeSet1 { get; set; }
        public Guid? SelectedCodeSet2 { get; set; }
        /// <summary>
        /// Unit kept as a string, null until assigned; nothing here checks it against any list of
        /// units.
        /// </summary>
        public string SelectedUnit { get; set; }
    }

    /// <summary>
    /// Parent of the code intersection options children, built with an empty store.
    /// </summary>
    public class CodeIntersectionOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CodeIntersectionOptionsViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Carries only the Id and the common members, like the other top-level per-Id children with no
    /// settings.
    /// </summary>
    public class CodeIntersectionSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
    }

    /// <summary>
    /// Top-level code intersection parent with its own empty store.
    /// </summary>
    public class CodeIntersectionViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CodeIntersectionViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Single grid layout for the code sets view, with no per-Id store.
    /// </summary>
    public class CodeSetsViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }

    /// <summary>
    /// Single grid layout for the comparison details view.
    /// </summary>
    public class ComparisonDetailsViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }

    /// <summary>
    /// Shared base for the cost estimate views. Its constructor starts both selection lists empty,
    /// so subclasses never begin with null lists.
    /// </summary>
    public abstract class CostEstimateViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel, IHaveCostEstimateUserSettings, IHaveUnitColumnsLayoutModel, IHaveUnitRateColumnsLayoutModel
    {
        /// <summary>
        /// Protected, so it runs only as part of constructing a subclass, and each subclass
        /// instance gets its own fresh lists.
        /// </summary>
        protected CostEstimateViewLayoutModel()
        {
            UnitSelection = new List<string>();
            // A separate list from UnitSelection, so adding to one never changes the other.
            UnitRateSelection = new List<string>();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }

        /// <summary>
        /// No initializer, so a new instance starts false.
        /// </summary>
        public bool ShowItemDetailsState { get; set; }
        /// <summary>
        /// Stored as a WPF colour. Without a saved value it is the default Color, with all channels
        /// zero.
        /// </summary>
        public Color Highlight { get; set; }
        /// <summary>
        /// Has a public setter, so the empty list from the constructor can still be replaced by
        /// null or by a list shared with another object.
        /// </summary>
        public List<string> UnitSelection { get; set; }
        public List<string> UnitRateSelection { get; set; }
    }

    /// <summary>
    /// Per-Id cost flow content child that keeps a pivot layout, like the code intersection content
    /// child.
    /// </summary>
    public class CostFlowContentSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel, IHAvePivotGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
        public string PivotGridLayout { get; set; }
    }

    /// <summary>
    /// Parent of the cost flow content children, starting with an empty store.
    /// </summary>
    public class CostFlowContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CostFlowContentViewLayoutModel()
        {
            IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    /// <summary>
    /// Per-Id cost flow options, holding a single unit name.
    /// </summary>
    public class CostFlowOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Unit chosen for one cost flow Id, kept by name.
        /// </summary>
        public string SelectedUnitName { get; set; }
    }

    /// <summary>
    /// Saves Gantt layout, zoom and whether the critical path is shown. Zoom is kept as a string.
    /// </summary>
    public class ActivitiesViewLayoutModel : IViewLayoutModel, IHaveGanttViewLayoutModel
    {
        /// <summary>
        /// No per-Id store, so one Gantt layout, zoom and critical path switch apply to the whole
        /// activities view.
        /// </summary>
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        /// <summary>
        /// No initializer, so a new instance starts false.
        /// </summary>
        public bool ShowCriticalPath { get; set; }
        /// <summary>
        /// Opaque Gantt layout text, null until assigned.
        /// </summary>
        public string GanttLayout { get; set; }
        public string Zoom { get; set; }
    }

    /// <summary>
    /// Carries nothing but ViewId and VersionNumber.
    /// </summary>
    public class CashFlowGraphContentViewLayoutModel : IViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
    }

    /// <summary>
    /// Only ViewTotalCost and ViewTotalIncome start true, so a new chart shows the two totals.
    /// Every other series starts hidden.
    /// </summary>
    public class CashFlowGraphOptionsViewLayoutModel : IViewLayoutModel
    {
        public CashFlowGraphOptionsViewLayoutModel()
        {
            // The constructor runs after property defaults are applied, so these two end up true
            // while every other switch keeps its default of false.
            ViewTotalCost = true;
            ViewTotalIncome = true;
        }
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        /// <summary>
        /// Switches come in groups of labour, material, plant, subcontract, other and a total,
        /// repeated for plain, cumulative, accrued and incurred values.
        /// </summary>
        public bool ViewTotalLabour { get; set; }
        public bool ViewTotalMaterial { get; set; }
        public bool ViewTotalPlant { get; set; }
        public bool ViewTotalSubcontract { get; set; }
        public bool ViewTotalOther { get; set; }
        public bool ViewTotalCost { get; set; }
        public bool ViewCumulativeTotalLabour { get; set; }
        public bool ViewCumulativeTotalMaterial { get; set; }
        public bool ViewCumulativeTotalPlant { get; set; }
        public bool ViewCumulativeTotalSubcontract { get; set; }
        public bool ViewCumulativeTotalOther { get; set; }
        public bool ViewCumulativeTotalCost { get; set; }
        /// <summary>
        /// Accrued switches, each independent of its category's plain and cumulative switches.
        /// </summary>
        public bool ViewAccruedLabour { get; set; }
        public bool ViewAccruedMaterial { get; set; }
        public bool ViewAccruedPlant { get; set; }
        public bool ViewAccruedSubcontract { get; set; }
        public bool ViewAccruedOther { get; set; }
        public bool ViewTotalAccruedCost { get; set; }
        public bool ViewIncurredLabour { get; set; }
        public bool ViewIncurredMaterial { get; set; }
        public bool ViewIncurredPlant { get; set; }
        public bool ViewIncurredSubcontract { get; set; }
        public bool ViewIncurredOther { get; set; }
        public bool ViewTotalIncurredCost { get; set; }
        public bool ViewCumulativeIncurredLabour { get; set; }
        public bool ViewCumulativeIncurredMaterial { get; set; }
        public bool ViewCumulativeIncurredPlant { get; set; }
        public bool ViewCumulativeIncurredSubcontract { get; set; }
        public bool ViewCumulativeIncurredOther { get; set; }
        public bool ViewCumulativeTotalIncurredCost { get; set; }
        /// <summary>
        /// Advanced/deferred switches for cost and then for income; each switch is independent, and
        /// nothing here keeps a total and its parts in step.
        /// </summary>
        public bool ViewAdvancedDeferredCosts { get; set; }
        public bool ViewTotalCostIncludingAdvancedDeferredCost { get; set; }
        public bool ViewCumulativeAdvancedDeferredCosts { get; set; }
        public bool ViewCumulativeTotalCostIncludingAdvancedDeferredCost { get; set; }
        /// <summary>
        /// Income switches begin here, from claim income to the income totals that include
        /// advanced/deferred amounts.
        /// </summary>
        public bool ViewClaimIncome { get; set; }
        public bool ViewTotalIncome { get; set; }
        public bool ViewAccruedIncome { get; set; }
        public bool ViewCumulativeClaimIncome { get; set; }
        public bool ViewCumulativeTotalIncome { get; set; }
        public bool ViewAdvancedDeferredIncome { get; set; }
        public bool ViewAccruedAdvancedDeferredIncome { get; set; }
        public bool ViewClaimAdvanceDeferredIncome { get; set; }
        public bool ViewCumulativeAdvancedDeferredIncome { get; set; }
        public bool ViewCumulativeClaimAdvanceDeferredIncome { get; set; }
        public bool ViewAccruedTotal { get; set; }
        public bool ViewAccruedIncomeIncludingAccruedAdvancedDeferredIncome { get; set; }
        public bool ViewClaimIncomeIncludingClaimAdvancedDeferredIncome { get; set; }
        public bool ViewTotalIncomeIncludingAdvancedDeferredIncome { get; set; }
        public bool ViewCumulativeClaimIncomeIncludingClaimAdvancedDeferredIncome { get; set; }
        public bool ViewCumulativeTotalIncomeIncludingAdvancedDeferredIncome { get; set; }
        /// <summary>
        /// The first four switches here come in pairs, without and with advanced/deferred cost and
        /// income.
        /// </summary>
        public bool ViewPeriodDelta { get; set; }
        public bool ViewPeriodDeltaIncludingAdvancedDeferredCostIncome { get; set; }
        public bool ViewCumulativeTotal { get; set; }
        public bool ViewCumulativeTotalIncludingAdvancedDeferredCostIncome { get; set; }
        public bool ViewAccruedTotalIncludingAccruedAdvancedDeferredIncome { get; set; }
        /// <summary>
        /// Escalation switches begin here and follow the same five categories plus total as the
        /// base cost series.
        /// </summary>
        public bool ViewTotalEscalationLabour { get; set; }
        public bool ViewTotalEscalationMaterial { get; set; }
        public bool ViewTotalEscalationPlant { get; set; }
        public bool ViewTotalEscalationSubcontract { get; set; }
        public bool ViewTotalEscalationOther { get; set; }
        public bool ViewTotalEscalationCost { get; set; }
        /// <summary>
        /// Totals that include escalation, again one per category plus a total cost switch.
        /// </summary>
        public bool ViewTotalInclEscalationLabour { get; set; }
        public bool ViewTotalInclEscalationMaterial { get; set; }
        public bool ViewTotalInclEscalationPlant { get; set; }
        public bool ViewTotalInclEscalationSubcontract { get; set; }
        public bool ViewTotalInclEscalationOther { get; set; }
        public bool ViewTotalInclEscalationCost { get; set; }
        public bool ViewAccruedEscalationLabour { get; set; }
        public bool ViewAccruedEscalationMaterial { get; set; }
        public bool ViewAccruedEscalationPlant { get; set; }
        public bool ViewAccruedEscalationSubcontract { get; set; }
        public bool ViewAccruedEscalationOther { get; set; }
        public bool ViewAccruedEscalationTotalCost { get; set; }
        public bool ViewAccruedInclEscalationLabour { get; set; }
        public bool ViewAccruedInclEscalationMaterial { get; set; }
        public bool ViewAccruedInclEscalationPlant { get; set; }
        public bool ViewAccruedInclEscalationSubcontract { get; set; }
        public bool ViewAccruedInclEscalationOther { get; set; }
        public bool ViewAccruedInclEscalationTotalCost { get; set; }
        /// <summary>
        /// Incurred escalation switches, followed by incurred values that include escalation.
        /// </summary>
        public bool ViewIncurredEscalationLabour { get; set; }
        public bool ViewIncurredEscalationMaterial { get; set; }
        public bool ViewIncurredEscalationPlant { get; set; }
        public bool ViewIncurredEscalationSubcontract { get; set; }
        public bool ViewIncurredEscalationOther { get; set; }
        public bool ViewIncurredEscalationTotalCost { get; set; }
        public bool ViewIncurredInclEscalationLabour { get; set; }
        public bool ViewIncurredInclEscalationMaterial { get; set; }
        public bool ViewIncurredInclEscalationPlant { get; set; }
        public bool ViewIncurredInclEscalationSubcontract { get; set; }
        public bool ViewIncurredInclEscalationOther { get; set; }
        public bool ViewIncurredInclEscalationTotalCost { get; set; }
        /// <summary>
        /// The last six switches combine escalation with advanced/deferred amounts, period deltas
        /// or cumulative totals.
        /// </summary>
        public bool ViewTotalCostInclEscalationInclAdvancedDeferredCost { get; set; }
        public bool ViewAccruedTotalInclEscalationInclAccruedAdvancedDeferredIncome { get; set; }
        public bool ViewPeriodDeltaInclEscalation { get; set; }
        public bool ViewPeriodDeltaInclEscalationInclAdvancedDeferredCostIncome { get; set; }
        public bool ViewCumulativeTotalInclEscalation { get; set; }
        public bool ViewCumulativeTotalInclEscalationInclAdvancedDeferredCostIncome { get; set; }
    }

    public class CashFlowGraphViewLayoutModel : IViewLayoutModel
    {
        /// <summary>
        /// Only the common members and the period; series visibility is not stored on this model.
        /// </summary>
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        /// <summary>
        /// The period unit the cash flow graph is grouped by.
        /// </summary>
        public CashFlowDisplayPeriod DisplayAsPeriod { get; set; }
    }

    public class CashFlowResultsViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        /// <summary>
        /// Grid layout for the results table, separate from the graph model, which has no grid
        /// members.
        /// </summary>
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }

        /// <summary>
        /// Period used by the results grid, saved apart from the graph's DisplayAsPeriod.
        /// </summary>
        public CashFlowDisplayPeriod ViewPeriod { get; set; }
    }

    /// <summary>
    /// Plain single-grid model for the scenario list, with no per-Id store and no extra settings.
    /// </summary>
    public class CashFlowScenarioListViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public string VersionNumber { get; set; }
        public string GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }
}
