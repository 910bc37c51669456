using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using ProtoBuf.Meta;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices
{
    /// <summary>
    /// Makes the operations marked [ProtoBehavior] send protobuf under Mono. protobuf-net's
    /// behaviour only overrides DataContractSerializerOperationBehavior.CreateSerializer, which
    /// Mono's WCF never calls (its formatter builds DataContractSerializers itself), so Mono sends
    /// DataContract XML instead. Here a formatter that writes each part with protobuf-net's
    /// XmlProtoSerializer is set on those operations, on the client and the service side, in the
    /// same body layout as the .NET formatter: the wrapper element with one "proto" element per
    /// part. Call Apply on a ServiceEndpoint before its host or channel factory opens; on .NET it
    /// leaves the endpoint alone.
    /// </summary>
    public static class ProtoOperationFormatting
    {
        public static void Apply(ServiceEndpoint endpoint)
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                return;
            }

            // The contract's operations include the callback contract's, so a duplex endpoint
            // gets the formatter for both directions.
            foreach (var operation in endpoint.Contract.Operations)
            {
                if (operation.Behaviors.Find<ProtoBehaviorAttribute>() != null &&
                    operation.Behaviors.Find<FormatterBehavior>() == null)
                {
                    // Added last, so it runs after the DataContract behaviours and its formatter stays.
                    operation.Behaviors.Add(new FormatterBehavior());
                }
            }

            if (endpoint.Contract.CallbackContractType != null && endpoint.Behaviors.Find<CallbackRuntimeCapture>() == null)
            {
                endpoint.Behaviors.Add(new CallbackRuntimeCapture());
            }
        }

        /// <summary>
        /// Creates a duplex channel whose incoming callbacks are read with the protobuf formatter.
        /// Mono builds a channel's callback dispatcher inside CreateChannel, after every behaviour
        /// has run and without running the operation behaviours, so the formatters are set on it
        /// here. Apply must have been called on the factory's endpoint.
        /// </summary>
        public static TChannel CreateChannel<TChannel>(DuplexChannelFactory<TChannel> factory)
        {
            CallbackRuntimeCapture.Last = null;
            var channel = factory.CreateChannel();
            var callbackRuntime = CallbackRuntimeCapture.Last?.CallbackDispatchRuntime;
            CallbackRuntimeCapture.Last = null;
            if (callbackRuntime != null)
            {
                foreach (var operation in factory.Endpoint.Contract.Operations)
                {
                    if (operation.Behaviors.Find<FormatterBehavior>() != null && callbackRuntime.Operations.Contains(operation.Name))
                    {
                        callbackRuntime.Operations[operation.Name].Formatter = new Formatter(operation);
                    }
                }
            }

            return channel;
        }

        /// <summary>
        /// Mono builds a ClientRuntime for each channel and runs the endpoint behaviours on it on
        /// the thread that calls CreateChannel; this keeps the last one for CreateChannel above.
        /// </summary>
        private sealed class CallbackRuntimeCapture : IEndpointBehavior
        {
            [ThreadStatic]
            public static ClientRuntime Last;

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
                Last = clientRuntime;
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

            public void Validate(ServiceEndpoint endpoint) { }
        }

        private sealed class FormatterBehavior : IOperationBehavior
        {
            public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }

            public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
            {
                clientOperation.Formatter = new Formatter(operationDescription);
            }

            public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
            {
                dispatchOperation.Formatter = new Formatter(operationDescription);
            }

            public void Validate(OperationDescription operationDescription) { }
        }

        private sealed class Formatter : IClientMessageFormatter, IDispatchMessageFormatter
        {
            private readonly MessageDescription _request;
            private readonly MessageDescription _reply;

            public Formatter(OperationDescription operation)
            {
                _request = operation.Messages[0];
                _reply = operation.Messages.Count > 1 ? operation.Messages[1] : null;
            }

            public System.ServiceModel.Channels.Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
            {
                return System.ServiceModel.Channels.Message.CreateMessage(messageVersion, _request.Action, new Body(_request, parameters, null));
            }

            public object DeserializeReply(System.ServiceModel.Channels.Message message, object[] parameters)
            {
                return Read(_reply, message, parameters);
            }

            public void DeserializeRequest(System.ServiceModel.Channels.Message message, object[] parameters)
            {
                Read(_request, message, parameters);
            }

            public System.ServiceModel.Channels.Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                return System.ServiceModel.Channels.Message.CreateMessage(messageVersion, _reply.Action, new Body(_reply, parameters, result));
            }

            private static object Read(MessageDescription description, System.ServiceModel.Channels.Message message, object[] parameters)
            {
                object result = null;
                if (message.IsEmpty)
                {
                    return null;
                }

                using (var reader = message.GetReaderAtBodyContents())
                {
                    var wrapped = description.Body.WrapperName != null;
                    if (wrapped)
                    {
                        reader.ReadStartElement();
                    }

                    if (description.Body.ReturnValue != null && description.Body.ReturnValue.Type != typeof(void))
                    {
                        result = Serializer(description.Body.ReturnValue).ReadObject(reader, false);
                    }

                    foreach (var part in description.Body.Parts)
                    {
                        reader.MoveToContent();
                        if (reader.NodeType != XmlNodeType.Element)
                        {
                            break;
                        }

                        parameters[part.Index] = Serializer(part).ReadObject(reader, false);
                    }
                }

                return result;
            }

            private static XmlObjectSerializer Serializer(MessagePartDescription part)
            {
                // Types the protobuf model can't take (none in the project's contracts) fall back
                // to the DataContractSerializer.
                return (XmlObjectSerializer)XmlProtoSerializer.TryCreate(RuntimeTypeModel.Default, part.Type) ??
                       new DataContractSerializer(part.Type, part.Name, part.Namespace);
            }

            private sealed class Body : BodyWriter
            {
                private readonly MessageDescription _description;
                private readonly object[] _parameters;
                private readonly object _result;

                public Body(MessageDescription description, object[] parameters, object result) : base(true)
                {
                    _description = description;
                    _parameters = parameters;
                    _result = result;
                }

                protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
                {
                    var wrapped = _description.Body.WrapperName != null;
                    if (wrapped)
                    {
                        writer.WriteStartElement(_description.Body.WrapperName, _description.Body.WrapperNamespace);
                    }

                    if (_description.Body.ReturnValue != null && _description.Body.ReturnValue.Type != typeof(void))
                    {
                        Serializer(_description.Body.ReturnValue).WriteObject(writer, _result);
                    }

                    foreach (var part in _description.Body.Parts)
                    {
                        Serializer(part).WriteObject(writer, _parameters[part.Index]);
                    }

                    if (wrapped)
                    {
                        writer.WriteEndElement();
                    }
                }
            }
        }
    }
}
