/*
 * Stores one named report configuration as four strings under an entity id; nothing here parses or
 * checks them.
 */
using ProtoBuf;
using Newtonsoft.Json;
using System;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Entities.ReportConfigurationsAggregate
{
    [ProtoContract(Surrogate = typeof(ReportConfigurationSurrogate))]
    public class ReportConfiguration : Entity, IGetPersisted
    {
        public ReportConfiguration()
        {
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing, matching JSON properties to
        /// these parameters by name, and the id goes to the base entity.
        /// </summary>
        [JsonConstructor]
        public ReportConfiguration(Guid id, string name, string modelType, string serializedModel, string reportViewModelType)
            : base(id)
        {
            Name = name;
            ModelType = modelType;
            SerializedModel = serializedModel;
            ReportViewModelType = reportViewModelType;
        }

        /// <summary>
        /// Every property has a public setter, so a stored configuration can be edited in place
        /// after construction.
        /// </summary>
        public string Name { get; set; }

        public string ModelType { get; set; }

        public string ReportViewModelType { get; set; }

        public string SerializedModel { get; set; }
    }
}
