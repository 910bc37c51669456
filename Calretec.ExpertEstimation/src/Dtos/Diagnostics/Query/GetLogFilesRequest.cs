/*
 * Empty request that asks for the log files; it carries no parameters.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Diagnostics.Query
{
    [ProtoContract]
    [DataContract]
    public class GetLogFilesRequest : Interfaces.IRequest, Interfaces.IRequestResponse
    {
       
    }
}
