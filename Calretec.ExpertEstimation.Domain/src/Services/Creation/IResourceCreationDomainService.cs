/*
 * Creates resources and resource category folders for a project. It re-inserts resources, pastes
 * them along with related global defines, take-off sets and code set context, adds a resource from
 * a linked project, and creates or re-inserts folders.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IResourceCreationDomainService
    {
        ReInsertResourcesResponse ReInsert(Guid projectId, IEnumerable<ResourceReInsertModel> models, Guid? lockScope);
        /// <summary>
        /// lockScope is nullable here but required in CreateCategoryFolder; the caller also passes
        /// whether cost estimate line counts must match existing data.
        /// </summary>
        ResourcePasteResponse Paste(
            Guid projectId,
            IEnumerable<ResourcePasteRequestDto> resources,
            IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines,
            IEnumerable<TakeOffSetPasteRequest> newTakeOffs,
            CodeSetsPasteContext codeSetsPasteContext,
            bool costEstimateLineCountMustMatchExistingData,
            Guid? lockScope
        );

        AddFromLinkedResourceResponse AddFromLinkedResource(Guid projectId, Guid linkedProjectId, Guid linkedResourceId);

        /// <summary>
        /// Requires a lock scope, while the named variant below takes a name and no lock scope.
        /// </summary>
        AddCategoryFolderResponse CreateCategoryFolder(Guid projectId, Guid parentId, Guid lockScope);
        CreateNamedCategoryFolderResponse CreateNamedCategoryFolder(Guid projectId, Guid parentId, string name);

        ReInsertFoldersResponse ReInsertFolder(
            Guid projectId,
            IEnumerable<ResourceFolderReInsertModel> reInsertModels,
            Guid? undoableOperationId
        );
    }
}
