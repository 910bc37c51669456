/*
 * List of projects for the API, each a ProjectResponseModel. The getter returns a shared empty
 * array when no list, or null, was set.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class ProjectsResponseModel : ResponseModelBase
    {
        private ProjectResponseModel[] _projectResponseModelList;

        public ProjectResponseModel[] ProjectResponseModelList
        {
            get => _projectResponseModelList ?? Array.Empty<ProjectResponseModel>();
            set => _projectResponseModelList = value;
        }
    }
}
