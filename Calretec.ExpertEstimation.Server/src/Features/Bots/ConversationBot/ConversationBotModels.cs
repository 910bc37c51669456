/*
 * Defines the request and response shapes for a chat exchange. A request carries a query plus
 * session and story identifiers. A response nests a Result holding a list of Fulfillment entries,
 * each with a type, an integer delay and a message. Every property has both DataMember and
 * JsonProperty, so data-contract and Newtonsoft.Json serialization map the same members, the
 * latter under the lower camel-case names given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

/// <summary>
/// All of these models are for the conversationbot
/// </summary>
namespace Calretec.ExpertEstimation.Server.Features.Bots.ConversationBot
{
    /// <summary>
    /// Class to define out Json for conversationbot
    /// </summary>

    [DataContract]
    public class ChatRequestModel
    {
        [DataMember, JsonProperty("query")] public string Query { get; set; }

        [DataMember, JsonProperty("sessionId")]
        public string SessionId { get; set; }

        [DataMember, JsonProperty("storyId")] public string StoryId { get; set; }
    }

    [DataContract]
    public class ChatResponseModel
    {
        [DataMember, JsonProperty("result")] public Result Result { get; set; }
    }

    [DataContract]
    public class Result
    {
        /// <summary>
        /// Newtonsoft.Json leaves this list null when the JSON has no "fulfillment" key, so readers
        /// must handle null as well as empty.
        /// </summary>
        [DataMember, JsonProperty("fulfillment")]
        public List<Fulfillment> Fulfillment { get; set; }
    }

    [DataContract]
    public class Fulfillment
    {
        [DataMember] [JsonProperty("type")] public string Type { get; set; }

        [DataMember] [JsonProperty("delay")] public int Delay { get; set; }

        [DataMember] [JsonProperty("message")] public string Message { get; set; }
    }
}
