using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.Linq;
using System.ServiceModel;

using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
namespace Calretec.ExpertEstimation.WebServices.Contracts
{
  /// <summary>
  /// The project attachment command web service contract.
  /// </summary>
  [ServiceContract(Name = "ProjectAttachmentCommand")]
  [ProtoContract]
  public interface IProjectAttachmentCommandService
  {

    /// <summary>
    /// Command to add a attachment to the project.
    /// </summary>
    /// <param name="newSpreadsheet"></param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    AddSpreadsheetSaveResponse AddSpreadsheet(UploadSpreadsheetRequest newSpreadsheet);

    /// <summary>
    /// Deletes the spreadsheets.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    DeleteSpreadsheetsResponse DeleteSpreadsheets(DeleteSpreadsheetsRequest request);


    /// <summary>
    /// Updates the spreadsheet.
    /// </summary>
    /// <param name="updateRequest">The spreadsheet definition.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    UpdateSpreadsheetSaveResponse UpdateSpreadsheet(UpdateSpreadsheetRequest updateRequest);


    /// <summary>
    /// Syncs the spreadsheet defines.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    SyncSpreadsheetDefinesResponse SyncSpreadsheetDefines(SyncSpreadsheetDefinesRequest request);

    /// <summary>
    /// Creates a linked global defines from spreadsheet defines (values are mapped to named cells in attachment)
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    CreateLinkedGlobalDefinesFromSpreadsheetDefinesResponse CreateLinkedGlobalDefinesFromSpreadsheetDefines(CreateLinkedGlobalDefinesFromSpreadsheetDefinesRequest request);


    /// <summary>
    /// Updates the comments.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    UpdateAttachmentCommentsResponse UpdateAttachmentComments(UpdateAttachmentCommentsRequest request);

    /// <summary>
    /// Updates the attachment.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    UpdateAttachmentUpdateImportNumericNamedCellsOnlyResponse UpdateAttachmentUpdateImportNumericNamedCellsOnly(UpdateAttachmentShowNumericNamedCellsRequest request);


  }
}
