/*
 * Holds a project's per-element formatting choices as an array of ProjectFormattingElement values.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectFormattingSurrogate))]
    public class ProjectFormatting : Entity, IGetPersisted
    {
        /// <summary>
        /// Json.NET reads and writes this under the short key FE, so JSON already written with that
        /// key would no longer map if the key changed.
        /// </summary>
        [JsonProperty("FE")]
        public ProjectFormattingElement[] FormattingElements { get; set; }

        [JsonConstructor]
        public ProjectFormatting(ProjectFormattingElement[] formattingElements)
        {
            FormattingElements = formattingElements;
        }

        /// <summary>
        /// Starts with an empty array. The JSON constructor differs: it stores whatever array it
        /// receives, including null.
        /// </summary>
        public ProjectFormatting() // For serialization
        {
            FormattingElements = new ProjectFormattingElement[] { };
        }
    }
}
