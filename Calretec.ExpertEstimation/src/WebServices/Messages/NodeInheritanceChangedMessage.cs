using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    /// <summary>
    /// Tells all clients that the inheritance of the node security configuration changed, so
    /// they refetch what they are allowed to see. It carries no payload.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class NodeInheritanceChangedMessage : Message
    {
    }
}
