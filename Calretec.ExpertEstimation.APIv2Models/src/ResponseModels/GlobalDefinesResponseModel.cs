/*
 * Returns a project's global defines, each a name with an optional description and reference and a
 * decimal value. The list getter returns an empty array when nothing, or null, was set.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class GlobalDefinesResponseModel : EntityResponseModel
    {
        private GlobalDefineResponseModel[] _globalDefineResponseModelList;

        public GlobalDefineResponseModel[] GlobalDefineResponseModelList
        {
            get => _globalDefineResponseModelList ?? Array.Empty<GlobalDefineResponseModel>();
            set => _globalDefineResponseModelList = value;
        }
    }
    public class GlobalDefineResponseModel
    {
        public string Name { get; set; }
        public string? Description { get; set; }
        public string? Reference { get; set; }
        /// <summary>
        /// Non-nullable, so a define built without a value reads 0.
        /// </summary>
        public decimal Value { get; set; }
    }
}
