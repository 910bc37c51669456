/*
 * Holds the optional query filters shared by cost schedule item requests, on top of the required
 * path project id inherited from the project request. Being abstract, it is only used through
 * subclasses, such as the direct and overhead cost requests, which add no members. Text fields are
 * described as substring matches. Quantity, estimated rate and estimated total each come as an
 * equal, more-than and less-than trio, while estimated quantity has only an exact form.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;
using System;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public abstract class CostScheduleRequestModel : ProjectRequestModel
    {
        /// <summary>
        /// Nullable, so an unset id stays null rather than becoming Guid.Empty.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by an Id equal to the value provided as a parameter.")]
        public Guid? Id { get; set; }

        /// <summary>
        /// Nullable int, so it is null until set and only whole line numbers can be passed.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by a LineNumber containing the value provided as a parameter.")]
        public int? LineNumber { get; set; }

        /// <summary>
        /// Strings default to null, so unset text filters need no nullable wrapper.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by an ItemNumber containing the value provided as a parameter.")]
        public string ItemNumber { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by a Description containing the value provided as a parameter.")]
        public string Description { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by a Unit containing the value provided as a parameter.")]
        public string Unit { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by a Unit containing the value provided as a parameter.")]
        public string Formula { get; set; }

        /// <summary>
        /// The equal, more-than and less-than forms are independent nullable properties, so any
        /// combination of them may be set at once.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by a Quantity equal to the value provided as a parameter.")]
        public decimal? Quantity { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by a Quantity more than the value provided as a parameter.")]
        public decimal? QuantityMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by a Quantity less than the value provided as a parameter.")]
        public decimal? QuantityLessThan { get; set; }

        /// <summary>
        /// Only an calvetro match is offered for estimated quantity, with no range.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by an Estimated Quantity equal to the value provided as a parameter.")]
        public decimal? EstimatedQuantity { get; set; }

        /// <summary>
        /// The only text filter among the numeric ones; per its metadata it matches by containment
        /// rather than by comparing values.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by a Resource Name containing the value provided as a parameter.")]
        public string ResourceName { get; set; }

        /// <summary>
        /// Estimated rate follows the same equal, more-than and less-than pattern as quantity.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by an Estimated Rate equal to the value provided as a parameter.")]
        public decimal? EstimatedRate { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by an Estimated Rate more than the value provided as a parameter.")]
        public decimal? EstimatedRateMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by an Estimated Rate less than the value provided as a parameter.")]
        public decimal? EstimatedRateLessThan { get; set; }

        /// <summary>
        /// Estimated total uses the same trio, which closes the numeric filters.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by an Estimated Total equal to the value provided as a parameter.")]
        public decimal? EstimatedTotal { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by an Estimated Total more than the value provided as a parameter.")]
        public decimal? EstimatedTotalMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Cost Schedule Items by an Estimated Total less than the value provided as a parameter.")]
        public decimal? EstimatedTotalLessThan { get; set; }
    }
}
