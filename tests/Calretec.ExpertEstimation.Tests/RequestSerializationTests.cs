/*
 * Round-trips request objects through protobuf-net after the shared model set-up in
 * ClientProtobufInit.Init. The first test goes through XmlProtoSerializer and a binary XML
 * dictionary writer and reader, as a service call would. The other two use DeepClone, which writes
 * and reads back in memory. Each test checks that subtypes, dictionary entries and set fields come
 * back unchanged.
 */
using System;
using System.IO;
using System.Xml;
using Calretec.ExpertEstimation.Dtos.MessageSubscription.Query;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using ProtoBuf.Meta;
using ProtoBuf.ServiceModel;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    /// <summary>
    /// The server pushes project messages to subscribers through IMessageSubscriber.ReceiveMessage,
    /// whose [ProtoBehavior] swaps the data contract serializer for protobuf-net's
    /// XmlProtoSerializer. A project scoped message must come back as its own subtype with the
    /// project it belongs to, or clients would route it to the wrong project.
    /// </summary>
    public class RequestSerializationTests
    {
        [Fact]
        public void ReceiveMessageRequestKeepsProjectScopedMessageSubtypeAndProject()
        {
            // The client and the server both register the model's surrogates at start-up.
            ClientProtobufInit.Init();
            var projectId = Guid.NewGuid();
            var request = new ReceiveMessageRequest
            {
                Messages = new Message[] { new DirectParentChildUpdateMessage(projectId, true) { ClientId = 7 } }
            };
            // TryCreate builds a serializer for this request type on the default runtime model,
            // which Init has just set up.
            var serializer = XmlProtoSerializer.TryCreate(RuntimeTypeModel.Default, typeof(ReceiveMessageRequest));

            var stream = new MemoryStream();
            // The writer is disposed before the bytes are read, so all buffered output reaches the
            // MemoryStream first.
            using (var writer = XmlDictionaryWriter.CreateBinaryWriter(stream, null, null, false))
            {
                serializer.WriteObject(writer, request);
            }

            ReceiveMessageRequest received;
            // ToArray copies every written byte whatever the stream position is, and Max quotas
            // keep reader limits from cutting the message short.
            using (var reader = XmlDictionaryReader.CreateBinaryReader(stream.ToArray(), XmlDictionaryReaderQuotas.Max))
            {
                received = (ReceiveMessageRequest)serializer.ReadObject(reader);
            }

            // Assert.Single requires exactly one message, and IsType requires the exact subtype,
            // not just Message.
            var message = Assert.IsType<DirectParentChildUpdateMessage>(Assert.Single(received.Messages));
            Assert.Equal(projectId, message.ProjectId);
            Assert.True(message.ParentChildInUse);
            Assert.Equal(7, message.ClientId);
        }

        [Fact]
        public void SpreadItemResultAndAZeroSubcontractorFactorRoundTripThroughProtobuf()
        {
            // Each test calls Init itself, so no test depends on another having run first.
            ClientProtobufInit.Init();
            var spread = new SpreadCalculationItemResultDto { Id = Guid.NewGuid() };
            // The spread is keyed by resource type, so this checks that one dictionary entry
            // survives the copy.
            spread.PreMarginAdjustmentSpread[ResourceType.Labour] = 12.5m;
            // A zero factor equals the decimal default, so the assertion on it shows that an
            // explicit zero comes back as 0.
            var update = new UpdateSubcontractorFieldsRequestDto(Guid.NewGuid(), Guid.NewGuid()) { Fields = SubcontractorFields.Factor, Factor = 0m };

            // DeepClone serializes and deserializes through the default model, returning a
            // separate object.
            var spreadCopy = ProtoBuf.Serializer.DeepClone(spread);
            var updateCopy = ProtoBuf.Serializer.DeepClone(update);

            Assert.Equal(spread.Id, spreadCopy.Id);
            Assert.Equal(12.5m, spreadCopy.PreMarginAdjustmentSpread[ResourceType.Labour]);
            Assert.Equal(0m, updateCopy.Factor);
        }

        [Fact]
        public void SpreadGroupItemUpdateRequestKeepsTheGroupAndItsFieldsThroughProtobuf()
        {
            ClientProtobufInit.Init();
            var request = new SpreadGroupItemUpdateRequest { Id = Guid.NewGuid(), Name = "Preliminaries", Fields = SpreadGroupFields.Name };

            var copy = ProtoBuf.Serializer.DeepClone(request);

            Assert.Equal(request.Id, copy.Id);
            Assert.Equal("Preliminaries", copy.Name);
            Assert.Equal(SpreadGroupFields.Name, copy.Fields);
        }
    }
}
