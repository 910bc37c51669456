/*
 * The whole imported project that the feature validators, handlers and mappers read. Settings are
 * grouped into small interfaces, and records are held in collections of activities, comparisons,
 * cost codes, resources and schedule items. Mappers take only the narrow interface they need, such
 * as IGlobalDefines or IToDos, rather than the whole project, so each summary interface here feeds
 * one mapping step.
 */
using System.Collections.ObjectModel;

namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IVOProject
    {
        string OriginalFileName { get; }

        bool Locked { get; }

        IProjectSummary ProjectSummary { get; }

        ITenderInfo TenderInfo { get; }

        ITermsAndConditions TermsAndConditions { get; }

        IAuthority Authority { get; }

        IOpeningNote OpeningNote { get; }

        IMarginSettings MarginSettings { get; }

        IGlobalDefines GlobalDefines { get; }

        IWorkdays Workdays { get; }

        IProjectCurrency ProjectCurrency { get; }

        IProjectCurrencyConversions CurrencyConversions { get; }

        bool ResourceTypeExtensionsEnabled { get; }

        string ResourceUnitPerUnit { get; }

        string Delays { get; }

        IOverlay Overlay { get; }

        IResourceTypeExtensions ResourceTypeExtensions { get; }

        /// <summary>
        /// Read by the WBS feature validator, which scans the six field code lists of each entry.
        /// </summary>
        IWbs Wbs { get; }

        IToDos ToDos { get; }

        IProjectRisks Risks { get; }

        IProjectPremarginAdjustments PremarginAdjustments { get; }

        ICashFlowInfo CashFlowInfo { get; }

        bool UsesPasswords { get; }

        bool AllowReadOnlyAccess { get; }

        Collection<VOActivity> Activities { get; }

        Collection<VOComparison> Comparisons { get; }

        Collection<VOCostCode> CostCodes { get; }

        /// <summary>
        /// Scanned for non-empty XlSell values by the resource sell rate feature validator.
        /// </summary>
        Collection<VOResource> Resources { get; }

        /// <summary>
        /// Scanned by the sell rate rounding validator for any nonzero override.
        /// </summary>
        Collection<VOScheduleItem> ScheduleItems { get; }

        /// <summary>
        /// These four escalation members are the only settable ones on the project; every other
        /// member is read-only.
        /// </summary>
        string[] ResourceTypeEscalationDefaults { get; set; }

        bool EscalationEnabled { get; set; }

        char EscalationCodeAllocationMode { get; set; }

        int EscalationAllocationCode { get; set; }

        void Validate();
    }
}
