/*
 * Declares the WCF command contract for code sets. It covers adding, removing, reinserting and
 * pasting code sets, and updating a code set's name, description, reference,
 * values-calculated-based-on-spread-results setting and inherit-allocations mode. Each operation
 * exchanges one protobuf-net encoded request and response drawn from the WebServices.CodeSet
 * namespace.
 */
using Calretec.ExpertEstimation.WebServices.CodeSet;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// Clients see this contract as CodeSetCommand. Changing that string, not the interface name,
    /// is what breaks existing callers.
    /// </summary>
    [ProtoContract,
    ServiceContract(Name = "CodeSetCommand")]
    public interface ICodeSetCommandService
    {
        #region CodeSet

        #region AddCodeSet

        [OperationContract, ProtoBehavior]
        AddCodeSetResponse AddCodeSet(AddCodeSetRequest request);

        #endregion AddCodeSet

        #region RemoveCodeSets

        [OperationContract, ProtoBehavior]
        RemoveCodeSetsResponse RemoveCodeSets(RemoveCodeSetsRequest request);

        #endregion RemoveCodeSets

        #region ReInsertCodeSets

        /// <summary>
        /// The operation is ReInsertCodeSets while its request type is ReinsertCodeSetsRequest, and
        /// the wire name follows the method.
        /// </summary>
        [OperationContract, ProtoBehavior]
        ReInsertCodeSetsResponse ReInsertCodeSets(ReinsertCodeSetsRequest request);

        #endregion ReInsertCodeSets

        #region UpdateName

        /// <summary>
        /// Method names here are short (UpdateName, UpdateDescription, UpdateReference), while
        /// their requests carry the CodeSet prefix. This keeps them apart from the code-level
        /// UpdateNames and UpdateDescriptions, which live in a different service contract.
        /// </summary>
        [OperationContract, ProtoBehavior]
        UpdateNameResponse UpdateName(UpdateCodeSetNameRequest request);

        #endregion UpdateName

        #region UpdateDescription

        [OperationContract, ProtoBehavior]
        UpdateDescriptionResponse UpdateDescription(UpdateCodeSetDescriptionRequest request);

        #endregion UpdateDescription

        #region UpdateReference

        [OperationContract, ProtoBehavior]
        UpdateReferenceResponse UpdateReference(UpdateCodeSetReferenceRequest request);

        #endregion UpdateReference

        #region UpdateValuesCalculatedBasedOnSpreadResults

        [OperationContract, ProtoBehavior]
        UpdateValuesCalculatedBasedOnSpreadResultsResponse UpdateValuesCalculatedBasedOnSpreadResults(UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequest request);

        #endregion UpdateValuesCalculatedBasedOnSpreadResults

        #region UpdateInheritAllocationsModeResults

        /// <summary>
        /// The method ends in Results but its response, UpdateInheritAllocationsModeResponse, does
        /// not, so look the type up by signature.
        /// </summary>
        [OperationContract, ProtoBehavior]
        UpdateInheritAllocationsModeResponse UpdateInheritAllocationsModeResults(UpdateCodeSetInheritAllocationsModeRequest request);

        #endregion UpdateInheritAllocationsModeResults

        #region PasteCodeSets

        [OperationContract, ProtoBehavior]
        CodeSetsPasteResponse PasteCodeSets(PasteCodeSetsRequest request);

        #endregion PasteCodeSets


        #endregion CodeSet
    }
}
