using System;

using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    /// <summary>
    /// Functions acting on resources for both group estimating and direct
    /// estimating should go here
    /// </summary>
    public interface IBaseResourceCreationDomainService
    {
        /// <summary>
        /// The lock scope can be null. The base version takes no estimate mode, unlike the group
        /// version.
        /// </summary>
        AddResourceWithDtoResponse AddResource(Guid projectId, ResourceDto resourceDto, Guid? lockScope);
        /// <summary>
        /// Clones the source resource and applies the values from resourceDto to the copy.
        /// </summary>
        CloneResourceWithDtoResponse CloneResource(Guid projectId, Guid sourceResourceId, ResourceDto resourceDto, Guid? lockScope);
    }
}
