/*
 * Wraps overhead cost lines for the API: the aggregate holds one OverheadCostResponseModel per
 * project, and each of those holds that project's lines. Both array getters return a shared empty
 * array when unset or set to null, so callers can iterate without null checks.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class OverheadCostResponseAggregateModel : ResponseModelBase
    {
        private OverheadCostResponseModel[] _itemsPerProject;

        public OverheadCostResponseModel[] ItemsPerProject
        {
            get => _itemsPerProject ?? Array.Empty<OverheadCostResponseModel>();
            set => _itemsPerProject = value;
        }
    }

    public class OverheadCostResponseModel : EntityResponseModel
    {
        private OverheadCostItemResponseModel[] _overheadCostItemResponseModelList;

        public OverheadCostItemResponseModel[] OverheadCostItemResponseModelList
        {
            get => _overheadCostItemResponseModelList ?? Array.Empty<OverheadCostItemResponseModel>();
            set => _overheadCostItemResponseModelList = value;
        }
    }
}
