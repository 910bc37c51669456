using System;
using System.Linq;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.WebServices.Contracts;
using ProtoBuf.Meta;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.Server
{
    /// <summary>
    /// Registers the protobuf surrogates the server's WCF messages need before any service or store
    /// serialises; the same registration the client makes, so both ends agree on the wire format.
    /// </summary>
    public static class ServerProtoBufInit
    {
        public static void Init()
        {
            ClientProtobufInit.Init();
            PrepareSerializers();
        }

        /// <summary>
        /// protobuf-net inspects a type and builds its serializer the first time it meets it, holding
        /// one lock for the whole model, and a thread that waits more than 5 s for that lock fails
        /// ("Timeout while inspecting metadata"). On a new server the first message sent to a client
        /// built the serializers of the message types and all they carry, and a request that came in
        /// meanwhile failed in its formatter, before reaching its service, with no reply to its client.
        /// As the library advises, the serializers of every type that the contracts' [ProtoBehavior]
        /// operations carry (requests, replies and callback messages, with the types they hold) are
        /// built here, before the hosts take calls.
        /// </summary>
        private static void PrepareSerializers()
        {
            var model = RuntimeTypeModel.Default;
            var partTypes = typeof(IMessageSubscriber).Assembly.GetTypes()
                .Where(type => type.IsInterface)
                .SelectMany(type => type.GetMethods())
                .Where(method => Attribute.IsDefined(method, typeof(ProtoBehaviorAttribute)))
                .SelectMany(method => method.GetParameters().Select(parameter => parameter.ParameterType).Concat(new[] { method.ReturnType }))
                .Where(type => type != typeof(void))
                .Distinct();
            foreach (var type in partTypes)
            {
                model.Add(type, true);
            }

            // Building a serializer adds the types it holds, so the types are built again until none is added.
            int count;
            do
            {
                var metaTypes = model.GetTypes().Cast<MetaType>().ToList();
                count = metaTypes.Count;
                foreach (var metaType in metaTypes)
                {
                    try
                    {
                        metaType.CompileInPlace();
                    }
                    catch (InvalidOperationException)
                    {
                        // A type that protobuf-net can't serialise (one with an open generic sub-type)
                        // fails here as it fails when it is used.
                    }
                }
            }
            while (model.GetTypes().Cast<MetaType>().Count() != count);
        }
    }
}
