/*
 * Declares the WCF contract named "ProjectManagementCommand" for operations that create, copy,
 * import, export and delete projects, manage folders, and rehydrate archived projects. Most
 * request and response types come from the ProjectManagement namespace; StandardResponse comes
 * from the Shared namespace. Every operation carries ProtoBehavior, so its messages travel as
 * protobuf-net payloads rather than through the default WCF serializer.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// Clients bind to this Name, not to the interface name.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "ProjectManagementCommand")]
    public interface IProjectManagementCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        CreateNewProjectResponse CreateNewProject(CreateNewProjectRequest request);

        /// <summary>
        /// The method name CreateNewExpertProjectProject becomes the WCF operation name, not the
        /// name of its response type, so callers must use that exact name.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        CreateNewExpertProjectResponse CreateNewExpertProjectProject(CreateNewExpertProjectProjectRequest request);

        [OperationContract]
        [ProtoBehavior]
        CreateNewProjectBasedOnResponse CreateNewProjectBasedOn(CreateNewProjectBasedOnRequest request);

        [OperationContract]
        [ProtoBehavior]
        CreateNewProjectBasedOnSavePointResponse CreateNewProjectBasedOnSavePoint(CreateNewProjectBasedOnSavePointRequest request);

        [OperationContract]
        [ProtoBehavior]
        CreateProjectAsACopyResponse CreateProjectAsACopy(CreateProjectAsACopyRequest request);

        [OperationContract]
        [ProtoBehavior]
        ImportProjectResponse ImportProject(ImportProjectRequest request);

        [OperationContract]
        [ProtoBehavior]
        ImportProjectIntoFolderResponse ImportProjectIntoFolder(ImportProjectIntoFolderRequest request);

        [OperationContract]
        [ProtoBehavior]
        ImportCatsDataResponse ImportCatsData(ImportCatsDataRequest request);

        [OperationContract]
        [ProtoBehavior]
        ExportProjectResponse ExportProject(ExportProjectRequest request);

        [OperationContract]
        [ProtoBehavior]
        DeleteProjectsResponse DeleteProjects(DeleteProjectsRequest request);

        [OperationContract]
        [ProtoBehavior]
        CreateNewFolderResponse CreateNewFolder(CreateNewFolderRequest request);

        [OperationContract]
        [ProtoBehavior]
        DeleteFolderResponse DeleteFolder(DeleteFolderRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateFolderNameResponse UpdateFolderName(UpdateFolderNameRequest request);

        /// <summary>
        /// UpdateFolderParent is the only operation in this contract that returns the shared
        /// StandardResponse rather than an operation-specific response type. A change to
        /// StandardResponse therefore also reaches any other contract that returns it.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        StandardResponse UpdateFolderParent(UpdateFolderParentRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateProjectsUseOfFolderResponse UpdateProjectsUseOfFolder(UpdateProjectsUseOfFolderRequest request);

        /// <summary>
        /// All three export targets follow one shape. Jobpac has an options call, a validation call
        /// and an export call here, and Coins and ExpertProject have matching operations below,
        /// each with its own request and response types.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetJobpacExportOptionsResponse GetJobpacExportOptions(GetJobpacExportOptionsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCoinsExportOptionsResponse GetCoinsExportOptions(GetCoinsExportOptionsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ValidateProjectForExportToJobpacResponse ValidateProjectForExportToJobpac(ValidateProjectForExportToJobpacRequest request);

        [OperationContract]
        [ProtoBehavior]
        ValidateProjectForExportToCoinsResponse ValidateProjectForExportToCoins(ValidateProjectForExportToCoinsRequest request);

        [OperationContract]
        [ProtoBehavior]
        JobpacExportResponse ExportToJobpac(ExportToJobpacRequest request);

        [OperationContract]
        [ProtoBehavior]
        CoinsExportResponse ExportToCoins(ExportToCoinsRequest request);

        /// <summary>
        /// The response type ExpertProjectExportOptionsResponse drops the Get prefix used by the
        /// other options responses. The operation itself is still named after the method.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        ExpertProjectExportOptionsResponse GetExpertProjectExportOptions(GetExpertProjectExportOptionsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ValidateProjectForExportToExpertProjectResponse ValidateProjectForExportToExpertProject(ValidateProjectForExportToExpertProjectRequest request);

        [OperationContract]
        [ProtoBehavior]
        ExportToExpertProjectResponse ExportToExpertProject(ExportToExpertProjectRequest request);

        [OperationContract]
        [ProtoBehavior]
        RehydrateArchivedProjectResponse RehydrateArchivedProject(RehydrateArchivedProjectRequest request);
    }
}
