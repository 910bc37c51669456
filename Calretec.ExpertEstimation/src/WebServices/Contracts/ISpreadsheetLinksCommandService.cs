/*
 * WCF contract, named SpreadsheetLinks, for substituting spreadsheets, spreadsheet links on
 * specific elements and named cells, and for syncing elements linked to spreadsheets, all over
 * protobuf-net.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "SpreadsheetLinks")]
    public interface ISpreadsheetLinksCommandService
    {
        /// <summary>
        /// The three substitution operations take different requests but share
        /// SubstituteSpreadsheetResponse, so changing that type affects all three.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SubstituteSpreadsheetResponse SubstituteSpreadsheets(SubstituteSpreadsheetRequest request);

        [OperationContract]
        [ProtoBehavior]
        SubstituteSpreadsheetResponse SubstituteSpreadsheetLinksForSpecificElements(SubstituteSpreadsheetsForSpecificElementsRequest request);

        [OperationContract]
        [ProtoBehavior]
        SubstituteSpreadsheetResponse SubstituteNamedCells(SubstituteNamedCellsRequest request);

        [OperationContract]
        [ProtoBehavior]
        SyncElementsLinkedToSpreadsheetsResponse SyncElementsLinkedToSpreadsheets(SyncElementsLinkedToSpreadsheetsRequest request);
    }
}
