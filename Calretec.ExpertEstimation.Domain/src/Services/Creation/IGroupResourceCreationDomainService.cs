/*
 * Adds or clones resources for a project, each with an optional lock scope.
 */
using System;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IGroupResourceCreationDomainService
    {
        /// <summary>
        /// Unlike CloneResource, adding also takes a default estimate calculation mode.
        /// </summary>
        AddResourceWithDtoResponse AddResource(
            Guid projectId,
            ResourceDto resourceDto,
            CostEstimateCalculationMode defaultEstimateMode,
            Guid? lockScope
        );
        CloneResourceWithDtoResponse CloneResource(Guid projectId, Guid sourceResourceId, ResourceDto resourceDto, Guid? lockScope);
    }
}
