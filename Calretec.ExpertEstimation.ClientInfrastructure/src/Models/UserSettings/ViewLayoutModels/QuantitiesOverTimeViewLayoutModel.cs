/*
 * Splits one layout shape into direct-cost and overhead-cost variants. Both sealed subclasses only
 * forward to the abstract base, which holds HideExcludedItems, ViewId and VersionNumber.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public sealed class DirectCostQuantitiesOverTimeViewLayoutModel : QuantitiesOverTimeViewLayoutModel
    {
        public DirectCostQuantitiesOverTimeViewLayoutModel() { }

        public DirectCostQuantitiesOverTimeViewLayoutModel(Guid viewId, bool hideExcludedItems)
        : base(viewId, hideExcludedItems)
        { }
    }

    public sealed class OverheadCostQuantitiesOverTimeViewLayoutModel : QuantitiesOverTimeViewLayoutModel
    {
        public OverheadCostQuantitiesOverTimeViewLayoutModel() { }

        public OverheadCostQuantitiesOverTimeViewLayoutModel(Guid viewId, bool hideExcludedItems)
        : base(viewId, hideExcludedItems)
        { }
    }

    public abstract class QuantitiesOverTimeViewLayoutModel : IViewLayoutModel
    {
        /// <summary>
        /// The public parameterless constructor lets the subclasses be built with no arguments,
        /// leaving HideExcludedItems false and ViewId at its default until set.
        /// </summary>
        public QuantitiesOverTimeViewLayoutModel() { }

        /// <summary>
        /// VersionNumber is not set by either constructor, so it stays null until assigned.
        /// </summary>
        protected QuantitiesOverTimeViewLayoutModel(Guid viewId, bool hideExcludedItems)
        {
            ViewId = viewId;
            HideExcludedItems = hideExcludedItems;
        }

        public bool HideExcludedItems { get; set; }

        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }
    }
}
