/*
 * Reports a new factor for one penalty rate classification in a project, carrying the
 * classification id and the factor as a decimal.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.ResourceCalculationTemplates
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class PenaltyRateClassificationFactorChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializer constructor; the project id is Guid.Empty and Factor is 0 until it is set.
        /// </summary>
        public PenaltyRateClassificationFactorChangedMessage()
            : base(Guid.Empty)
        { }

        /// <summary>
        /// Factor is decimal, so calvetro values like 1.25 survive serialization without binary
        /// rounding.
        /// </summary>
        public PenaltyRateClassificationFactorChangedMessage(
            Guid projectId,
            Guid classificationId,
            decimal factor)
            : base(projectId)
        {
            // Sets the identifier and the new factor; the private setters keep them fixed after
            // construction outside serialization.
            ClassificationId = classificationId;
            Factor = factor;
        }

        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid ClassificationId { get; private set; }

        /// <summary>
        /// Changing the decimal type or tag 2 would break reading of messages already in use.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(2)]
        public decimal Factor { get; private set; }
    }
}
