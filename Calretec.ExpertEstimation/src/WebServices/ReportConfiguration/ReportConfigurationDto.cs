/*
 * Report configuration record holding an id, a name, two type-name strings and the model in
 * serialized string form.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ReportConfiguration
{
    [DataContract]
    [ProtoContract]
    public class ReportConfigurationDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string ReportViewModelType { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string ModelType { get; set; }

        /// <summary>
        /// The model is kept as text and paired with the type name held in ModelType.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public string SerializedModel { get; set; }

        /// <summary>
        /// This is excluded from both serializers, so it is local state only and reads false on
        /// every deserialized copy.
        /// </summary>
        [IgnoreDataMember]
        [ProtoIgnore]
        public bool LoadedDirectlyFromView { get; set; }
    }
}
