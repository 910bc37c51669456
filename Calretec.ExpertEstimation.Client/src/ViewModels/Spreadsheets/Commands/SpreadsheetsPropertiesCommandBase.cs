/*
 * Static helpers that take the mixed rows of the properties pane, split them by runtime row class
 * and project each group into its own request element list. Every helper goes through
 * GetElementsByType, so a row reaches only the list whose helper names its class. Each projection
 * copies only the row's keys (ids and define or global define name), never its values or
 * spreadsheet fields. No state is kept, so the helpers can be called in any order. Each call
 * enumerates the input again, so a lazy sequence is re-run once per helper called.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.Commands
{
    /// <summary>
    /// Shared part of the spreadsheets properties pane commands: turns the selected rows into the
    /// element lists of the server requests, one list per kind of linked element.
    /// </summary>
    public abstract class SpreadsheetsPropertiesCommandBase
    {
        /// <summary>
        /// OfType tests each element's runtime type, so rows of T or of a class derived from T
        /// pass, in input order, and null elements are skipped. A null sequence throws
        /// ArgumentNullException. For example, rows [global define, base rate, global define] with
        /// T = GlobalDefineItemViewModel give a new list of the two global define rows. When
        /// nothing matches, the result is an empty list, not null.
        /// </summary>
        protected static List<T> GetElementsByType<T>(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
            where T : SpreadsheetPropertiesItemBaseViewModel
        {
            return items.OfType<T>().ToList();
        }

        /// <summary>
        /// Global define elements are identified by name alone, so two rows with the same define
        /// name give two equal-looking elements; duplicates are not merged.
        /// </summary>
        protected static List<GlobalDefineElement> GetGlobalDefineElements(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<GlobalDefineItemViewModel>(items)
                .Select(i => new GlobalDefineElement { GlobalDefineName = i.GlobalDefineName })
                .ToList();
        }

        /// <summary>
        /// Carries only the resource id. The element type, not any field, tells the server this is
        /// a base rate rather than a sell rate.
        /// </summary>
        protected static List<BaseResourceBaseRateElement> GetBaseResourceBaseRateElements(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<BaseResourceBaseRateItemViewModel>(items)
                .Select(i => new BaseResourceBaseRateElement { ResourceId = i.ResourceId })
                .ToList();
        }

        /// <summary>
        /// Same id as the base-rate elements. Rows are told apart only by their view-model class,
        /// so a sell-rate row never lands in the base-rate list.
        /// </summary>
        protected static List<BaseResourceSellRateElement> GetBaseResourceSellRateElements(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<BaseResourceSellRateItemViewModel>(items)
                .Select(i => new BaseResourceSellRateElement { ResourceId = i.ResourceId })
                .ToList();
        }

        /// <summary>
        /// A group resource link needs all three keys: resource, cost estimate and managed define
        /// name.
        /// </summary>
        protected static List<GroupResourceElement> GetGroupResourceElements(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<GroupResourceManagedDefineItemViewModel>(items)
                .Select(i => new GroupResourceElement
                {
                    ResourceId = i.ResourceId,
                    CostEstimateId = i.CostEstimateId,
                    ManagedDefineName = i.ManagedDefineName
                })
                .ToList();
        }

        /// <summary>
        /// Direct and overhead rows have the same three fields. Only the row class decides whether
        /// an element goes to this list or to the overhead list.
        /// </summary>
        protected static List<DirectCostItemElement> GetDirectElements(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<DirectCostManagedDefineItemViewModel>(items)
                .Select(i => new DirectCostItemElement
                {
                    CostScheduleItemId = i.CostScheduleItemId,
                    CostEstimateId = i.CostEstimateId,
                    ManagedDefineName = i.ManagedDefineName
                })
                .ToList();
        }

        /// <summary>
        /// Mirrors GetDirectElements, filtering on the overhead row class and building overhead
        /// elements.
        /// </summary>
        protected static List<OverheadCostItemElement> GetOverheadElements(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<OverheadCostManagedDefineItemViewModel>(items)
                .Select(i => new OverheadCostItemElement
                {
                    CostScheduleItemId = i.CostScheduleItemId,
                    CostEstimateId = i.CostEstimateId,
                    ManagedDefineName = i.ManagedDefineName
                })
                .ToList();
        }

        /// <summary>
        /// Both ids are Guids, so the matching property names keep MatrixTemplateId and MatrixId
        /// from being swapped.
        /// </summary>
        protected static List<MatrixItemTemplateElement> GetMatrixItems(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<MatrixCostEstimateTemplateManagedDefineItemViewModel>(items)
                .Select(i => new MatrixItemTemplateElement
                {
                    MatrixTemplateId = i.MatrixTemplateId,
                    MatrixId = i.MatrixId,
                    ManagedDefineName = i.ManagedDefineName
                })
                .ToList();
        }

        /// <summary>
        /// Keyed per quoter: the same comparison and define name with two quoters gives two
        /// elements.
        /// </summary>
        protected static List<QuotationComparisonCostEstimateElement> GetQuotationComparisonCostEstimateElements(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<QuotationComparisonManagedDefineItemViewModel>(items)
                .Select(i => new QuotationComparisonCostEstimateElement
                {
                    QuotationComparisonId = i.QuotationComparisonId,
                    QuoterId = i.QuoterId,
                    ManagedDefineName = i.ManagedDefineName
                })
                .ToList();
        }

        /// <summary>
        /// Uses the comparison id. The item variant below uses the comparison item id in its place.
        /// </summary>
        protected static List<SubcontractorIndependentCostEstimateElement> GetSubcontractorIndependentCostEstimateElements(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<SubcontractorIndependentCostEstimateManagedDefineItemViewModel>(items)
                .Select(i => new SubcontractorIndependentCostEstimateElement
                {
                    SubcontractorId = i.SubcontractorId,
                    SubcontractorComparisonId = i.SubcontractorComparisonId,
                    ManagedDefineName = i.ManagedDefineName
                })
                .ToList();
        }

        /// <summary>
        /// Returns a list even though the name is singular, like the other helpers.
        /// </summary>
        protected static List<SubcontractorItemCostEstimateElement> GetSubcontractorItemCostEstimateElement(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<SubcontractorItemCostEstimateManagedDefineItemViewModel>(items)
                .Select(i => new SubcontractorItemCostEstimateElement
                {
                    SubcontractorId = i.SubcontractorId,
                    SubcontractorComparisonItemId = i.SubcontractorComparisonItemId,
                    ManagedDefineName = i.ManagedDefineName
                })
                .ToList();
        }

        /// <summary>
        /// Pairs the calculation sheet with its template id and the define name read from the row.
        /// </summary>
        protected static List<ResourceCalculationSheetElement> GetCalculationSheetItems(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> items)
        {
            return GetElementsByType<ResourceCalculationSheetManagedDefineItemViewModel>(items)
                .Select(i => new ResourceCalculationSheetElement
                {
                    CalculationSheetId = i.CalculationSheetId,
                    TemplateId = i.TemplateId,
                    ManagedDefineName = i.ManagedDefineName
                })
                .ToList();
        }
    }
}
