/*
 * Returns resources per project. The aggregate holds one ResourcesResponseModel per project, and
 * each of those keeps base resources and group resources in two separate arrays. All three array
 * getters fall back to a shared empty array, so callers can iterate them without null checks even
 * when nothing, or null, was assigned.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class ResourcesResponseAggregateModel : ResponseModelBase
    {
        private ResourcesResponseModel[] _resourcesByProject;

        public ResourcesResponseModel[] ResourcesByProject
        {
            get => _resourcesByProject ?? Array.Empty<ResourcesResponseModel>();
            set => _resourcesByProject = value;
        }
    }
    public class ResourcesResponseModel : EntityResponseModel
    {
        private BaseResourceResponseModel[] _baseResources;
        private GroupResourceResponseModel[] _groupResources;

        public BaseResourceResponseModel[] BaseResourceResponseModelList
        {
            get => _baseResources ?? Array.Empty<BaseResourceResponseModel>();
            set => _baseResources = value;
        }

        public GroupResourceResponseModel[] GroupResourceResponseModelList
        {
            get => _groupResources ?? Array.Empty<GroupResourceResponseModel>();
            set => _groupResources = value;
        }
    }
}
