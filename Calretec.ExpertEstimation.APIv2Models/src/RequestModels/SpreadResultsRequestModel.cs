/*
 * Describes the query-string filters a caller can set when asking for spread result items, as one
 * flat model that adds these filters to what it inherits from ProjectRequestModel. Every property
 * is nullable, and every one carries RequestMetadata with Loc set to "query" and a Description, so
 * a property the caller leaves out stays null and can be told apart from a real zero, false or
 * text value. The filters come in three kinds: free-text fields, numeric groups of a more-than
 * bound, a less-than bound and an equal value, and nullable bool flags. The class holds data only
 * and has no methods, so nothing here checks that bounds are ordered or that a bound and an equal
 * value agree.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    using Calretec.ExpertEstimation.APIv2Models.Attributes;

    /// <summary>
    /// The model is built from properties alone, so a new filter needs only a property and its
    /// RequestMetadata attribute. Changing a Description string changes only the text the attribute
    /// carries, not the property's type, name or value. Inherited members from ProjectRequestModel
    /// sit alongside these, so a new property name should not repeat one used there.
    /// </summary>
    public class SpreadResultsRequestModel : ProjectRequestModel
    {
        /// <summary>
        /// A nullable Guid: when the parameter is absent the property stays null, which is a
        /// different state from holding any Guid value. Its description names a Project Id and
        /// speaks of "Spread Results", while every other description in the class speaks of "Spread
        /// Result Items".
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Results by Project Id equal to the value provided as a parameter.")]
        public Guid? Id { get; set; }

        /// <summary>
        /// The only integer filter. An int holds whole numbers from -2,147,483,648 to
        /// 2,147,483,647, so a value such as 3.5 cannot be held here. Its description uses the word
        /// "containing", the same wording as the text filters that follow.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Line Number containing the value provided as a parameter.")]
        public int? LineNumber { get; set; }

        /// <summary>
        /// The text filters start here. A string is null by default, so an omitted parameter stays
        /// null. An empty string that is actually sent is a different value from null. These
        /// descriptions all say "containing", which describes a partial match rather than an calvetro
        /// one.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Item Number containing the value provided as a parameter.")]
        public string ItemNumber { get; set; }

        /// <summary>
        /// The property named Description and the attribute's named argument Description are two
        /// different things. The argument on the line above sets the attribute's text, while the
        /// property below holds the caller's filter value. Renaming one does not rename the other.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Description containing the value provided as a parameter.")]
        public string Description { get; set; }

        /// <summary>
        /// Per its description, a sent value matches by containment. For example, Formula set to
        /// "SUM" describes formulas that include those letters anywhere, not only a formula that is
        /// exactly "SUM".
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Formula containing the value provided as a parameter.")]
        public string Formula { get; set; }

        /// <summary>
        /// Unit is plain text, not an enum. Any string the caller sends can be held here, and this
        /// class fixes no list of allowed units.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Unit containing the value provided as a parameter.")]
        public string Unit { get; set; }

        /// <summary>
        /// Like Unit, ItemState is a free string. The description speaks of containment, so a short
        /// fragment describes every state whose text includes it.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Item State containing the value provided as a parameter.")]
        public string ItemState { get; set; }

        /// <summary>
        /// Mode is held as text with no fixed set of values in this class. Adding a closed set of
        /// modes would mean changing this type, which would also change what values a caller can
        /// send.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Mode containing the value provided as a parameter.")]
        public string Mode { get; set; }

        /// <summary>
        /// NominationType is the text counterpart of the numeric NominationValue group further
        /// down. The two are separate properties, and one can be set without the other.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Nomination Type containing the value provided as a parameter.")]
        public string NominationType { get; set; }

        /// <summary>
        /// The description names this filter with the property's own spelling, ZeroSellText, rather
        /// than spaced words as the other text filters do.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a ZeroSellText containing the value provided as a parameter.")]
        public string ZeroSellText { get; set; }

        /// <summary>
        /// Numeric filters come in groups of three: a MoreThan bound, a LessThan bound, and an
        /// calvetro value. For example, QuantityMoreThan=10 sets only this property, and
        /// QuantityLessThan and Quantity stay null. The descriptions say "more than" and "less
        /// than", which are strict comparisons, not "at least" or "at most". When adding a new
        /// measure, add all three properties and word their descriptions the same way.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Quantity more than the value provided as a parameter.")]
        public decimal? QuantityMoreThan { get; set; }

        /// <summary>
        /// This is the strict upper bound of the Quantity group. As worded, QuantityMoreThan=10
        /// with QuantityLessThan=20 describes quantities strictly between the two, so an item whose
        /// Quantity is exactly 10 or exactly 20 is neither "more than 10" nor "less than 20".
        /// Nothing in this class stops a caller from sending a less-than value below the more-than
        /// value.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Quantity less than the value provided as a parameter.")]
        public decimal? QuantityLessThan { get; set; }

        /// <summary>
        /// The calvetro-match member of the Quantity group. Because the type is decimal, a value such
        /// as 12.5 arrives as 12.5 in base ten, with no binary rounding. An calvetro-equality filter
        /// depends on that.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Quantity equal to the value provided as a parameter.")]
        public decimal? Quantity { get; set; }

        /// <summary>
        /// The rate and total groups below follow the same MoreThan, LessThan and calvetro pattern as
        /// Quantity. They use decimal for the same reason: a sent value such as 0.1 stays exactly
        /// 0.1.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Estimated Rate more than the value provided as a parameter.")]
        public decimal? EstimatedRateMoreThan { get; set; }

        /// <summary>
        /// Upper bound for Estimated Rate, worded strictly like every LessThan in the class. It is
        /// independent of EstimatedRateMoreThan, so either, both or neither may be set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Estimated Rate less than the value provided as a parameter.")]
        public decimal? EstimatedRateLessThan { get; set; }

        /// <summary>
        /// For decimal values, C# equality ignores trailing zeros. 2.5 and 2.50 compare equal even
        /// though their stored scale differs, so a caller who sends extra zeros still describes the
        /// same equal value.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Estimated Rate equal to the value provided as a parameter.")]
        public decimal? EstimatedRate { get; set; }

        /// <summary>
        /// The Estimated Total group repeats the three-way pattern. Its members are separate
        /// nullable properties, so sending only EstimatedTotal leaves both bounds at null.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Estimated Total more than the value provided as a parameter.")]
        public decimal? EstimatedTotalMoreThan { get; set; }

        /// <summary>
        /// A decimal holds at most about 28 to 29 significant digits. Its largest value is
        /// 79,228,162,514,264,337,593,543,950,335, so a larger number sent for any of these filters
        /// cannot be stored in the property.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Estimated Total less than the value provided as a parameter.")]
        public decimal? EstimatedTotalLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Estimated Total. Setting it together with the two bounds
        /// gives three separate values, and this class does not check that they agree with each
        /// other.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Estimated Total equal to the value provided as a parameter.")]
        public decimal? EstimatedTotal { get; set; }

        /// <summary>
        /// The Nomination Value group is the numeric partner of the NominationType text filter
        /// above. It follows the same MoreThan, LessThan and equal layout.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Nomination Value more than the value provided as a parameter.")]
        public decimal? NominationValueMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Nomination Value. A value of 0 here is a real bound and is not
        /// the same as leaving the property null.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Nomination Value less than the value provided as a parameter.")]
        public decimal? NominationValueLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Nomination Value. Like the other equal members, it carries no
        /// suffix in its property name.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Nomination Value equal to the value provided as a parameter.")]
        public decimal? NominationValue { get; set; }

        /// <summary>
        /// The Locked Sell Rate group starts here and keeps the same three-property layout as Sell
        /// Rate below. The two groups are separate filters with no shared storage.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Locked Sell Rate more than the value provided as a parameter.")]
        public decimal? LockedSellRateMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Locked Sell Rate.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Locked Sell Rate less than the value provided as a parameter.")]
        public decimal? LockedSellRateLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Locked Sell Rate.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Locked Sell Rate equal to the value provided as a parameter.")]
        public decimal? LockedSellRate { get; set; }

        /// <summary>
        /// The Sell Rate group follows the same layout. A request can set it alongside the Locked
        /// Sell Rate group, since each property is independent.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Sell Rate more than the value provided as a parameter.")]
        public decimal? SellRateMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Sell Rate.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Sell Rate less than the value provided as a parameter.")]
        public decimal? SellRateLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Sell Rate.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Sell Rate equal to the value provided as a parameter.")]
        public decimal? SellRate { get; set; }

        /// <summary>
        /// The Sell Total group ends the item-level numeric filters. The spread-source groups
        /// follow after it.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Sell Total more than the value provided as a parameter.")]
        public decimal? SellTotalMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Sell Total.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Sell Total less than the value provided as a parameter.")]
        public decimal? SellTotalLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Sell Total.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Sell Total equal to the value provided as a parameter.")]
        public decimal? SellTotal { get; set; }

        /// <summary>
        /// From here on, each spread source has six measures: Labour, Material, Plant, Subcontract,
        /// Other and Total. Each measure has the three-way MoreThan, LessThan and calvetro set, which
        /// makes eighteen properties per source. The sources are Hidden Items, Overhead, Risk and
        /// Opportunity, Pre-Margin, Margin and Post-Margin. Property names follow the pattern
        /// source, then "Spread", then measure, then an optional suffix. Keep that naming when
        /// adding a source or a measure, so the groups stay parallel.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Hidden Items more than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadLabourMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for the Labour spread from Hidden Items. Each source and measure pair
        /// has its own three properties, so bounds set on Labour put no limit on Material or any
        /// other measure.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Hidden Items less than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadLabourLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Hidden Items Labour. Its name is the source, "Spread" and the
        /// measure, with no suffix.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Hidden Items equal to the value provided as a parameter.")]
        public decimal? HiddenItemSpreadLabour { get; set; }

        /// <summary>
        /// The Material measure for Hidden Items begins. Its description reads "Total Material
        /// Spread from Hidden Items".
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Hidden Items more than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadMaterialMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Hidden Items Material.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Hidden Items less than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadMaterialLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Hidden Items Material.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Hidden Items equal to the value provided as a parameter.")]
        public decimal? HiddenItemSpreadMaterial { get; set; }

        /// <summary>
        /// The Plant measure for Hidden Items, following the same three-way set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Hidden Items more than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadPlantMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Hidden Items Plant.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Hidden Items less than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadPlantLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Hidden Items Plant.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Hidden Items equal to the value provided as a parameter.")]
        public decimal? HiddenItemSpreadPlant { get; set; }

        /// <summary>
        /// The Subcontract measure for Hidden Items.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Hidden Items more than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadSubcontractMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Hidden Items Subcontract.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Hidden Items less than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadSubcontractLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Hidden Items Subcontract.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Hidden Items equal to the value provided as a parameter.")]
        public decimal? HiddenItemSpreadSubcontract { get; set; }

        /// <summary>
        /// The Other measure for Hidden Items, the last of the five named measures before Total.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Hidden Items more than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadOtherMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Hidden Items Other.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Hidden Items less than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadOtherLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Hidden Items Other.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Hidden Items equal to the value provided as a parameter.")]
        public decimal? HiddenItemSpreadOther { get; set; }

        /// <summary>
        /// For the Total measure, the description drops the measure word and reads "Total Spread
        /// from Hidden Items". The property name uses Total where the other measures use Labour,
        /// Material and so on.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Hidden Items more than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadTotalMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for the Hidden Items Total spread.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Hidden Items less than the value provided as a parameter.")]
        public decimal? HiddenItemSpreadTotalLessThan { get; set; }

        /// <summary>
        /// The equal-value member for the Hidden Items Total spread, which closes the Hidden Items
        /// source.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Hidden Items equal to the value provided as a parameter.")]
        public decimal? HiddenItemSpreadTotal { get; set; }

        /// <summary>
        /// The Overhead source starts here. Its property prefix is just "Overhead", while its
        /// descriptions say "Overhead Items".
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Overhead Items more than the value provided as a parameter.")]
        public decimal? OverheadSpreadLabourMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Overhead Labour.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Overhead Items less than the value provided as a parameter.")]
        public decimal? OverheadSpreadLabourLessThan { get; set; }

        /// <summary>
        /// The equal-value member for Overhead Labour.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Overhead Items equal to the value provided as a parameter.")]
        public decimal? OverheadSpreadLabour { get; set; }

        /// <summary>
        /// The Overhead Material set, which mirrors Hidden Items Material.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Overhead Items more than the value provided as a parameter.")]
        public decimal? OverheadSpreadMaterialMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Overhead Items less than the value provided as a parameter.")]
        public decimal? OverheadSpreadMaterialLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Overhead Items equal to the value provided as a parameter.")]
        public decimal? OverheadSpreadMaterial { get; set; }

        /// <summary>
        /// The Overhead Plant set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Overhead Items more than the value provided as a parameter.")]
        public decimal? OverheadSpreadPlantMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Overhead Items less than the value provided as a parameter.")]
        public decimal? OverheadSpreadPlantLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Overhead Items equal to the value provided as a parameter.")]
        public decimal? OverheadSpreadPlant { get; set; }

        /// <summary>
        /// The Overhead Subcontract set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Overhead Items more than the value provided as a parameter.")]
        public decimal? OverheadSpreadSubcontractMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Overhead Items less than the value provided as a parameter.")]
        public decimal? OverheadSpreadSubcontractLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Overhead Items equal to the value provided as a parameter.")]
        public decimal? OverheadSpreadSubcontract { get; set; }

        /// <summary>
        /// The Overhead Other set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Overhead Items more than the value provided as a parameter.")]
        public decimal? OverheadSpreadOtherMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Overhead Items less than the value provided as a parameter.")]
        public decimal? OverheadSpreadOtherLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Overhead Items equal to the value provided as a parameter.")]
        public decimal? OverheadSpreadOther { get; set; }

        /// <summary>
        /// The Overhead Total set, whose descriptions again omit the measure word.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Overhead Items more than the value provided as a parameter.")]
        public decimal? OverheadSpreadTotalMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Overhead Items less than the value provided as a parameter.")]
        public decimal? OverheadSpreadTotalLessThan { get; set; }

        /// <summary>
        /// The equal-value member for the Overhead Total spread, which closes the Overhead source.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Overhead Items equal to the value provided as a parameter.")]
        public decimal? OverheadSpreadTotal { get; set; }

        /// <summary>
        /// The Risk and Opportunity source starts here. Its prefix is singular,
        /// "RiskAndOpportunity", while the flag at the end of the class is
        /// ReceivesRiskAndOpportunities, in the plural. A rename or text search has to cover both
        /// spellings.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Risk and Opportunity Items more than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadLabourMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Risk and Opportunity Items less than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadLabourLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Risk and Opportunity Items equal to the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadLabour { get; set; }

        /// <summary>
        /// The Risk and Opportunity Material set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Risk and Opportunity Items more than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadMaterialMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Risk and Opportunity Items less than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadMaterialLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Risk and Opportunity Items equal to the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadMaterial { get; set; }

        /// <summary>
        /// The Risk and Opportunity Plant set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Risk and Opportunity Items more than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadPlantMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Risk and Opportunity Items less than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadPlantLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Risk and Opportunity Items equal to the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadPlant { get; set; }

        /// <summary>
        /// The Risk and Opportunity Subcontract set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Risk and Opportunity Items more than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadSubcontractMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Risk and Opportunity Items less than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadSubcontractLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Risk and Opportunity Items equal to the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadSubcontract { get; set; }

        /// <summary>
        /// The Risk and Opportunity Other set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Risk and Opportunity Items more than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadOtherMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Risk and Opportunity Items less than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadOtherLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Risk and Opportunity Items equal to the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadOther { get; set; }

        /// <summary>
        /// The Risk and Opportunity Total set, which closes this source.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Risk and Opportunity Items more than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadTotalMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Risk and Opportunity Items less than the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadTotalLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Risk and Opportunity Items equal to the value provided as a parameter.")]
        public decimal? RiskAndOpportunitySpreadTotal { get; set; }

        /// <summary>
        /// The Pre-Margin source starts here. Its prefix is "PreMarginAdjustment", and its
        /// descriptions say "Pre-Margin adjustments". Its matching flag near the end is
        /// ReceivesPreAdjustment, which has no "Margin" in its name.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Pre-Margin adjustments more than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadLabourMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Pre-Margin adjustments less than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadLabourLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Pre-Margin adjustments equal to the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadLabour { get; set; }

        /// <summary>
        /// The Pre-Margin Material set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Pre-Margin adjustments more than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadMaterialMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Pre-Margin adjustments less than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadMaterialLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Pre-Margin adjustments equal to the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadMaterial { get; set; }

        /// <summary>
        /// The Pre-Margin Plant set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Pre-Margin adjustments more than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadPlantMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Pre-Margin adjustments less than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadPlantLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Pre-Margin adjustments equal to the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadPlant { get; set; }

        /// <summary>
        /// The Pre-Margin Subcontract set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Pre-Margin adjustments more than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadSubcontractMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Pre-Margin adjustments less than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadSubcontractLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Pre-Margin adjustments equal to the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadSubcontract { get; set; }

        /// <summary>
        /// The Pre-Margin Other set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Pre-Margin adjustments more than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadOtherMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Pre-Margin adjustments less than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadOtherLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Pre-Margin adjustments equal to the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadOther { get; set; }

        /// <summary>
        /// The Pre-Margin Total set, which closes this source.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Pre-Margin adjustments more than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadTotalMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Pre-Margin adjustments less than the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadTotalLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Pre-Margin adjustments equal to the value provided as a parameter.")]
        public decimal? PreMarginAdjustmentSpreadTotal { get; set; }

        /// <summary>
        /// The Margin source starts here. Its prefix, "MarginSpread", has no "Adjustment" word,
        /// unlike the Pre-Margin and Post-Margin prefixes on either side. A name search for
        /// "AdjustmentSpread" therefore finds only those two sources, and one for "MarginSpread"
        /// also finds this one.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Margin more than the value provided as a parameter.")]
        public decimal? MarginSpreadLabourMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Margin less than the value provided as a parameter.")]
        public decimal? MarginSpreadLabourLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Margin equal to the value provided as a parameter.")]
        public decimal? MarginSpreadLabour { get; set; }

        /// <summary>
        /// The Margin Material set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Margin more than the value provided as a parameter.")]
        public decimal? MarginSpreadMaterialMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Margin less than the value provided as a parameter.")]
        public decimal? MarginSpreadMaterialLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Margin equal to the value provided as a parameter.")]
        public decimal? MarginSpreadMaterial { get; set; }

        /// <summary>
        /// The Margin Plant set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Margin more than the value provided as a parameter.")]
        public decimal? MarginSpreadPlantMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Margin less than the value provided as a parameter.")]
        public decimal? MarginSpreadPlantLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Margin equal to the value provided as a parameter.")]
        public decimal? MarginSpreadPlant { get; set; }

        /// <summary>
        /// The Margin Subcontract set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Margin more than the value provided as a parameter.")]
        public decimal? MarginSpreadSubcontractMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Margin less than the value provided as a parameter.")]
        public decimal? MarginSpreadSubcontractLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Margin equal to the value provided as a parameter.")]
        public decimal? MarginSpreadSubcontract { get; set; }

        /// <summary>
        /// The Margin Other set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Margin more than the value provided as a parameter.")]
        public decimal? MarginSpreadOtherMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Margin less than the value provided as a parameter.")]
        public decimal? MarginSpreadOtherLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Margin equal to the value provided as a parameter.")]
        public decimal? MarginSpreadOther { get; set; }

        /// <summary>
        /// The Margin Total set, which closes this source.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Margin more than the value provided as a parameter.")]
        public decimal? MarginSpreadTotalMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Margin less than the value provided as a parameter.")]
        public decimal? MarginSpreadTotalLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Margin equal to the value provided as a parameter.")]
        public decimal? MarginSpreadTotal { get; set; }

        /// <summary>
        /// The Post-Margin source starts here. Its prefix is "PostMarginAdjustment", while its
        /// descriptions say only "Post-Margin". Its matching flag is ReceivesPostAdjustment.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Post-Margin more than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadLabourMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Post-Margin less than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadLabourLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Labour Spread from Post-Margin equal to the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadLabour { get; set; }

        /// <summary>
        /// The Post-Margin Material set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Post-Margin more than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadMaterialMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Post-Margin less than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadMaterialLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Material Spread from Post-Margin equal to the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadMaterial { get; set; }

        /// <summary>
        /// The Post-Margin Plant set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Post-Margin more than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadPlantMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Post-Margin less than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadPlantLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Plant Spread from Post-Margin equal to the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadPlant { get; set; }

        /// <summary>
        /// The Post-Margin Subcontract set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Post-Margin more than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadSubcontractMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Post-Margin less than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadSubcontractLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Subcontract Spread from Post-Margin equal to the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadSubcontract { get; set; }

        /// <summary>
        /// The Post-Margin Other set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Post-Margin more than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadOtherMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Post-Margin less than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadOtherLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Other Spread from Post-Margin equal to the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadOther { get; set; }

        /// <summary>
        /// The Post-Margin Total set, which closes the last spread source.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Post-Margin more than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadTotalMoreThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total Spread from Post-Margin less than the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadTotalLessThan { get; set; }

        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Total  Spread from Post-Margin equal to the value provided as a parameter.")]
        public decimal? PostMarginAdjustmentSpreadTotal { get; set; }

        /// <summary>
        /// Effective Markup is not one of the spread sources. It is a single item-level measure
        /// that its description calls a "factor", and it has its own MoreThan, LessThan and equal
        /// set.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Effective Markup factor more than the value provided as a parameter.")]
        public decimal? EffectiveMarkupMoreThan { get; set; }

        /// <summary>
        /// Strict upper bound for Effective Markup.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Effective Markup factor less than the value provided as a parameter.")]
        public decimal? EffectiveMarkupLessThan { get; set; }

        /// <summary>
        /// The calvetro-match member for Effective Markup. As with the other decimal filters, it keeps
        /// the sent digits exactly.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an Effective Markup factor equal to the value provided as a parameter.")]
        public decimal? EffectiveMarkup { get; set; }

        /// <summary>
        /// A nullable bool has three states. Null leaves this filter unset, while true and false
        /// each describe one side of the flag, so false is a real filter value and not the same as
        /// omitting the parameter. The description calls it an "IsHidden value". It is a separate
        /// property from ReceivesHidden below.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by an IsHidden value equal to the value provided as a parameter.")]
        public bool? IsHiddenScheduleItem {  get; set; }

        /// <summary>
        /// The Receives flags line up by name with the six spread sources: Overhead, Margin,
        /// Pre-Adjustment, Post-Adjustment, Hidden, and Risk and Opportunities. Each is a nullable
        /// bool that is independent of the numeric spread filters for the same source.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Receives Overhead value equal to the value provided as a parameter.")]
        public bool? ReceivesOverhead {  get; set; }

        /// <summary>
        /// Matches the Margin spread source by name.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Receives Margin value equal to the value provided as a parameter.")]
        public bool? ReceivesMargin {  get; set; }

        /// <summary>
        /// Matches the PreMarginAdjustment spread source by name, even though its own name lacks
        /// "Margin".
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Receives Pre-Adjustment value equal to the value provided as a parameter.")]
        public bool? ReceivesPreAdjustment { get; set; }

        /// <summary>
        /// Matches the PostMarginAdjustment spread source by name.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Receives Post-Adjustment value equal to the value provided as a parameter.")]
        public bool? ReceivesPostAdjustment { get; set; }

        /// <summary>
        /// Matches the HiddenItem spread source by name. It differs from IsHiddenScheduleItem
        /// above, which has its own description.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Receives Hidden value equal to the value provided as a parameter.")]
        public bool? ReceivesHidden { get; set; }

        /// <summary>
        /// The last flag. It is the plural-named partner of the singular RiskAndOpportunity spread
        /// prefix.
        /// </summary>
        [RequestMetadata(Loc = "query", Description = "Filter Spread Result Items by a Receives Risk and Opportunities value equal to the value provided as a parameter.")]
        public bool? ReceivesRiskAndOpportunities { get; set; }
    }
}
