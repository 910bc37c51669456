/*
 * Breaks a usage down two ways: by resource name and by unit, with each entry carrying an amount.
 * Both array getters return a shared empty array when unset or null. Each Usage is stored as set
 * and passed through Trunc on read.
 */
using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class ResourceUsageResponseModel
    {
        private ResourceUsageItemResponseModel[] _resourceQuantities;
        private UnitUsageItemResponseModel[] _unitQuantities;

        public ResourceUsageItemResponseModel[] ResourceQuantities
        {
            get => _resourceQuantities ?? Array.Empty<ResourceUsageItemResponseModel>();
            set => _resourceQuantities = value;
        }

        public UnitUsageItemResponseModel[] UnitQuantities
        {
            get => _unitQuantities ?? Array.Empty<UnitUsageItemResponseModel>();
            set => _unitQuantities = value;
        }

    }

    public class ResourceUsageItemResponseModel
    {
        /// <summary>
        /// Non-nullable, so an entry built without a usage reads 0.
        /// </summary>
        private decimal _usage;

        public string ResourceName { get; set; }
        public decimal Usage
        {
            get => _usage.Trunc();
            set => _usage = value;
        }
    }

    public class UnitUsageItemResponseModel
    {
        private decimal _usage;

        /// <summary>
        /// Unit is the key of this breakdown, matching ResourceName in the other entry type.
        /// </summary>
        public string Unit { get; set; }
        public decimal Usage
        {
            get => _usage.Trunc();
            set => _usage = value;
        }
    }
}
