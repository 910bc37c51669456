/*
 * Defines every colour-configurable display element as an enum member and uses attributes to
 * attach four things to each: a display label, the screen area it belongs to, a default colour for
 * each of four colour profiles, and whether it may be left with no colour. The attributes are
 * metadata only, so reading them means reflecting over the enum's fields. Each member carries one
 * Description, one FormattingElementArea, one FormattingElementAllowNoColour, and four
 * FormattingElementDefaultColour attributes, one for each of Default, Deuteranopia, Protanopia and
 * Tritanopia. A default is given either as four literal bytes or as a LayoutElementColour value.
 * Members take implicit integer values from 0 in declaration order, and the regions only group
 * them visually; the area attribute is what assigns an area.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// Enumeration which contains a list of formatting element names.
    /// </summary>
    public enum FormattingElement
    {
        #region Cost Schedule
        /// <summary>
        /// As the first member this has the underlying value 0. Because values are implicit,
        /// inserting or reordering members shifts the integer of every later member, which matters
        /// to any code that stores or compares those integers. Here the defaults are literal byte
        /// quadruples that differ per profile. The first byte, 0x53, is the same in all four
        /// profiles. AllowNoColour(true) lets the element be left without a colour, as with every
        /// other highlight member.
        /// </summary>
        [Description("Parent Highlight")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0x53, 0x68, 0xCC, 0x9C)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0x53, 0x84, 0x84, 0x76)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0x53, 0x95, 0x95, 0x74)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0x53, 0x2A, 0x93, 0xBB)]
        [FormattingElementAllowNoColour(true)]
        CostScheduleParentHighlight,

        /// <summary>
        /// This is paired with the parent highlight above and likewise has a separate literal
        /// quadruple for each profile. Its first byte, 0x5C, is shared by all four profiles, just
        /// as 0x53 is for the parent. Changing one profile's bytes leaves the other three profiles
        /// unchanged.
        /// </summary>
        [Description("Child Highlight")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0x5C, 0xEB, 0xEE, 0x8C)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0x5C, 0xE9, 0xE9, 0x46)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0x5C, 0xE7, 0xE7, 0x46)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0x5C, 0xFB, 0xD2, 0xD9)]
        [FormattingElementAllowNoColour(true)]
        CostScheduleChildHighlight,

        /// <summary>
        /// This uses the LayoutElementColour form with the same value for all four profiles, so the
        /// chosen colour-vision profile makes no difference to this default. The same
        /// FormulaHighlight value backs the formula, define and summation highlights of the cost
        /// estimate, take-off, metrics and resource calculation areas.
        /// </summary>
        [Description("Summation Formula Highlight")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        CostScheduleSumFormulaHighlight,

        /// <summary>
        /// The label "Formula Highlight" also appears on four other members, in the CostEstimate,
        /// TakeOff, MetricsCalculations and ResourceCalculations areas, so the label alone does not
        /// identify a member; the area must go with it. Unlike those four, which use
        /// LayoutElementColour.FormulaHighlight, this member passes literal bytes that are
        /// identical in all four profiles.
        /// </summary>
        [Description("Formula Highlight")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0x00, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0x00, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0x00, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0x00, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(true)]
        CostScheduleFormulaHighlight,

        /// <summary>
        /// This shares the TypographyUnfinished default with the Rate Only variant that follows, in
        /// every profile, so the two render alike until one is given a different colour. Like every
        /// foreground member in the cost schedule area, it does not allow no colour.
        /// </summary>
        [Description("State: Unfinished (Contributing) Foreground")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.TypographyUnfinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.TypographyUnfinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.TypographyUnfinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.TypographyUnfinished)]
        [FormattingElementAllowNoColour(false)]
        CostScheduleStateUnfinishedForeground,
        
        /// <summary>
        /// Its name has no CostSchedule prefix, but its area attribute still places it in the cost
        /// schedule. The same is true of the Check and Finished Rate Only members. Code that groups
        /// members by area has to read the attribute, because it cannot rely on the name prefix.
        /// </summary>
        [Description("State: Unfinished (Rate Only) Foreground")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.TypographyUnfinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.TypographyUnfinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.TypographyUnfinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.TypographyUnfinished)]
        [FormattingElementAllowNoColour(false)]
        UnfinishedRateOnlyForeground,

        /// <summary>
        /// This is the contributing half of the Check pair. It shares
        /// LayoutElementColour.TypographyCheck with the Rate Only member below in all four
        /// profiles.
        /// </summary>
        [Description("State: Check (Contributing) Foreground")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.TypographyCheck)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.TypographyCheck)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.TypographyCheck)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.TypographyCheck)]
        [FormattingElementAllowNoColour(false)]
        CostScheduleStateCheckForeground,
        
        /// <summary>
        /// This is the Rate Only counterpart to the Check contributing member. It has the same
        /// default and the same no-colour rule, and it is likewise placed in the cost schedule by
        /// its attribute rather than by a name prefix.
        /// </summary>
        [Description("State: Check (Rate Only) Foreground")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.TypographyCheck)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.TypographyCheck)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.TypographyCheck)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.TypographyCheck)]
        [FormattingElementAllowNoColour(false)]
        CheckRateOnlyForeground,

        /// <summary>
        /// This is the contributing half of the Finished pair. Both halves use
        /// LayoutElementColour.TypographyFinished in every profile, which completes the three state
        /// pairs (Unfinished, Check, Finished), each sharing one default between its two halves.
        /// </summary>
        [Description("State: Finished (Contributing) Foreground")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.TypographyFinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.TypographyFinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.TypographyFinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.TypographyFinished)]
        [FormattingElementAllowNoColour(false)]
        CostScheduleStateFinishedForeground,
        
        /// <summary>
        /// This is the Rate Only Finished member. It keeps the same default as its contributing
        /// partner and, like all cost schedule foregrounds, cannot be set to no colour.
        /// </summary>
        [Description("State: Finished (Rate Only) Foreground")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.TypographyFinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.TypographyFinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.TypographyFinished)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.TypographyFinished)]
        [FormattingElementAllowNoColour(false)]
        FinishedRateOnlyForeground,
        
        /// <summary>
        /// Each profile has its own literal quadruple here. The Deuteranopia, Protanopia and
        /// Tritanopia quadruples are identical to those of
        /// SpreadAllocationPercentageHundredForeground, while the Default quadruples of the two
        /// members differ only in their third byte (0x64 here, 0xFF there).
        /// </summary>
        [Description("Cost Schedule Item In Subcontractor Comparison Foreground")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x64, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0xE2, 0xE2, 0x84)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0xF0, 0xF0, 0x81)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0xB0, 0xE6, 0xFF)]
        [FormattingElementAllowNoColour(false)]
        CostScheduleStateIsQuotedForeground,
        
        /// <summary>
        /// All four of its quadruples match those of ResourceStateConfirmedForeground and
        /// ResourceStateFinishedForeground, so in every profile these three members start with the
        /// same colour. Because each attribute is separate, editing the bytes here does not change
        /// the other two.
        /// </summary>
        [Description("Cost Schedule Provisional Item Foreground")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0xFF)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x5E, 0x5E, 0xB3)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x6B, 0x6B, 0xB3)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x78, 0x9D)]
        [FormattingElementAllowNoColour(false)]
        CostScheduleProvisionalItemForeground,
        
        /// <summary>
        /// All four profiles use one identical literal quadruple. Many other foreground members
        /// share that same quadruple in every profile, including the resource type, Plugged, group
        /// Unfinished, positive and negative value, and 0–100% spread members.
        /// </summary>
        [Description("Cost Schedule Standard Item Foreground")]
        [FormattingElementArea(FormattingElementArea.CostSchedule)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        CostScheduleStandardItemForeground,
        #endregion

        #region Cost Estimate
        /// <summary>
        /// This shares its label with four other "Formula Highlight" members and is told apart from
        /// them only by its CostEstimate area. Its default comes from
        /// LayoutElementColour.FormulaHighlight in every profile.
        /// </summary>
        [Description("Formula Highlight")]
        [FormattingElementArea(FormattingElementArea.CostEstimate)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        CostEstimateFormulaHighlight,
        
        /// <summary>
        /// This has the same default as the formula and summation highlights beside it in every
        /// profile. By default, therefore, the three cost estimate highlights cannot be told apart
        /// by colour.
        /// </summary>
        [Description("Define Highlight")]
        [FormattingElementArea(FormattingElementArea.CostEstimate)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        CostEstimateDefineHighlight,
        
        /// <summary>
        /// This is the third cost estimate highlight. Like the other two, it allows no colour and
        /// takes FormulaHighlight as its default.
        /// </summary>
        [Description("Summation Highlight")]
        [FormattingElementArea(FormattingElementArea.CostEstimate)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        CostEstimateSummationHighlight,
        
        /// <summary>
        /// The labour, material, plant, subcontract, other and group resource type members all have
        /// identical literal defaults in every profile. Only their names and labels differ, so any
        /// visual distinction between resource types depends on colours set outside these defaults.
        /// </summary>
        [Description("Labour Resource Type Foreground")]
        [FormattingElementArea(FormattingElementArea.CostEstimate)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        CostEstimateLabourResourceTypeForeground,
        
        /// <summary>
        /// This is the material resource type foreground. Its defaults and no-colour rule match the
        /// labour member exactly.
        /// </summary>
        [Description("Material Resource Type Foreground")]
        [FormattingElementArea(FormattingElementArea.CostEstimate)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        CostEstimateMaterialResourceTypeForeground,
        
        /// <summary>
        /// This is the plant resource type foreground. It has the same defaults as the other
        /// resource type members.
        /// </summary>
        [Description("Plant Resource Type Foreground")]
        [FormattingElementArea(FormattingElementArea.CostEstimate)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        CostEstimatePlantResourceTypeForeground,
        
        /// <summary>
        /// This is the subcontract resource type foreground. It has the same defaults as the other
        /// resource type members.
        /// </summary>
        [Description("Subcontract Resource Type Foreground")]
        [FormattingElementArea(FormattingElementArea.CostEstimate)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        CostEstimateSubcontractResourceTypeForeground,
        
        /// <summary>
        /// The label contains a "{0}" composite-format placeholder, so it becomes a finished label
        /// only once a value is formatted into it. This is the only member that carries
        /// FormattingElementForOtherResourceType, which sets it apart from the fixed resource
        /// types.
        /// </summary>
        [Description("{0} Resource Type Foreground")]
        [FormattingElementArea(FormattingElementArea.CostEstimate)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        [FormattingElementForOtherResourceType(true)]
        CostEstimateOtherResourceTypeForeground,
        
        /// <summary>
        /// This is the group resource type foreground. Its defaults and no-colour rule match the
        /// other resource type members.
        /// </summary>
        [Description("Group Resource Type Foreground")]
        [FormattingElementArea(FormattingElementArea.CostEstimate)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        CostEstimateGroupResourceTypeForeground,
        #endregion

        #region Resource
        /// <summary>
        /// The six resource state members come in matching default pairs. Plugged matches group
        /// Unfinished, Unplugged matches group Check, and Confirmed matches group Finished, with
        /// the same quadruple in each profile.
        /// </summary>
        [Description("Base Resource State Plugged Foreground")]
        [FormattingElementArea(FormattingElementArea.Resource)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        ResourceStatePluggedForeground,
        
        /// <summary>
        /// All four quadruples are shared with ResourceStateCheckForeground. The Deuteranopia,
        /// Protanopia and Tritanopia quadruples also match FocusedBySelectedFormulaForeground and
        /// the above-100% and negative spread members.
        /// </summary>
        [Description("Base Resource State Unplugged Foreground")]
        [FormattingElementArea(FormattingElementArea.Resource)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x8B, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x95, 0x95, 0x42)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x84, 0x84, 0xA8)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0xC8, 0x80, 0x8B)]
        [FormattingElementAllowNoColour(false)]
        ResourceStateUnpluggedForeground,
        
        /// <summary>
        /// This has the same four quadruples as the provisional cost schedule item and the group
        /// Finished state, so all three start with the same colour in every profile.
        /// </summary>
        [Description("Base Resource State Confirmed Foreground")]
        [FormattingElementArea(FormattingElementArea.Resource)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0xFF)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x5E, 0x5E, 0xB3)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x6B, 0x6B, 0xB3)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x78, 0x9D)]
        [FormattingElementAllowNoColour(false)]
        ResourceStateConfirmedForeground,
        
        /// <summary>
        /// Although it is labelled as a group state, its area is Resource, the same as the base
        /// state members. Its defaults match the base Plugged member.
        /// </summary>
        [Description("Group Resource State Unfinished Foreground")]
        [FormattingElementArea(FormattingElementArea.Resource)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        ResourceStateUnfinishedForeground,
        
        /// <summary>
        /// This mirrors the base Unplugged member, with the same four quadruples and the same
        /// no-colour rule.
        /// </summary>
        [Description("Group Resource State Check Foreground")]
        [FormattingElementArea(FormattingElementArea.Resource)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x8B, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x95, 0x95, 0x42)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x84, 0x84, 0xA8)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0xC8, 0x80, 0x8B)]
        [FormattingElementAllowNoColour(false)]
        ResourceStateCheckForeground,
        
        /// <summary>
        /// This mirrors the base Confirmed member and the provisional cost schedule item, with the
        /// same four quadruples.
        /// </summary>
        [Description("Group Resource State Finished Foreground")]
        [FormattingElementArea(FormattingElementArea.Resource)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0xFF)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x5E, 0x5E, 0xB3)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x6B, 0x6B, 0xB3)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x78, 0x9D)]
        [FormattingElementAllowNoColour(false)]
        ResourceStateFinishedForeground,
        #endregion

        #region Project Summary
        /// <summary>
        /// The positive and negative value members have identical defaults in every profile, so by
        /// default they cannot be told apart by colour. Their labels are repeated word for word in
        /// the ProjectMessages area, so only the area distinguishes the pairs.
        /// </summary>
        [Description("Postive Value Foreground")]
        [FormattingElementArea(FormattingElementArea.ProjectSummary)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        ProjectSummaryPositiveValueForeground,
        
        /// <summary>
        /// This is the negative counterpart to the project summary positive foreground. It has the
        /// same literal defaults and does not allow no colour.
        /// </summary>
        [Description("Negative Value Foreground")]
        [FormattingElementArea(FormattingElementArea.ProjectSummary)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        ProjectSummaryNegativeValueForeground,
        #endregion

        /// <summary>
        /// This sits outside any region and belongs to the Global area. Its Deuteranopia,
        /// Protanopia and Tritanopia quadruples match those of Unplugged, group Check, and the
        /// above-100% and negative spread members. Its Default quadruple differs from Unplugged's
        /// in the second byte (0xFF here, 0x8B there).
        /// </summary>
        [Description("Focused By Selected Formula Foreground")]
        [FormattingElementArea(FormattingElementArea.Global)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0xFF, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x95, 0x95, 0x42)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x84, 0x84, 0xA8)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0xC8, 0x80, 0x8B)]
        [FormattingElementAllowNoColour(false)]
        FocusedBySelectedFormulaForeground,

        #region Spread Allocations
        /// <summary>
        /// According to their labels, the four spread allocation members split percentages into
        /// above 100, exactly 100, from 0 up to but not including 100, and below 0. The tests that
        /// pick a member are not in this enum. This member shares all four quadruples with the
        /// negative member, so 120% and −5% start with the same colour.
        /// </summary>
        [Description("Spread Allocation percentage exceeds 100%")]
        [FormattingElementArea(FormattingElementArea.SpreadAllocations)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0xFF, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x95, 0x95, 0x42)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x84, 0x84, 0xA8)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0xC8, 0x80, 0x8B)]
        [FormattingElementAllowNoColour(false)]
        SpreadAllocationPercentageAboveHundredForeground,
            
        /// <summary>
        /// Its Deuteranopia, Protanopia and Tritanopia quadruples are the same as those of the cost
        /// schedule subcontractor comparison foreground. Its Default quadruple differs from that
        /// member's in the third byte.
        /// </summary>
        [Description("Spread Allocation percentage equals 100%")]
        [FormattingElementArea(FormattingElementArea.SpreadAllocations)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0xFF, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0xE2, 0xE2, 0x84)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0xF0, 0xF0, 0x81)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0xB0, 0xE6, 0xFF)]
        [FormattingElementAllowNoColour(false)]
        SpreadAllocationPercentageHundredForeground,
            
        /// <summary>
        /// Although the name says Positive, the label includes 0%, so values such as 0% and 99.5%
        /// both belong here. Its default is the shared literal quadruple used by the plain
        /// foreground members.
        /// </summary>
        [Description("Spread Allocation percentage less than 100% and more or equal to 0%")]
        [FormattingElementArea(FormattingElementArea.SpreadAllocations)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        SpreadAllocationPercentagePositiveForeground,
            
        /// <summary>
        /// This is identical in every profile to the above-100% member and to
        /// FocusedBySelectedFormulaForeground. Changing the bytes here does not change them.
        /// </summary>
        [Description("Spread Allocation percentage less than 0%")]
        [FormattingElementArea(FormattingElementArea.SpreadAllocations)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0xFF, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x95, 0x95, 0x42)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x84, 0x84, 0xA8)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0xC8, 0x80, 0x8B)]
        [FormattingElementAllowNoColour(false)]
        SpreadAllocationPercentageNegativeForeground,
        #endregion

        #region Project Messages
        /// <summary>
        /// This duplicates the project summary positive member's label and defaults, so the
        /// ProjectMessages area is the only thing that tells the two apart.
        /// </summary>
        [Description("Postive Value Foreground")]
        [FormattingElementArea(FormattingElementArea.ProjectMessages)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        ProjectMessagesPositiveValueForeground,
        
        /// <summary>
        /// This is the negative counterpart to the project messages positive foreground. Its
        /// defaults are identical to the positive member in every profile.
        /// </summary>
        [Description("Negative Value Foreground")]
        [FormattingElementArea(FormattingElementArea.ProjectMessages)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, 0xFF, 0x00, 0x00, 0x00)]
        [FormattingElementAllowNoColour(false)]
        ProjectMessagesNegativeValueForeground,
        #endregion

        #region Take-Off
        /// <summary>
        /// This is the take-off area's pair of highlights. Both take FormulaHighlight in all four
        /// profiles and may be left with no colour.
        /// </summary>
        [Description("Formula Highlight")]
        [FormattingElementArea(FormattingElementArea.TakeOff)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        TakeOffFormulaHighlight,
        
        /// <summary>
        /// This is the take-off summation highlight. It differs from the take-off formula highlight
        /// only in its name and label.
        /// </summary>
        [Description("Summation Highlight")]
        [FormattingElementArea(FormattingElementArea.TakeOff)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        TakeOffSummationHighlight,
        #endregion

        #region Metrics
        /// <summary>
        /// This is the metrics calculations area's formula highlight. It has the same label and
        /// defaults as the other "Formula Highlight" members that use LayoutElementColour.
        /// </summary>
        [Description("Formula Highlight")]
        [FormattingElementArea(FormattingElementArea.MetricsCalculations)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        MetricCalculationFormulaHighlight,
        
        /// <summary>
        /// This is the metrics calculations area's summation highlight. It has the same defaults
        /// and no-colour rule as its formula partner.
        /// </summary>
        [Description("Summation Highlight")]
        [FormattingElementArea(FormattingElementArea.MetricsCalculations)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        MetricCalculationSummationHighlight,
        #endregion

        #region Resource
        /// <summary>
        /// This region repeats the name Resource, but its members belong to the
        /// ResourceCalculations area, not to the Resource area used by the earlier state members.
        /// </summary>
        [Description("Formula Highlight")]
        [FormattingElementArea(FormattingElementArea.ResourceCalculations)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        ResourceCalculationFormulaHighlight,
        
        /// <summary>
        /// This is the resource calculation summation highlight. Like every summation highlight
        /// here, it defaults to FormulaHighlight.
        /// </summary>
        [Description("Summation Highlight")]
        [FormattingElementArea(FormattingElementArea.ResourceCalculations)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.FormulaHighlight)]
        [FormattingElementAllowNoColour(true)]
        ResourceCalculationSummationHighlight,
        #endregion

        #region General
        /// <summary>
        /// The four cell members are Global and take Layout or Typography values from
        /// LayoutElementColour, the same value in each profile. Backgrounds use LayoutAlert or
        /// LayoutNotice, and foregrounds use TypographyAlert or TypographyNotice.
        /// </summary>
        [Description("Background colour for 'Bad' cells")]
        [FormattingElementArea(FormattingElementArea.Global)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.LayoutAlert)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.LayoutAlert)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.LayoutAlert)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.LayoutAlert)]
        [FormattingElementAllowNoColour(true)]
        CellBadBackground,

        /// <summary>
        /// This member and CellGoodForeground are the only members whose names end in Foreground
        /// that also allow no colour. Every other foreground member passes false.
        /// </summary>
        [Description("Font colour for 'Bad' cells")]
        [FormattingElementArea(FormattingElementArea.Global)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.TypographyAlert)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.TypographyAlert)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.TypographyAlert)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.TypographyAlert)]
        [FormattingElementAllowNoColour(true)]
        CellBadForeground,

        /// <summary>
        /// This is the "Good" counterpart to the bad-cell background. It defaults to LayoutNotice
        /// in all four profiles and may be left without a colour.
        /// </summary>
        [Description("Background colour for 'Good' cells")]
        [FormattingElementArea(FormattingElementArea.Global)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.LayoutNotice)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.LayoutNotice)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.LayoutNotice)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.LayoutNotice)]
        [FormattingElementAllowNoColour(true)]
        CellGoodBackground,

        /// <summary>
        /// This is the last member, so adding a member after it leaves the integer values of all
        /// existing members unchanged.
        /// </summary>
        [Description("Font colour for 'Good' cells")]
        [FormattingElementArea(FormattingElementArea.Global)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Default, LayoutElementColour.TypographyNotice)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Deuteranopia, LayoutElementColour.TypographyNotice)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Protanopia, LayoutElementColour.TypographyNotice)]
        [FormattingElementDefaultColour(DefaultColourProfileType.Tritanopia, LayoutElementColour.TypographyNotice)]
        [FormattingElementAllowNoColour(true)]
        CellGoodForeground,
        #endregion
    }
}
