using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos
{
    /// <summary>
    /// Only protobuf-net covers this wrapper; it has no data contract attributes.
    /// </summary>
    [ProtoContract]
    public class RequestBase<TRequest> where TRequest : IRequest
    {
        public RequestBase()
        {
        }

        /// <summary>
        /// Both values are stored as given, with no null checks; domain-internal calls pass no context.
        /// </summary>
        public RequestBase(TRequest request, ICurrentContext currentContext = null)
        {
            Request = request;
            CurrentContext = currentContext;
        }

        [ProtoMember(1)]
        public TRequest Request { get; set; }

        /// <summary>
        /// This property has no setter, so only the constructor can assign it.
        /// </summary>
        [ProtoMember(2)]
        public ICurrentContext CurrentContext { get; }
    }
}
