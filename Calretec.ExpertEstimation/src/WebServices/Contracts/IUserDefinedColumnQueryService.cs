/*
 * A WCF service contract named UserDefinedColumnQuery whose two operations take user-defined
 * column clipboard models and return conflict DTOs, one for resource conflicts and one for
 * schedule conflicts.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.UserDefinedColumns;
using Calretec.ExpertEstimation.WebServices.Shared.Requests;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "UserDefinedColumnQuery")]
    public interface IUserDefinedColumnQueryService
    {
        /// <summary>
        /// The shared generic request and response types are closed here over the user-defined
        /// column clipboard model and its conflict DTO.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetConflictsResponse<UserDefinedColumnConflictDto> GetResourceConflicts(GetConflictsRequest<UserDefinedColumnClipboardModel> request);

        [OperationContract]
        [ProtoBehavior]
        GetConflictsResponse<UserDefinedColumnConflictDto> GetScheduleConflicts(GetConflictsRequest<UserDefinedColumnClipboardModel> request);
    }
}
