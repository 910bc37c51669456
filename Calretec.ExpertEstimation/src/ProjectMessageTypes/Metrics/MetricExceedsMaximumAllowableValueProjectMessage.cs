/*
 * Represents a warning that a metric's result is above its maximum. It mirrors the minimum
 * message, but the base formatter uses the '>' sign, and the details come from the exceeds-maximum
 * description resource.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Metrics
{
    [UseDetails(typeof(MetricOutOfRangeProjectMessageBase))]
    public class MetricExceedsMaximumAllowableValueProjectMessage : MetricOutOfRangeProjectMessageBase
    {
        /// <summary>
        /// Holds the maximum, which the base keeps nowhere. It is needed only so that the clone can
        /// rebuild the same message text.
        /// </summary>
        private readonly decimal _maximum;

        private static readonly string _messageDetail = ProjectMessageTypeResources.MetricExceedsMaximumAllowableValueProjectMessageDescription;

        public MetricExceedsMaximumAllowableValueProjectMessage()
        {
        }

        /// <summary>
        /// MessageName runs before the instance exists, inside the base-constructor arguments, so
        /// it has to be static.
        /// </summary>
        public MetricExceedsMaximumAllowableValueProjectMessage(Guid id, string name, decimal maximum, decimal value, MetricResultType resultType)
            : base(MessageName(name, maximum, value, resultType), _messageDetail, id, name, value, resultType)
        {
            _maximum = maximum;
        }

        protected override ProjectMessage CloneProjectMessage()
        {
            // Cloning uses the public constructor, so the text is formatted again from the stored
            // maximum and value.
            return new MetricExceedsMaximumAllowableValueProjectMessage(EntityId, EntityName, _maximum, Value, ResultType);
        }

        /// <summary>
        /// Uses '&gt;' as the sign. For example, a value of 2.5 against a maximum of 2 gives the
        /// non-trivial text ending "(2.500 &gt; 2.000)" when the bound's scale is 3 or less.
        /// </summary>
        private static string MessageName(string name, decimal maximum, decimal value, MetricResultType resultType)
        {
            return MessageName(name, maximum, value, resultType, '>');
        }
    }
}
