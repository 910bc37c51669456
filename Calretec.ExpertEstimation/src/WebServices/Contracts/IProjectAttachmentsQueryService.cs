using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
  /// <summary>
  /// The project attachment query web service contract.
  /// </summary>
  [ServiceContract(Name = "ProjectAttachmentsQuery")]
  [ProtoContract]
  public interface IProjectAttachmentsQueryService
  {

    /// <summary>
    /// Gets the attachments.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetAllAttachmentsResponse GetAttachments(GetAllAttachmentsRequest request);

    /// <summary>
    /// Gets the attachment.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetAttachmentResponse GetAttachment(GetAttachmentRequest request);

    /// <summary>
    /// Gets the attachments by identifier.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetAttachmentsResponse GetAttachmentsById(GetAttachmentsRequest request);

    /// <summary>
    /// Gets the spreadsheet defines for the project.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    SpreadsheetDefineListResponse GetSpreadsheetDefines(GetSpreadsheetDefineListRequest request);
  }
}
