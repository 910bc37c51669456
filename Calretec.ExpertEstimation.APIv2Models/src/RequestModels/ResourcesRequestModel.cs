/*
 * Gathers the filters for querying a project's resources, on top of the required path project id
 * inherited from the project request. Apart from the two flags at the end, every filter is
 * nullable or a reference type, so each is null until a caller sets it. Text filters are described
 * as substring matches. Ten numeric figures each come as a more-than, less-than and equal trio.
 * Base quantity has only an exact form, and the rate-change date has before, after and equal
 * forms. The two boolean flags limit results to base or group resources.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;
using System;
using System.Net.Http;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class ResourcesRequestModel : ProjectRequestModel
    {
        /// <summary>
        /// A nullable Guid, so an unset id stays null instead of Guid.Empty. Its metadata calls for
        /// equality, unlike the text fields that follow.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by an Id equal to the value provided as a parameter.")]
        public Guid? Id { get; set; }

        /// <summary>
        /// Name opens the text filters. These are reference types and need no nullable wrapper. Per
        /// their metadata each matches values containing the given text, so a Name of "Bri" is
        /// meant to match "Bricklayer".
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Name containing the value provided as a parameter.")]
        public string Name { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Code containing the value provided as a parameter.")]
        public string Code { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Description containing the value provided as a parameter.")]
        public string Description { get; set; }

        /// <summary>
        /// Folder is another substring filter; the model enforces no format on its text.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Folder containing the value provided as a parameter.")]
        public string Folder { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Unit containing the value provided as a parameter.")]
        public string Unit { get; set; }

        /// <summary>
        /// ResourceType is free text rather than an enum, so any string can be sent.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a ResourceType containing the value provided as a parameter.")]
        public string ResourceType { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a State containing the value provided as a parameter.")]
        public string State { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a AutomaticFormula containing the value provided as a parameter.")]
        public string AutomaticFormula { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Supplier containing the value provided as a parameter.")]
        public string Supplier { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a CurrencyCode containing the value provided as a parameter.")]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// ProjectSource closes the text filters; every filter from here down to the date ones is a
        /// nullable decimal.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a ProjectSource containing the value provided as a parameter.")]
        public string ProjectSource { get; set; }

        /// <summary>
        /// Numeric filters start here. Each figure has a more-than, less-than and equal property
        /// that can be set independently, for example UseInProjectMoreThan 5 together with
        /// UseInProjectLessThan 50.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Use in Project more than the value provided as a parameter.")]
        public decimal? UseInProjectMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Use in Project less than the value provided as a parameter.")]
        public decimal? UseInProjectLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Use in Project equal to the value provided as a parameter.")]
        public decimal? UseInProject { get; set; }

        /// <summary>
        /// Value in project follows the same trio as use in project.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Value in Project more than the value provided as a parameter.")]
        public decimal? ValueInProjectMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Value in Project less than the value provided as a parameter.")]
        public decimal? ValueInProjectLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Value in Project equal to the value provided as a parameter.")]
        public decimal? ValueInProject { get; set; }

        /// <summary>
        /// Calculated rate uses the same more-than, less-than and equal order.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Value in Project more than the value provided as a parameter.")]
        public decimal? CalculatedRateMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Calculated Rate less than the value provided as a parameter.")]
        public decimal? CalculatedRateLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Calculated Rate equal to the value provided as a parameter.")]
        public decimal? CalculatedRate { get; set; }

        /// <summary>
        /// Base, sell and adjusted rates each get the full trio, so any one can be bounded on both
        /// sides.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Base Rate more than the value provided as a parameter.")]
        public decimal? BaseRateMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Base Rate less than the value provided as a parameter.")]
        public decimal? BaseRateLessThan { get; set; }

        /// <summary>
        /// The equal form sits last in each trio. Because each form is its own property, it can be
        /// set alongside both bounds.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Base Rate equal to the value provided as a parameter.")]
        public decimal? BaseRate { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Sell Rate more than the value provided as a parameter.")]
        public decimal? SellRateMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Sell Rate less than the value provided as a parameter.")]
        public decimal? SellRateLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Sell Rate equal to the value provided as a parameter.")]
        public decimal? SellRate { get; set; }

        /// <summary>
        /// Rate adjustment trio; decimal holds negative values too, so the type does not limit
        /// these bounds to positive numbers.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Rate Adjustment more than the value provided as a parameter.")]
        public decimal? RateAdjustmentMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Rate Adjustment less than the value provided as a parameter.")]
        public decimal? RateAdjustmentLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Rate Adjustment equal to the value provided as a parameter.")]
        public decimal? RateAdjustment { get; set; }

        /// <summary>
        /// Tax impost trio; decimal keeps values such as 0.1 exact, which binary floating point
        /// would not.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Tax Impost more than the value provided as a parameter.")]
        public decimal? TaxImpostMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Tax Impost less than the value provided as a parameter.")]
        public decimal? TaxImpostLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Tax Impost equal to the value provided as a parameter.")]
        public decimal? TaxImpost { get; set; }

        /// <summary>
        /// Applied factor trio, in the same order.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Applied Factor more than the value provided as a parameter.")]
        public decimal? AppliedFactorMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Applied Factor less than the value provided as a parameter.")]
        public decimal? AppliedFactorLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Applied Factor equal to the value provided as a parameter.")]
        public decimal? AppliedFactor { get; set; }

        /// <summary>
        /// Units per day trio, in the same order.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Units Per Day more than the value provided as a parameter.")]
        public decimal? UnitsPerDayMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Units Per Day less than the value provided as a parameter.")]
        public decimal? UnitsPerDayLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Units Per Day equal to the value provided as a parameter.")]
        public decimal? UnitsPerDay { get; set; }

        /// <summary>
        /// Resource calculation result is the last trio before the exact-only base quantity.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Resource Calculation Result more than the value provided as a parameter.")]
        public decimal? ResourceCalculationResultMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Resource Calculation Result less than the value provided as a parameter.")]
        public decimal? ResourceCalculationResultLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Resource Calculation Result equal to the value provided as a parameter.")]
        public decimal? ResourceCalculationResult { get; set; }

        /// <summary>
        /// Base quantity has only an calvetro-match form.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Base Quantity equal to the value provided as a parameter.")]
        public decimal? BaseQuantity { get; set; }

        /// <summary>
        /// The rate-change date has before, after and equal forms. All are nullable DateTime
        /// values, so none is set by default.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Rate Last Changed before the value provided as a parameter.")]
        public DateTime? RateLastChangedBefore { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Rate Last Changed after the value provided as a parameter.")]
        public DateTime? RateLastChangedAfter { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources by a Rate Last Changed equal to the value provided as a parameter.")]
        public DateTime? RateLastChanged { get; set; }

        /// <summary>
        /// A plain bool rather than a nullable one. It defaults to false, and an unset flag cannot
        /// be told apart from an explicit false.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources to return only Base Resources (Labour, Material, Plant, Subcontractor, Other).")]
        public bool BaseResourcesOnly { get; set; }

        /// <summary>
        /// Like the base-only flag, this defaults to false. The two flags are independent
        /// properties, so the model itself lets both be set to true.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Resources to return only Group Resources.")]
        public bool GroupResourcesOnly { get; set; }
    }
}
