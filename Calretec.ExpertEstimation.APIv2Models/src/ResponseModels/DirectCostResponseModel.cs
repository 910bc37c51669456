/*
 * Wraps direct cost lines for the API: the aggregate holds one DirectCostResponseModel per
 * project, and each of those holds that project's lines. Both array getters fall back to a shared
 * empty array, so readers never see null even when nothing, or null, was assigned.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class DirectCostResponseAggregateModel : ResponseModelBase
    {

        private DirectCostResponseModel[] _itemsPerProject;

        public DirectCostResponseModel[] ItemsPerProject
        {
            get => _itemsPerProject ?? Array.Empty<DirectCostResponseModel>();
            set => _itemsPerProject = value;
        }
    }
    public class DirectCostResponseModel : EntityResponseModel
    {
        private DirectCostItemResponseModel[] _directCostItemResponseModelList;

        public DirectCostItemResponseModel[] DirectCostItemResponseModelList
        {
            get => _directCostItemResponseModelList ?? Array.Empty<DirectCostItemResponseModel>();
            set => _directCostItemResponseModelList = value;
        }
    }
}
