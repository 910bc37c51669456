/*
 * Represents a warning that a metric's result fell below its minimum. The constructor builds the
 * message text with the base formatter and the '<' sign, and uses a fixed description resource for
 * the details.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Metrics
{
    [UseDetails(typeof(MetricOutOfRangeProjectMessageBase))]
    public class MetricBelowMinimumAllowableValueProjectMessage : MetricOutOfRangeProjectMessageBase
    {
        /// <summary>
        /// Holds the minimum, which the base does not store. Without it, CloneProjectMessage could
        /// not rebuild the same text.
        /// </summary>
        private readonly decimal _minimum;
        private static readonly string _messageDetail = ProjectMessageTypeResources.MetricBelowMinimumAllowableValueProjectMessageDescription;

        public MetricBelowMinimumAllowableValueProjectMessage()
        {
        }

        /// <summary>
        /// The message text is worked out in the argument list, before the instance exists, which
        /// is why MessageName is static.
        /// </summary>
        public MetricBelowMinimumAllowableValueProjectMessage(Guid id, string name, decimal minimum, decimal value, MetricResultType resultType)
            : base(MessageName(name, minimum, value, resultType), _messageDetail, id, name, value, resultType)
        {
            _minimum = minimum;
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Cloning calls the public constructor again, so the text is re-formatted from the
            // stored minimum and value.
            return new MetricBelowMinimumAllowableValueProjectMessage(EntityId, EntityName, _minimum, Value, ResultType);
        }

        /// <summary>
        /// Applies the '&lt;' sign. For example, a Decimal value of 0.5 against a minimum of 1
        /// reads "(0.500 &lt; 1.000)" when the minimum's scale is 3 or less.
        /// </summary>
        private static string MessageName(string name, decimal minimum, decimal value, MetricResultType resultType)
        {
            return MessageName(name, minimum, value, resultType, '<');
        }
    }
}
