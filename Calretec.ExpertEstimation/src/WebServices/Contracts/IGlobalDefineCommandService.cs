/*
 * Declares the WCF commands on global defines: saving, pasting, substituting and renaming. Each is
 * a single request-reply call encoded with protobuf-net.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// The contract name that clients bind to is GlobalDefineListCommand, not the interface name.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "GlobalDefineListCommand")]
    public interface IGlobalDefineCommandService
    {
        /// <summary>
        /// Saving returns the shared SaveResponse from Shared.Responses instead of a response type
        /// of its own.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        SaveResponse SaveGlobalDefines(SaveGlobalDefinesRequest request);

        [OperationContract]
        [ProtoBehavior]
        PasteGlobalDefinesResponse PasteGlobalDefines(PasteGlobalDefinesRequest request);

        [OperationContract]
        [ProtoBehavior]
        SubstituteGlobalDefineResponse SubstituteGlobalDefine(SubstituteGlobalDefineRequest request);

        [OperationContract]
        [ProtoBehavior]
        RenameGlobalDefineResponse RenameGlobalDefine(RenameGlobalDefineRequest request);
    }
}
