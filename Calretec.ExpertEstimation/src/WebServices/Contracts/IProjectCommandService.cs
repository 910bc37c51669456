/*
 * Declares the WCF service contract, published as "Project", for command operations on a project:
 * updating project and link-project details, setting and removing protection, margins, aggregates,
 * calculations, locking, external resources, link validation and user-defined columns. Every
 * operation takes one request object and returns one response object. Each operation is also
 * marked with ProtoBehavior, so protobuf-net serializes its messages instead of the default WCF
 * serializer, and every request and response type must be serializable by protobuf-net.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// Clients bind to the Name given to ServiceContract, not to the interface name. Renaming the
    /// interface leaves the wire contract unchanged, but changing "Project" changes the contract
    /// clients must target.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "Project")]
    public interface IProjectCommandService
    {
        /// <summary>
        /// Each operation's WCF name comes from its method name, so renaming a method changes the
        /// action clients send. ProtoBehavior switches only that operation to protobuf-net, and the
        /// caller must use the same serializer to read the payload.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateProjectDetailsResponse UpdateProjectDetails(UpdateProjectDetailsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateLinkProjectDetailsResponse UpdateLinkProjectDetails(UpdateLinkProjectDetailsRequest request);

        [OperationContract]
        [ProtoBehavior]
        SetProjectProtectionResponse SetProjectProtection(SetProjectProtectionRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveProjectProtectionResponse RemoveProjectProtection(RemoveProjectProtectionRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateProjectMarginsResponse UpdateProjectMargins(UpdateProjectMarginsRequest request);

        [OperationContract]
        [ProtoBehavior]
        EnsureProjectAggregatesExistResponse EnsureProjectAggregatesExist(EnsureProjectAggregatesExistRequest request);

        [OperationContract]
        [ProtoBehavior]
        CalculateProjectResponse CalculateProject(CalculateProjectRequest request);

        [OperationContract]
        [ProtoBehavior]
        CalculateLinkedProjectsResponse CalculateLinkedProjects(CalculateLinkedProjectsRequest request);

        [OperationContract]
        [ProtoBehavior]
        InvokeCalculationsResponse InvokeCalculations(InvokeCalculationsRequest request);

        [OperationContract]
        [ProtoBehavior]
        InvokeCalculationResponse InvokeCalculation(InvokeCalculationRequest request);

        [OperationContract]
        [ProtoBehavior]
        SetProjectLockedResponse SetProjectLocked(SetProjectLockedRequest request);

        [OperationContract]
        [ProtoBehavior]
        CalculateExternalProjectResourcesResponse CalculateExternalProjectResources(CalculateExternalProjectResourcesRequest request);

        [OperationContract]
        [ProtoBehavior]
        ValidateAllLinkedProjectsResponse ValidateAllLinkedProjects(ValidateAllLinkedProjectsRequest request);

        /// <summary>
        /// CreateResourceUserDefinedColumn and CreateCostScheduleUserDefinedColumn share both
        /// CreateUserDefinedColumnRequest and CreateUserDefinedColumnResponse. Any change to either
        /// type therefore affects both operations, and the service tells the two apart only by
        /// which operation is invoked.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        CreateUserDefinedColumnResponse CreateResourceUserDefinedColumn(CreateUserDefinedColumnRequest request);

        [OperationContract]
        [ProtoBehavior]
        CreateUserDefinedColumnResponse CreateCostScheduleUserDefinedColumn(CreateUserDefinedColumnRequest request);
    }
}
