/*
 * Declares ManagedDefineChecksQuery, a read-only WCF contract with two protobuf-serialized calls.
 * One asks whether managed defines reference spreadsheets, and the other fetches the managed
 * defines linked to a spreadsheet.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.ProjectAttachments.ManagedDefinesLinkedToSpreadsheetDtos;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "ManagedDefineChecksQuery")]
    [ProtoContract]
    public interface IManagedDefineChecksQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        DoManagedDefinesReferenceSpreadsheetsResponse DoManagedDefinesReferenceSpreadsheets(DoManagedDefinesReferenceSpreadsheetsRequest request);

        /// <summary>
        /// Clients bind to the method name GetLinkedManagedDefineInformation, not to the name of
        /// its request type.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SpreadsheetLinkedManagedDefinesResponse GetLinkedManagedDefineInformation(CheckSpreadsheetLinkedManagedDefinesRequest request);
    }
}
