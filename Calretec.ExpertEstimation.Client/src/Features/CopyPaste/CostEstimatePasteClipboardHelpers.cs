/*
 * Decides whether the clipboard holds something that can be pasted as a cost estimate and, for
 * copied schedule items, builds a cost estimate clipboard model out of them. The cost estimate
 * format is accepted outright. The direct and overhead schedule item formats are accepted only
 * when converting them yields a model, so CanPaste and the conversion methods share one
 * single-item rule.
 */
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// A cost estimate can be pasted from a copied cost estimate or from one copied schedule item
    /// (its estimate, with the resources, matrices, take-off sets and codes copied with it).
    /// </summary>
    public static class CostEstimatePasteClipboardHelpers
    {
        public static bool CanPaste(IClipboardDataObject dataObject)
        {
            if (dataObject == null)
            {
                return false;
            }

            // Checked first, so a data object carrying both a cost estimate and schedule items is
            // judged by the cost estimate alone.
            if (dataObject.GetDataPresent(ClipboardDataFormats.CostEstimate.ToString()))
            {
                return true;
            }

            // When the direct schedule format is present its answer is final: the overhead format
            // is not consulted even if the direct conversion gives null.
            if (dataObject.GetDataPresent(ClipboardDataFormats.DirectCostScheduleItem.ToString()))
            {
                return CostEstimateFromDirectCostScheduleClipboardModel(
                    dataObject.GetDataOfTypeEx<DirectCostScheduleClipboardModel>(ClipboardDataFormats.DirectCostScheduleItem.ToString())) != null;
            }

            return dataObject.GetDataPresent(ClipboardDataFormats.OverheadCostScheduleItem.ToString()) &&
                   CostEstimateFromOverheadCostScheduleClipboardModel(
                       dataObject.GetDataOfTypeEx<OverheadCostScheduleClipboardModel>(ClipboardDataFormats.OverheadCostScheduleItem.ToString())) != null;
        }

        /// <summary>
        /// The estimate of the one copied overhead item, or null when not exactly one item with an
        /// estimate was copied.
        /// </summary>
        public static CostEstimateClipboardModel CostEstimateFromOverheadCostScheduleClipboardModel(OverheadCostScheduleClipboardModel model)
        {
            return FromSingleItem(model, CostEstimateSource.OverheadCostSchedule);
        }

        public static CostEstimateClipboardModel CostEstimateFromDirectCostScheduleClipboardModel(DirectCostScheduleClipboardModel model)
        {
            return FromSingleItem(model, CostEstimateSource.DirectCostSchedule);
        }

        private static CostEstimateClipboardModel FromSingleItem<T>(CostScheduleClipboardModel<T> model, CostEstimateSource source)
            where T : CostScheduleItemClipboardModel
        {
            // Example: two copied items, or one item whose CostEstimate is null, both give null.
            // The Length check also guarantees that Single below finds exactly one element.
            if (model?.CostScheduleItems == null || model.CostScheduleItems.Length != 1 || model.CostScheduleItems[0].CostEstimate == null)
            {
                return null;
            }

            var item = model.CostScheduleItems.Single();
            // ParentId records the copied item's id and Source the kind of schedule it came from.
            // The resources, take-off sets, matrices and codes are taken from the whole schedule
            // model as they are, not narrowed to this item.
            return new CostEstimateClipboardModel
            {
                ProjectId = model.ProjectId,
                ParentId = item.Id,
                Source = source,
                CostEstimate = item.CostEstimate,
                ResourceScheduleDetails = model.ResourceScheduleDetails,
                TakeOffSets = model.TakeOffSets,
                ResourceTakeOffReferenceDependencies = model.ResourceTakeOffReferenceDependencies,
                Matrices = model.Matrices,
                CodeScheduleDetails = model.CodeScheduleDetails
            };
        }
    }
}
