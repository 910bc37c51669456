/*
 * Project data provider for resources and their category folders. Reads are split between local
 * resources and local plus linked resources, given as arrays or as dictionaries keyed by name or
 * id. Writes cover adding, cloning and pasting resources, and each takes an optional lock scope.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface IResourceProvider : IProjectModelDataProvider
    {
        bool NoResourcesExist { get; }
        IDictionary<string, ResourceModel> GetLocalResourcesByName();
        IDictionary<Guid, ResourceModel> GetLocalResourcesById();

        ResourceModel[] GetLocalResources();
        /// <summary>
        /// Returns a read-only string-to-string map whose keys are units.
        /// </summary>
        IReadOnlyDictionary<string, string> GetLocalResourceUnitsPerUnitColumnNamesByUnit();
        string[] GetLocalResourceUnitsPerUnitNames();
        ResourceModel[] GetLocalAndLinkedResources();
        IDictionary<Guid, ResourceModel> GetLocalAndLinkedResourcesById();
        FolderModel[] GetLocalCategoryFolders();
        FolderModel[] GetLocalAndLinkedCategoryFolders();
        /// <summary>
        /// Cloning starts from the source resource id, uses the given DTO, and returns a Guid. The
        /// lockScope parameter defaults to null.
        /// </summary>
        Guid CloneResourceWithDto(Guid sourceResourceId, ResourceDto newResource, Guid? lockScope = null);
        /// <summary>
        /// One paste call carries resources together with global defines, take-off sets, templates
        /// and a code sets paste context, and returns a ResourcePasteResponse.
        /// </summary>
        ResourcePasteResponse PasteResources(
            IEnumerable<ResourcePasteRequestDto> newResources,
            IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines,
            IEnumerable<TakeOffSetPasteRequest> newTakeOffSets,
            IEnumerable<ResourceTemplatePasteRequest> newTemplates,
            CodeSetsPasteContext codeSetsPasteContext,
            Guid? lockScope = null);
        /// <summary>
        /// Takes a set of ids, so each id is asked for only once.
        /// </summary>
        IEnumerable<ResourceModel> GetResources(ISet<Guid> ids);
        /// <summary>
        /// GetModelById, AddResourceWithDto and the out values of both TryGet methods are nullable,
        /// so callers must check for null.
        /// </summary>
        ResourceModel? GetModelById(Guid id);

        ResourceModel? AddResourceWithDto(ResourceDto newResource, Guid? lockScope = null);

        List<string> GetTakeOffReferenceNames(IEnumerable<Guid> resourceIds);

        /// <summary>
        /// Linked-project titles for other resource types, keyed by id.
        /// </summary>
        IDictionary<Guid, string> LinkedProjectOtherResourceTypeTitleById { get; }

        ResourceAssignmentResultDto[] GetResourceAssignments();

        bool TryGetResourceModel(Guid id, out ResourceModel? resourceModel);

        bool TryGetFolderModel(Guid id, out FolderModel? folderModel);
    }
}
