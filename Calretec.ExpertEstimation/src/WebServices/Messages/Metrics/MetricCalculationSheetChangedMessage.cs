using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Metrics;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Metrics
{
    /// <summary>
    /// Message containing an updated calculation sheet that is not known to the recipient.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MetricCalculationSheetChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non-project context.
        /// </summary>
        public MetricCalculationSheetChangedMessage()
            : base(Guid.Empty)
        {
            // Guid.Empty is already the default value of a Guid, so this line only makes the
            // empty, non-project state explicit. CalculationSheet stays null here, and a
            // deserialized message gets its values from the payload.
            MetricId = Guid.Empty;
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="metricId">The metric id</param>
        /// <param name="calculationSheet">Calculation sheet DTO</param>
        public MetricCalculationSheetChangedMessage(Guid projectId, Guid metricId, MetricCalculationSheetDto calculationSheet)
            : base(projectId)
        {
            // The metric id and the sheet are stored side by side, and the sheet is not checked
            // against the id.
            MetricId = metricId;
            // The sheet reference is stored without a copy and may be null. Only this constructor
            // and the serializer can set it, because the setter is private.
            CalculationSheet = calculationSheet;
        }

        /// <summary>
        /// Id of the metric that changed.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid MetricId { get; set; }

        /// <summary>
        /// New calculation sheet.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public MetricCalculationSheetDto CalculationSheet { get; private set; }
    }
}
