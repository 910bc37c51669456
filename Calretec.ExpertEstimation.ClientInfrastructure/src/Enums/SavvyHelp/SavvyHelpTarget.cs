/*
 * Enumerates help targets, tagging each name with a DescriptionAttribute caption and a
 * SavvyHelpTargetId topic number, so the enum carries two separate number spaces. The integer
 * values follow declaration position from 0 to 336. That gives 337 distinct values for 339 names,
 * because the last two names are aliases that reuse existing integers. Topic numbers run from 1 to
 * 339, with 235 and 283 unassigned and 245 placed out of sequence, so no single formula turns one
 * number into the other. Captions repeat across members, so only the member name or the topic
 * number picks out a single entry.
 */
using System.ComponentModel;

using Calretec.ExpertEstimation.ClientInfrastructure.Attributes.SavvyHelp;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp
{
	/// <summary>
	/// Each member pairs a help topic number (SavvyHelpTargetId) with a short caption
	/// (Description). The topic number is set explicitly and is separate from the enum's own
	/// integer value. The enum value comes from declaration position, starting at 0, so
	/// DirectCostScheduleLineNumber is 0 while its topic is 1. Inserting a member anywhere but the
	/// end shifts the integer value of every member after it, while their topic numbers stay the
	/// same. Anything that stores or compares the integer value would then see different members.
	/// </summary>
	public enum SavvyHelpTarget
	{
		/// <summary>
		/// Captions are not unique. "line number", "description", "unit" and others repeat across
		/// windows, so a caption alone cannot identify a member. The topic number is distinct for
		/// every member in this list.
		/// </summary>
		[Description("line number")]
		[SavvyHelpTargetId(1)]
		DirectCostScheduleLineNumber,

		/// <summary>
		/// Integer 1, topic 2. The rule integer equals topic minus one holds for every member
		/// declared up to QuotationComparisonsPercentDifference, which has integer 91 and topic 92.
		/// </summary>
		[Description("information")]
		[SavvyHelpTargetId(2)]
		DirectCostScheduleInformation,

		[Description("item number")]
		[SavvyHelpTargetId(3)]
		DirectCostScheduleItemNumber,

		[Description("description")]
		[SavvyHelpTargetId(4)]
		DirectCostScheduleDescription,

		[Description("quantity")]
		[SavvyHelpTargetId(5)]
		DirectCostScheduleQuantity,

		[Description("unit")]
		[SavvyHelpTargetId(6)]
		DirectCostScheduleUnit,

		[Description("estimated rate")]
		[SavvyHelpTargetId(7)]
		DirectCostScheduleEstimatedRate,

		[Description("estimated total")]
		[SavvyHelpTargetId(8)]
		DirectCostScheduleEstimatedTotal,

		[Description("formula")]
		[SavvyHelpTargetId(9)]
		DirectCostScheduleFormula,

		[Description("parent line number")]
		[SavvyHelpTargetId(10)]
		DirectCostScheduleParentLineNumber,

		[Description("item state")]
		[SavvyHelpTargetId(11)]
		DirectCostScheduleItemState,

		[Description("resource name")]
		[SavvyHelpTargetId(12)]
		DirectCostScheduleResourceName,

		[Description("excluded")]
		[SavvyHelpTargetId(13)]
		DirectCostScheduleExcluded,

		/// <summary>
		/// Provisional sum appears only in the direct cost schedule run. The overhead cost schedule
		/// run has no such column, so the two runs stop lining up after this point.
		/// </summary>
		[Description("provisional sum")]
		[SavvyHelpTargetId(14)]
		DirectCostScheduleProvisionalSum,

		[Description("item type")]
		[SavvyHelpTargetId(15)]
		DirectCostScheduleItemType,

		/// <summary>
		/// The window entry for the direct cost schedule comes after its columns, while most later
		/// windows list the window entry first. Declaration order therefore does not group a window
		/// with its columns in a fixed way.
		/// </summary>
		[Description("direct cost schedule")]
		[SavvyHelpTargetId(16)]
		DirectCostScheduleWindow,

		/// <summary>
		/// Integer 16, topic 17. The caption "resource explorer" is also given to
		/// WorkflowResourceExplorer (topic 61), so a lookup by this caption text finds two members.
		/// </summary>
		[Description("resource explorer")]
		[SavvyHelpTargetId(17)]
		ResourceExplorerWindow,

		[Description("resource name")]
		[SavvyHelpTargetId(18)]
		ResourceExplorerResourceName,

		[Description("information")]
		[SavvyHelpTargetId(19)]
		ResourceExplorerInformation,

		[Description("description")]
		[SavvyHelpTargetId(20)]
		ResourceExplorerDescription,

		/// <summary>
		/// The caption "code" is shared with the cash flow code columns at topics 292 and 304.
		/// Those members sit in the cash flow scenario options block far below.
		/// </summary>
		[Description("code")]
		[SavvyHelpTargetId(21)]
		ResourceExplorerCode,

		/// <summary>
		/// The escaped backslash produces the caption type\category, with a single backslash
		/// character.
		/// </summary>
		[Description("type\\category")]
		[SavvyHelpTargetId(22)]
		ResourceExplorerTypeCategory,

		[Description("state")]
		[SavvyHelpTargetId(23)]
		ResourceExplorerState,

		[Description("unit")]
		[SavvyHelpTargetId(24)]
		ResourceExplorerUnit,

		[Description("automatic formula")]
		[SavvyHelpTargetId(25)]
		ResourceExplorerAutomaticFormula,

		[Description("source")]
		[SavvyHelpTargetId(26)]
		ResourceExplorerSource,

		/// <summary>
		/// The caption "base rate" also appears on QuotationComparisonsResourcesBaseRate (136) and
		/// on the cash flow base rate columns (289, 301). Each keeps its own topic, and that topic
		/// is the value that tells them apart.
		/// </summary>
		[Description("base rate")]
		[SavvyHelpTargetId(27)]
		ResourceExplorerBaseRate,

		[Description("currency")]
		[SavvyHelpTargetId(28)]
		ResourceExplorerCurrency,

		[Description("base quantity")]
		[SavvyHelpTargetId(29)]
		ResourceExplorerBaseQuantity,

		[Description("applied factor")]
		[SavvyHelpTargetId(30)]
		ResourceExplorerAppliedFactor,

		[Description("rate adjustment")]
		[SavvyHelpTargetId(31)]
		ResourceExplorerRateAdjustment,

		[Description("calculated rate")]
		[SavvyHelpTargetId(32)]
		ResourceExplorerCalculatedRate,

		[Description("resource calculation")]
		[SavvyHelpTargetId(33)]
		ResourceExplorerResourceCalculation,

		[Description("resource calculation result")]
		[SavvyHelpTargetId(34)]
		ResourceExplorerResourceCalculationResult,

		[Description("use in project")]
		[SavvyHelpTargetId(35)]
		ResourceExplorerUseInProject,

		[Description("value in project")]
		[SavvyHelpTargetId(36)]
		ResourceExplorerValueInProject,

		[Description("subcontractor/supplier")]
		[SavvyHelpTargetId(37)]
		ResourceExplorerSubcontractorSupplier,

		[Description("units per day")]
		[SavvyHelpTargetId(38)]
		ResourceExplorerUnitsPerDay,

		[Description("rate last changed")]
		[SavvyHelpTargetId(39)]
		ResourceExplorerRateLastChanged,

		[Description("comparison name")]
		[SavvyHelpTargetId(40)]
		ResourceExplorerComparisonName,

		/// <summary>
		/// Integer 40, topic 41. The matching sell rate pair,
		/// ResourceExplorerSellRateSpreadsheetNamedReference and
		/// ResourceExplorerSellRateSpreadsheetValue, is declared much later with topics 318 and 319
		/// and integers 315 and 316. The two pairs are therefore not adjacent in either number
		/// space.
		/// </summary>
		[Description("base rate spreadsheet named reference")]
		[SavvyHelpTargetId(41)]
		ResourceExplorerBaseRateSpreadsheetNamedReference,

		[Description("base rate spreadsheet value")]
		[SavvyHelpTargetId(42)]
		ResourceExplorerBaseRateSpreadsheetValue,

		/// <summary>
		/// Unlike the direct cost schedule, this window entry comes before its columns. Integer 42,
		/// topic 43.
		/// </summary>
		[Description("overhead cost schedule")]
		[SavvyHelpTargetId(43)]
		OverheadCostScheduleWindow,

		[Description("line number")]
		[SavvyHelpTargetId(44)]
		OverheadCostScheduleLineNumber,

		[Description("information")]
		[SavvyHelpTargetId(45)]
		OverheadCostScheduleInformation,

		[Description("item number")]
		[SavvyHelpTargetId(46)]
		OverheadCostScheduleItemNumber,

		[Description("description")]
		[SavvyHelpTargetId(47)]
		OverheadCostScheduleDescription,

		[Description("quantity")]
		[SavvyHelpTargetId(48)]
		OverheadCostScheduleQuantity,

		[Description("unit")]
		[SavvyHelpTargetId(49)]
		OverheadCostScheduleUnit,

		[Description("estimated rate")]
		[SavvyHelpTargetId(50)]
		OverheadCostScheduleEstimatedRate,

		[Description("estimated total")]
		[SavvyHelpTargetId(51)]
		OverheadCostScheduleEstimatedTotal,

		[Description("formula")]
		[SavvyHelpTargetId(52)]
		OverheadCostScheduleFormula,

		[Description("parent line number")]
		[SavvyHelpTargetId(53)]
		OverheadCostScheduleParentLineNumber,

		[Description("item state")]
		[SavvyHelpTargetId(54)]
		OverheadCostScheduleItemState,

		[Description("resource name")]
		[SavvyHelpTargetId(55)]
		OverheadCostScheduleResourceName,

		[Description("excluded")]
		[SavvyHelpTargetId(56)]
		OverheadCostScheduleExcluded,

		/// <summary>
		/// Overhead column topics match the direct cost schedule topics at an offset of 43 only up
		/// to excluded (13 becomes 56). The overhead list has no provisional sum, so item type is
		/// 15 there but 57 here, an offset of 42.
		/// </summary>
		[Description("item type")]
		[SavvyHelpTargetId(57)]
		OverheadCostScheduleItemType,

		/// <summary>
		/// Integer 57, topic 58. The caption "workflow" is also used by
		/// ProjectPropertiesWorkflowPage (topic 266).
		/// </summary>
		[Description("workflow")]
		[SavvyHelpTargetId(58)]
		WorkflowWindow,

		/// <summary>
		/// The workflow entries from here to WorkflowSpreadResults reuse window captions. This one
		/// matches DirectCostScheduleWindow (16), and the following ones match
		/// OverheadCostScheduleWindow, ResourceExplorerWindow, GlobalDefinesWindow,
		/// ProjectPropertiesWindow, ProjectSummaryWindow and SpreadResultsWindow. Only topics 59 to
		/// 65 set them apart.
		/// </summary>
		[Description("direct cost schedule")]
		[SavvyHelpTargetId(59)]
		WorkflowDirectCostSchedule,

		[Description("overhead cost schedule")]
		[SavvyHelpTargetId(60)]
		WorkflowOverheadCostSchedule,

		[Description("resource explorer")]
		[SavvyHelpTargetId(61)]
		WorkflowResourceExplorer,

		[Description("global defines")]
		[SavvyHelpTargetId(62)]
		WorkflowGlobalDefines,

		[Description("project properties")]
		[SavvyHelpTargetId(63)]
		WorkflowProjectProperties,

		[Description("project summary")]
		[SavvyHelpTargetId(64)]
		WorkflowProjectSummary,

		[Description("spread results")]
		[SavvyHelpTargetId(65)]
		WorkflowSpreadResults,

		/// <summary>
		/// Integer 65, topic 66. The cost estimate columns follow at topics 67 to 76, and one more
		/// column, CostEstimateContributionRate, is declared much later at topic 265.
		/// </summary>
		[Description("cost estimate")]
		[SavvyHelpTargetId(66)]
		CostEstimateWindow,

		[Description("line number")]
		[SavvyHelpTargetId(67)]
		CostEstimateLineNumber,

		[Description("description")]
		[SavvyHelpTargetId(68)]
		CostEstimateDescription,

		[Description("formula")]
		[SavvyHelpTargetId(69)]
		CostEstimateFormula,

		[Description("quantity")]
		[SavvyHelpTargetId(70)]
		CostEstimateQuantity,

		/// <summary>
		/// The caption is "resource unit", not "unit". The same caption is given to
		/// DirectCostScheduleResourceUnit (325) and OverheadCostScheduleResourceUnit (329).
		/// </summary>
		[Description("resource unit")]
		[SavvyHelpTargetId(71)]
		CostEstimateUnit,

		[Description("resource name")]
		[SavvyHelpTargetId(72)]
		CostEstimateResourceName,

		[Description("total")]
		[SavvyHelpTargetId(73)]
		CostEstimateTotal,

		[Description("resource rate")]
		[SavvyHelpTargetId(74)]
		CostEstimateResourceRate,

		[Description("resource type")]
		[SavvyHelpTargetId(75)]
		CostEstimateResourceType,

		[Description("resource description")]
		[SavvyHelpTargetId(76)]
		CostEstimateResourceDescription,

		/// <summary>
		/// Integer 76, topic 77. The global defines columns continue at 78 to 83, and
		/// GlobalDefinesIndex is declared far below with topic 246 and integer 244.
		/// </summary>
		[Description("global defines")]
		[SavvyHelpTargetId(77)]
		GlobalDefinesWindow,

		[Description("name")]
		[SavvyHelpTargetId(78)]
		GlobalDefinesName,

		[Description("value")]
		[SavvyHelpTargetId(79)]
		GlobalDefinesValue,

		[Description("description")]
		[SavvyHelpTargetId(80)]
		GlobalDefinesDescription,

		[Description("reference")]
		[SavvyHelpTargetId(81)]
		GlobalDefinesReference,

		/// <summary>
		/// The caption reads "named cell" while the member name says SpreadsheetNamedReference.
		/// ManagedDefinesSpreadsheetNamedReference (315) uses the same caption words behind its
		/// "managed defines - " prefix.
		/// </summary>
		[Description("named cell")]
		[SavvyHelpTargetId(82)]
		GlobalDefinesSpreadsheetNamedReference,

		[Description("spreadsheet value")]
		[SavvyHelpTargetId(83)]
		GlobalDefinesSpreadsheetValue,

		/// <summary>
		/// This is the only caption written as a full greeting rather than a lower-case field name.
		/// It is the topic used for the help home page rather than for a screen element.
		/// </summary>
		[Description("Welcome to SavvyHelp!")]
		[SavvyHelpTargetId(84)]
		Home,

		/// <summary>
		/// Integer 84, topic 85. Casting Home's topic number, 84, to this enum gives this member,
		/// not Home, whose integer is 83, so turning a topic into a member has to go through the
		/// attribute. A member declared after DefaultHelp without an explicit value would also get
		/// integer 84, since C# numbers it Home plus one, and would share this member's value.
		/// </summary>
		[Description("quotation comparisons")]
		[SavvyHelpTargetId(85)]
		QuotationComparisonsWindow,

		[Description("lock")]
		[SavvyHelpTargetId(86)]
		QuotationComparisonsLock,

		[Description("name")]
		[SavvyHelpTargetId(87)]
		QuotationComparisonsName,

		[Description("description")]
		[SavvyHelpTargetId(88)]
		QuotationComparisonsDescription,

		/// <summary>
		/// The "# resources" caption belongs to the ResourceCount column. The similar "# quoters"
		/// column, QuotationComparisonsNumberOfQuoters, is declared near the end at topic 337 with
		/// integer 334.
		/// </summary>
		[Description("# resources")]
		[SavvyHelpTargetId(89)]
		QuotationComparisonsResourceCount,

		[Description("selected quoter")]
		[SavvyHelpTargetId(90)]
		QuotationComparisonsSelectedQuoterName,

		[Description("selected quote total")]
		[SavvyHelpTargetId(91)]
		QuotationComparisonsSelectedQuoteTotal,

		[Description("percent difference")]
		[SavvyHelpTargetId(92)]
		QuotationComparisonsPercentDifference,

		/// <summary>
		/// This topic number is out of sequence: 245 sits between 92 and 93. Adding this member
		/// here moved the enum integer values of every member after it, but no topic number
		/// changed. Topic numbers are not ordered by position, so nothing may rely on the two
		/// sequences matching.
		/// </summary>
		[Description("selected quoter status")]
		[SavvyHelpTargetId(245)]
		QuotationComparisonsSelectedQuoterStatus,

		/// <summary>
		/// Integer 93, topic 93. Because of the extra member just above, integer equals topic for
		/// every member from here to ProjectPropertiesDisplayColour (234).
		/// </summary>
		[Description("quotation status")]
		[SavvyHelpTargetId(93)]
		QuotationComparisonsQuotationStatus,

		[Description("quotation comparison quote")]
		[SavvyHelpTargetId(94)]
		QuotationComparisonQuoteDetailsWindow,

		[Description("order number")]
		[SavvyHelpTargetId(95)]
		QuotationComparisonQuoteDetailsOrderNumber,

		/// <summary>
		/// The caption "name" is given to seven members (topics 78, 87, 96, 122, 226, 286 and 298),
		/// so this column is told apart only by its member name or topic 96.
		/// </summary>
		[Description("name")]
		[SavvyHelpTargetId(96)]
		QuotationComparisonQuoteDetailsResourceName,

		[Description("resource description")]
		[SavvyHelpTargetId(97)]
		QuotationComparisonQuoteDetailsResourceDescription,

		[Description("unit")]
		[SavvyHelpTargetId(98)]
		QuotationComparisonQuoteDetailsUnit,

		[Description("quote quantity")]
		[SavvyHelpTargetId(99)]
		QuotationComparisonQuoteDetailsQuoteQuantity,

		[Description("rate")]
		[SavvyHelpTargetId(100)]
		QuotationComparisonQuoteDetailsRate,

		[Description("currency")]
		[SavvyHelpTargetId(101)]
		QuotationComparisonQuoteDetailsCurrencyCode,

		[Description("factor")]
		[SavvyHelpTargetId(102)]
		QuotationComparisonQuoteDetailsFactor,

		[Description("tax impost")]
		[SavvyHelpTargetId(103)]
		QuotationComparisonQuoteDetailsTaxImpost,

		[Description("quoter's factor")]
		[SavvyHelpTargetId(104)]
		QuotationComparisonQuoteDetailsQuotersFactor,

		[Description("quote quantity factor")]
		[SavvyHelpTargetId(105)]
		QuotationComparisonQuoteDetailsQuoteQuantityFactor,

		[Description("factored quantity")]
		[SavvyHelpTargetId(106)]
		QuotationComparisonQuoteDetailsFactoredQuantity,

		[Description("effective factor")]
		[SavvyHelpTargetId(107)]
		QuotationComparisonQuoteDetailsEffectiveFactor,

		[Description("rate adjustment")]
		[SavvyHelpTargetId(108)]
		QuotationComparisonQuoteDetailsRateAdjustment,

		[Description("calculated rate")]
		[SavvyHelpTargetId(109)]
		QuotationComparisonQuoteDetailsCalculatedRate,

		[Description("calculated total")]
		[SavvyHelpTargetId(110)]
		QuotationComparisonQuoteDetailsTotal,

		[Description("% independent cost estimate")]
		[SavvyHelpTargetId(111)]
		QuotationComparisonQuoteDetailsPercentageAllocated,

		[Description("independent cost estimate value")]
		[SavvyHelpTargetId(112)]
		QuotationComparisonQuoteDetailsIndependentCostEstimateValue,

		[Description("total including independent value")]
		[SavvyHelpTargetId(113)]
		QuotationComparisonQuoteDetailsRolledUpTotal,

		[Description("independent rate adjustment")]
		[SavvyHelpTargetId(114)]
		QuotationComparisonQuoteDetailsIndependentRateAdjustment,

		[Description("calculated rate including independent value")]
		[SavvyHelpTargetId(115)]
		QuotationComparisonQuoteDetailsRolledUpRate,

		[Description("comments")]
		[SavvyHelpTargetId(116)]
		QuotationComparisonQuoteDetailsComments,

		[Description("rate source")]
		[SavvyHelpTargetId(117)]
		QuotationComparisonQuoteDetailsRateSource,

		/// <summary>
		/// Integer 118, topic 118. This caption, "quote comparison details", and the caption of
		/// topic 94, "quotation comparison quote", do not use the wording of the member names, so
		/// match these two windows by member name or topic.
		/// </summary>
		[Description("quote comparison details")]
		[SavvyHelpTargetId(118)]
		QuotationComparisonQuotationWindow,

		[Description("lock")]
		[SavvyHelpTargetId(119)]
		QuotationComparisonQuotationLock,

		[Description("selected")]
		[SavvyHelpTargetId(120)]
		QuotationComparisonQuotationSelected,

		[Description("rank")]
		[SavvyHelpTargetId(121)]
		QuotationComparisonQuotationRank,

		[Description("name")]
		[SavvyHelpTargetId(122)]
		QuotationComparisonQuotationName,

		[Description("notes")]
		[SavvyHelpTargetId(123)]
		QuotationComparisonQuotationNotes,

		[Description("quoter factor")]
		[SavvyHelpTargetId(124)]
		QuotationComparisonQuotationQuoterFactor,

		[Description("calculated total")]
		[SavvyHelpTargetId(125)]
		QuotationComparisonQuotationCalculatedTotal,

		[Description("independent cost estimate value")]
		[SavvyHelpTargetId(126)]
		QuotationComparisonQuotationIndependentCostEstimateValue,

		[Description("total including independent cost estimate value")]
		[SavvyHelpTargetId(127)]
		QuotationComparisonQuotationTotalIncludingIndependentCostEstimateValue,

		[Description("percent difference")]
		[SavvyHelpTargetId(128)]
		QuotationComparisonQuotationPercentDifference,

		[Description("status")]
		[SavvyHelpTargetId(129)]
		QuotationComparisonQuotationStatus,

		/// <summary>
		/// Integer 130, topic 130. Its columns run from 131 to 144, and its type\category caption
		/// repeats that of ResourceExplorerTypeCategory (22).
		/// </summary>
		[Description("quotation comparison resources")]
		[SavvyHelpTargetId(130)]
		QuotationComparisonResourcesWindow,

		[Description("order number")]
		[SavvyHelpTargetId(131)]
		QuotationComparisonResourcesOrderNumber,

		[Description("resource name")]
		[SavvyHelpTargetId(132)]
		QuotationComparisonResourcesResourceName,

		[Description("type\\category")]
		[SavvyHelpTargetId(133)]
		QuotationComparisonResourcesTypeCategory,

		[Description("description")]
		[SavvyHelpTargetId(134)]
		QuotationComparisonResourcesDescription,

		[Description("unit")]
		[SavvyHelpTargetId(135)]
		QuotationComparisonResourcesUnit,

		[Description("base rate")]
		[SavvyHelpTargetId(136)]
		QuotationComparisonResourcesBaseRate,

		[Description("applied factor")]
		[SavvyHelpTargetId(137)]
		QuotationComparisonResourcesAppliedFactor,

		[Description("tax impost")]
		[SavvyHelpTargetId(138)]
		QuotationComparisonResourcesTaxImpost,

		[Description("rate adjustment")]
		[SavvyHelpTargetId(139)]
		QuotationComparisonResourcesRateAdjustment,

		[Description("quoted quantity")]
		[SavvyHelpTargetId(140)]
		QuotationComparisonResourcesQuotedQuantity,

		[Description("use in project")]
		[SavvyHelpTargetId(141)]
		QuotationComparisonResourcesUseInProject,

		[Description("calculated rate")]
		[SavvyHelpTargetId(142)]
		QuotationComparisonResourcesCalculatedRate,

		[Description("value in project")]
		[SavvyHelpTargetId(143)]
		QuotationComparisonResourcesValueInProject,

		[Description("quoted quantity value in project")]
		[SavvyHelpTargetId(144)]
		QuotationComparisonResourcesQuotedQuantityValueInProject,

		/// <summary>
		/// Integer 145, topic 145, and the caption matches WorkflowSpreadResults (65). The tax
		/// columns for this window, topics 251 to 253, are declared further down with integers 249
		/// to 251, where integer is topic minus two.
		/// </summary>
		[Description("spread results")]
		[SavvyHelpTargetId(145)]
		SpreadResultsWindow,

		[Description("line number")]
		[SavvyHelpTargetId(146)]
		SpreadResultsLineNumber,

		[Description("item number")]
		[SavvyHelpTargetId(147)]
		SpreadResultsItemNumber,

		[Description("description")]
		[SavvyHelpTargetId(148)]
		SpreadResultsDescription,

		[Description("formula")]
		[SavvyHelpTargetId(149)]
		SpreadResultsFormula,

		[Description("quantity")]
		[SavvyHelpTargetId(150)]
		SpreadResultsQuantity,

		[Description("unit")]
		[SavvyHelpTargetId(151)]
		SpreadResultsUnit,

		[Description("estimated rate")]
		[SavvyHelpTargetId(152)]
		SpreadResultsEstimatedRate,

		[Description("estimated total")]
		[SavvyHelpTargetId(153)]
		SpreadResultsEstimatedTotal,

		[Description("hidden item spread")]
		[SavvyHelpTargetId(154)]
		SpreadResultsHiddenItemSpread,

		[Description("overhead spread")]
		[SavvyHelpTargetId(155)]
		SpreadResultsOverheadSpread,

		[Description("risk and opportunities spread")]
		[SavvyHelpTargetId(156)]
		SpreadResultsRiskAndOpportunitiesSpread,

		[Description("premargin adjustment spread")]
		[SavvyHelpTargetId(157)]
		SpreadResultsPreMarginAdjustmentSpread,

		[Description("margin spread")]
		[SavvyHelpTargetId(158)]
		SpreadResultsMarginSpread,

		[Description("postmargin adjustment spread")]
		[SavvyHelpTargetId(159)]
		SpreadResultsPostMarginAdjustmentSpread,

		/// <summary>
		/// The including-tax counterpart of this column is SpreadResultsSellRateIncludingTax, at
		/// topic 251 rather than next to this one.
		/// </summary>
		[Description("sell rate")]
		[SavvyHelpTargetId(160)]
		SpreadResultsSellRate,

		[Description("sell total")]
		[SavvyHelpTargetId(161)]
		SpreadResultsSellTotal,

		[Description("effective markup")]
		[SavvyHelpTargetId(162)]
		SpreadResultsEffectiveMarkup,

		[Description("to do list")]
		[SavvyHelpTargetId(163)]
		ToDoListWindow,

		[Description("date entered")]
		[SavvyHelpTargetId(164)]
		ToDoListDateEntered,

		[Description("description")]
		[SavvyHelpTargetId(165)]
		ToDoListDescription,

		[Description("entered by")]
		[SavvyHelpTargetId(166)]
		ToDoListEnteredBy,

		[Description("required by date")]
		[SavvyHelpTargetId(167)]
		ToDoListRequiredByDate,

		[Description("completion date")]
		[SavvyHelpTargetId(168)]
		ToDoListCompletionDate,

		[Description("responsibility")]
		[SavvyHelpTargetId(169)]
		ToDoListResponsibility,

		[Description("priority")]
		[SavvyHelpTargetId(170)]
		ToDoListPriority,

		[Description("comment")]
		[SavvyHelpTargetId(171)]
		ToDoListComment,

		/// <summary>
		/// Integer 172, topic 172. A further column for this window,
		/// SpreadNominationsReceivesSpreadPool, is declared later at topic 250 with integer 248.
		/// </summary>
		[Description("spread nominations")]
		[SavvyHelpTargetId(172)]
		SpreadNominationsWindow,

		[Description("line number")]
		[SavvyHelpTargetId(173)]
		SpreadNominationsLineNumber,

		[Description("item number")]
		[SavvyHelpTargetId(174)]
		SpreadNominationsItemNumber,

		[Description("description")]
		[SavvyHelpTargetId(175)]
		SpreadNominationsDescription,

		[Description("formula")]
		[SavvyHelpTargetId(176)]
		SpreadNominationsFormula,

		[Description("quantity")]
		[SavvyHelpTargetId(177)]
		SpreadNominationsQuantity,

		[Description("unit")]
		[SavvyHelpTargetId(178)]
		SpreadNominationsUnit,

		[Description("estimated rate")]
		[SavvyHelpTargetId(179)]
		SpreadNominationsEstimatedRate,

		[Description("estimated total")]
		[SavvyHelpTargetId(180)]
		SpreadNominationsEstimatedTotal,

		[Description("sell rate")]
		[SavvyHelpTargetId(181)]
		SpreadNominationsSellRate,

		[Description("sell total")]
		[SavvyHelpTargetId(182)]
		SpreadNominationsSellTotal,

		[Description("nomination type")]
		[SavvyHelpTargetId(183)]
		SpreadNominationsNominationType,

		[Description("nomination value")]
		[SavvyHelpTargetId(184)]
		SpreadNominationsNominationValue,

		[Description("zero sell text")]
		[SavvyHelpTargetId(185)]
		SpreadNominationsZeroSellText,

		[Description("is sell rate locked")]
		[SavvyHelpTargetId(186)]
		SpreadNominationsIsSellRateLocked,

		/// <summary>
		/// Integer 187, topic 187. Captions in this run are shared elsewhere: "value" with
		/// GlobalDefinesValue (79) and "sell total" with the spread results and nominations columns
		/// (161, 182).
		/// </summary>
		[Description("user column analysis")]
		[SavvyHelpTargetId(187)]
		UserColumnAnalysisWindow,

		[Description("value")]
		[SavvyHelpTargetId(188)]
		UserColumnAnalysisValue,

		[Description("labour")]
		[SavvyHelpTargetId(189)]
		UserColumnAnalysisLabour,

		[Description("material")]
		[SavvyHelpTargetId(190)]
		UserColumnAnalysisMaterial,

		[Description("plant")]
		[SavvyHelpTargetId(191)]
		UserColumnAnalysisPlant,

		[Description("subcontract")]
		[SavvyHelpTargetId(192)]
		UserColumnAnalysisSubcontract,

		[Description("other")]
		[SavvyHelpTargetId(193)]
		UserColumnAnalysisOther,

		[Description("cost total")]
		[SavvyHelpTargetId(194)]
		UserColumnAnalysisCostTotal,

		[Description("percent of cost")]
		[SavvyHelpTargetId(195)]
		UserColumnAnalysisPercentOfCost,

		[Description("sell total")]
		[SavvyHelpTargetId(196)]
		UserColumnAnalysisSellTotal,

		[Description("percent of sell")]
		[SavvyHelpTargetId(197)]
		UserColumnAnalysisPercentOfSell,

		[Description("item count")]
		[SavvyHelpTargetId(198)]
		UserColumnAnalysisItemCount,

		/// <summary>
		/// Integer 199, topic 199. Project properties entries are not grouped by page. The detail
		/// fields (200 to 205) come before ProjectPropertiesDetailsPage (209), and the tax fields
		/// (206 to 208) come long before ProjectPropertiesTaxInformationPage (254).
		/// </summary>
		[Description("project properties")]
		[SavvyHelpTargetId(199)]
		ProjectPropertiesWindow,

		[Description("project name")]
		[SavvyHelpTargetId(200)]
		ProjectPropertiesDetailsProjectName,

		[Description("tender number")]
		[SavvyHelpTargetId(201)]
		ProjectPropertiesDetailsTenderNumber,

		[Description("client")]
		[SavvyHelpTargetId(202)]
		ProjectPropertiesDetailsClient,

		[Description("description")]
		[SavvyHelpTargetId(203)]
		ProjectPropertiesDetailsDescription,

		[Description("project status")]
		[SavvyHelpTargetId(204)]
		ProjectPropertiesDetailsProjectStatus,

		[Description("project type")]
		[SavvyHelpTargetId(205)]
		ProjectPropertiesDetailsProjectType,

		[Description("tax name")]
		[SavvyHelpTargetId(206)]
		ProjectPropertiesTaxInformationTaxName,

		[Description("provisional sum values are inclusive of tax")]
		[SavvyHelpTargetId(207)]
		ProjectPropertiesTaxInformationProvisionalSumValuesAreInclusiveOfTax,

		[Description("tax rate")]
		[SavvyHelpTargetId(208)]
		ProjectPropertiesTaxInformationTaxRate,

		[Description("details")]
		[SavvyHelpTargetId(209)]
		ProjectPropertiesDetailsPage,

		[Description("linked projects")]
		[SavvyHelpTargetId(210)]
		ProjectPropertiesLinkedProjectsPage,

		[Description("available projects")]
		[SavvyHelpTargetId(211)]
		ProjectPropertiesLinkedProjectsProjectsList,

		[Description("linked projects list")]
		[SavvyHelpTargetId(212)]
		ProjectPropertiesLinkedProjectsLinkedProjectsList,

		/// <summary>
		/// The spreading page's fields continue later at topics 308, 332 and 333, outside this run
		/// of 213 to 217.
		/// </summary>
		[Description("spreading")]
		[SavvyHelpTargetId(213)]
		ProjectPropertiesSpreadingPage,

		[Description("sell rate rounding")]
		[SavvyHelpTargetId(214)]
		ProjectPropertiesSpreadingSellRateRounding,

		[Description("always round up")]
		[SavvyHelpTargetId(215)]
		ProjectPropertiesSpreadingAlwaysRoundUp,

		[Description("sell total rounding")]
		[SavvyHelpTargetId(216)]
		ProjectPropertiesSpreadingSellTotalRounding,

		[Description("misclose threshold")]
		[SavvyHelpTargetId(217)]
		ProjectPropertiesSpreadingMiscloseThreshold,

		/// <summary>
		/// Integer 218, topic 218. The caption "currency" matches ResourceExplorerCurrency (28) and
		/// QuotationComparisonQuoteDetailsCurrencyCode (101).
		/// </summary>
		[Description("currency")]
		[SavvyHelpTargetId(218)]
		ProjectPropertiesCurrencyPage,

		[Description("project base currency")]
		[SavvyHelpTargetId(219)]
		ProjectPropertiesCurrencyProjectBaseCurrency,

		[Description("available currencies")]
		[SavvyHelpTargetId(220)]
		ProjectPropertiesCurrencyCurrencyList,

		[Description("currency code")]
		[SavvyHelpTargetId(221)]
		ProjectPropertiesCurrencyCurrencyCode,

		[Description("currency name")]
		[SavvyHelpTargetId(222)]
		ProjectPropertiesCurrencyCurrencyName,

		[Description("base currency to currency")]
		[SavvyHelpTargetId(223)]
		ProjectPropertiesCurrencyBaseCurrencyToCurrency,

		[Description("currency to base currency")]
		[SavvyHelpTargetId(224)]
		ProjectPropertiesCurrencyCurrencyToBaseCurrency,

		[Description("schedules")]
		[SavvyHelpTargetId(225)]
		ProjectPropertiesSchedulesPage,

		[Description("name")]
		[SavvyHelpTargetId(226)]
		ProjectPropertiesSchedulesName,

		[Description("description")]
		[SavvyHelpTargetId(227)]
		ProjectPropertiesSchedulesDescription,

		[Description("reference")]
		[SavvyHelpTargetId(228)]
		ProjectPropertiesSchedulesReference,

		/// <summary>
		/// Display page at topic 229. Its fields at 230 to 234 end the run where integer equals
		/// topic.
		/// </summary>
		[Description("display")]
		[SavvyHelpTargetId(229)]
		ProjectPropertiesDisplayPage,

		[Description("configure colours for display elements")]
		[SavvyHelpTargetId(230)]
		ProjectPropertiesDisplayFormattingElements,

		[Description("formatting element area")]
		[SavvyHelpTargetId(231)]
		ProjectPropertiesDisplayFormattingElementArea,

		[Description("display element")]
		[SavvyHelpTargetId(232)]
		ProjectPropertiesDisplayFormattingElement,

		[Description("override")]
		[SavvyHelpTargetId(233)]
		ProjectPropertiesDisplayOverride,

		[Description("colour")]
		[SavvyHelpTargetId(234)]
		ProjectPropertiesDisplayColour,

		/// <summary>
		/// Topic number 235 is not assigned anywhere in this list; the numbering jumps from 234 to
		/// 236.
		/// </summary>
		[Description("project summary")]
		[SavvyHelpTargetId(236)]
		ProjectSummaryWindow,

		/// <summary>
		/// Integer 236, topic 237. Topic 235 is skipped, so from ProjectSummaryWindow to
		/// ProjectSummaryProjectTotal the integer is again topic minus one.
		/// </summary>
		[Description("direct costs")]
		[SavvyHelpTargetId(237)]
		ProjectSummaryDirect,

		[Description("overhead costs")]
		[SavvyHelpTargetId(238)]
		ProjectSummaryOverhead,

		[Description("total costs")]
		[SavvyHelpTargetId(239)]
		ProjectSummaryTotalCosts,

		[Description("margin")]
		[SavvyHelpTargetId(240)]
		ProjectSummaryMargin,

		[Description("margin adjustment")]
		[SavvyHelpTargetId(241)]
		ProjectSummaryMarginAdjustment,

		[Description("total margin")]
		[SavvyHelpTargetId(242)]
		ProjectSummaryTotalMargin,

		[Description("provisional sums")]
		[SavvyHelpTargetId(243)]
		ProjectSummaryProvisionalSums,

		/// <summary>
		/// Integer 243, topic 244. This is the last member where integer is topic minus one.
		/// </summary>
		[Description("project total")]
		[SavvyHelpTargetId(244)]
		ProjectSummaryProjectTotal,

		/// <summary>
		/// This member continues at 246 because 245 is already used by
		/// QuotationComparisonsSelectedQuoterStatus, declared earlier. From here on, members for
		/// different windows alternate. The windows that later members belong to are identified by
		/// the name prefix, not by their position.
		/// </summary>
		[Description("index")]
		[SavvyHelpTargetId(246)]
		GlobalDefinesIndex,

		/// <summary>
		/// Integer 245, topic 247. From GlobalDefinesIndex through
		/// CashFlowScenarioOptionsCalendarPage (282) the integer is topic minus two. This
		/// ResourceExplorer column sits among members of other windows, far from
		/// ResourceExplorerWindow (17).
		/// </summary>
		[Description("tax impost")]
		[SavvyHelpTargetId(247)]
		ResourceExplorerTaxImpost,

		/// <summary>
		/// The name DragAndDrop carries no window prefix, so nothing in it ties the member to a
		/// window. Integer 246, topic 248.
		/// </summary>
		[Description("drag and drop")]
		[SavvyHelpTargetId(248)]
		DragAndDrop,

		/// <summary>
		/// A details field at topic 249, apart from the run 200 to 205 and from
		/// ProjectPropertiesDetailsProjectNameForReporting (338).
		/// </summary>
		[Description("project reference code")]
		[SavvyHelpTargetId(249)]
		ProjectPropertiesDetailsProjectReferenceCode,

		[Description("receives spread pool")]
		[SavvyHelpTargetId(250)]
		SpreadNominationsReceivesSpreadPool,

		[Description("sell rate including tax")]
		[SavvyHelpTargetId(251)]
		SpreadResultsSellRateIncludingTax,

		[Description("sell total including tax")]
		[SavvyHelpTargetId(252)]
		SpreadResultsSellTotalIncludingTax,

		[Description("tax amount")]
		[SavvyHelpTargetId(253)]
		SpreadResultsTaxAmount,

		/// <summary>
		/// Integer 252, topic 254. Its fields (tax name, provisional sum inclusion and tax rate)
		/// were declared much earlier at topics 206 to 208.
		/// </summary>
		[Description("tax information")]
		[SavvyHelpTargetId(254)]
		ProjectPropertiesTaxInformationPage,

		/// <summary>
		/// Calculations page at topic 255, followed directly by its only field at 256. This differs
		/// from the tax page just above.
		/// </summary>
		[Description("calculations")]
		[SavvyHelpTargetId(255)]
		ProjectPropertiesCalculationsPage,

		[Description("show unfinished estimated costs")]
		[SavvyHelpTargetId(256)]
		ProjectPropertiesCalculationsUnfinishedEstimatedCosts,

		[Description("resource type total")]
		[SavvyHelpTargetId(257)]
		ResourceExplorerResourceTypeTotal,

		[Description("resource type rate")]
		[SavvyHelpTargetId(258)]
		ResourceExplorerResourceTypeRate,

		/// <summary>
		/// Dates page at topic 259 (integer 257), declared before its four date fields at 260 to
		/// 263.
		/// </summary>
		[Description("project dates")]
		[SavvyHelpTargetId(259)]
		ProjectPropertiesDatesPage,

		[Description("created date")]
		[SavvyHelpTargetId(260)]
		ProjectPropertiesDatesCreated,

		[Description("last modified date")]
		[SavvyHelpTargetId(261)]
		ProjectPropertiesDatesModified,

		[Description("submission due date")]
		[SavvyHelpTargetId(262)]
		ProjectPropertiesDatesSubmissionDue,

		[Description("submitted date")]
		[SavvyHelpTargetId(263)]
		ProjectPropertiesDatesSubmitted,

		[Description("project messages")]
		[SavvyHelpTargetId(264)]
		ProjectPropertiesProjectMessagesPage,

		/// <summary>
		/// A cost estimate column at topic 265 (integer 263), away from the other cost estimate
		/// columns at 67 to 76.
		/// </summary>
		[Description("contribution rate")]
		[SavvyHelpTargetId(265)]
		CostEstimateContributionRate,

		/// <summary>
		/// The caption "workflow" repeats that of WorkflowWindow (58). This page and its two
		/// read-only options take topics 266 to 268.
		/// </summary>
		[Description("workflow")]
		[SavvyHelpTargetId(266)]
		ProjectPropertiesWorkflowPage,

		[Description("checked cost estimates are read-only")]
		[SavvyHelpTargetId(267)]
		ProjectPropertiesWorkflowCheckCostEstimatesReadOnly,

		[Description("finished cost estimates are read-only")]
		[SavvyHelpTargetId(268)]
		ProjectPropertiesWorkflowFinishedCostEstimatesReadOnly,

		/// <summary>
		/// The deferred-costs column entries are declared before their page (274) and before the
		/// window (273). Neighbouring topic numbers do not follow the page-then-column order used
		/// elsewhere.
		/// </summary>
		[Description("date")]
		[SavvyHelpTargetId(269)]
		CashFlowScenarioOptionsAdvancedDeferredCostsDate,

		[Description("description")]
		[SavvyHelpTargetId(270)]
		CashFlowScenarioOptionsAdvancedDeferredCostsDescription,

		[Description("value")]
		[SavvyHelpTargetId(271)]
		CashFlowScenarioOptionsAdvancedDeferredCostsValue,

		[Description("cumulative value")]
		[SavvyHelpTargetId(272)]
		CashFlowScenarioOptionsAdvancedDeferredCostsCumulativeValue,

		/// <summary>
		/// Integer 271, topic 273. Pages of this window have captions starting "cash flow scenario
		/// options - ", while column captions such as "date" or "value" have no prefix and repeat
		/// across pages, for example 269 and 276.
		/// </summary>
		[Description("cash flow scenario options")]
		[SavvyHelpTargetId(273)]
		CashFlowScenarioOptionsWindow,

		[Description("cash flow scenario options - advanced/deferred costs")]
		[SavvyHelpTargetId(274)]
		CashFlowScenarioOptionsAdvancedDeferredCostsPage,

		[Description("cash flow scenario options - advanced/deferred income")]
		[SavvyHelpTargetId(275)]
		CashFlowScenarioOptionsAdvancedDeferredIncomePage,

		/// <summary>
		/// Unlike the deferred costs columns, the deferred income columns come after their page
		/// (275), at topics 276 to 281.
		/// </summary>
		[Description("date")]
		[SavvyHelpTargetId(276)]
		CashFlowScenarioOptionsAdvancedDeferredIncomeDate,

		[Description("description")]
		[SavvyHelpTargetId(277)]
		CashFlowScenarioOptionsAdvancedDeferredIncomeDescription,

		[Description("value")]
		[SavvyHelpTargetId(278)]
		CashFlowScenarioOptionsAdvancedDeferredIncomeValue,

		[Description("percentage of contract value")]
		[SavvyHelpTargetId(279)]
		CashFlowScenarioOptionsAdvancedDeferredIncomePercentageOfContractValue,

		[Description("cumulative value")]
		[SavvyHelpTargetId(280)]
		CashFlowScenarioOptionsAdvancedDeferredIncomeCumulativeValue,

		[Description("calculation method")]
		[SavvyHelpTargetId(281)]
		CashFlowScenarioOptionsAdvancedDeferredIncomeCalculationMethod,

		/// <summary>
		/// Integer 280, topic 282. This is the last member where integer is topic minus two.
		/// </summary>
		[Description("cash flow scenario options - calendar")]
		[SavvyHelpTargetId(282)]
		CashFlowScenarioOptionsCalendarPage,

		/// <summary>
		/// Topic number 283 is not assigned anywhere in this list; the numbering jumps from 282 to
		/// 284.
		/// </summary>
		[Description("cash flow scenario options - income")]
		[SavvyHelpTargetId(284)]
		CashFlowScenarioOptionsIncomePage,

		/// <summary>
		/// Integer 282, topic 285. From CashFlowScenarioOptionsIncomePage (topic 284, integer 281)
		/// to ResourceExplorerCarbonProfileAllocations, the integer is topic minus three.
		/// </summary>
		[Description("cash flow scenario options - cost payment processing")]
		[SavvyHelpTargetId(285)]
		CashFlowScenarioOptionsCostPaymentProcessingPage,

		[Description("name")]
		[SavvyHelpTargetId(286)]
		CashFlowScenarioOptionsCostPaymentProcessingNameColumn,

		[Description("description")]
		[SavvyHelpTargetId(287)]
		CashFlowScenarioOptionsCostPaymentProcessingDescriptionColumn,

		[Description("summary")]
		[SavvyHelpTargetId(288)]
		CashFlowScenarioOptionsCostPaymentProcessingSummaryColumn,

		[Description("base rate")]
		[SavvyHelpTargetId(289)]
		CashFlowScenarioOptionsCostPaymentProcessingBaseRateColumn,

		[Description("calculated rate")]
		[SavvyHelpTargetId(290)]
		CashFlowScenarioOptionsCostPaymentProcessingCalculatedRateColumn,

		[Description("subcontractor/supplier")]
		[SavvyHelpTargetId(291)]
		CashFlowScenarioOptionsCostPaymentProcessingSubcontractorSupplierColumn,

		[Description("code")]
		[SavvyHelpTargetId(292)]
		CashFlowScenarioOptionsCostPaymentProcessingCodeColumn,

		[Description("unit")]
		[SavvyHelpTargetId(293)]
		CashFlowScenarioOptionsCostPaymentProcessingUnitColumn,

		[Description("inheriting from")]
		[SavvyHelpTargetId(294)]
		CashFlowScenarioOptionsCostPaymentProcessingInheritingFrom,

		[Description("payment processing type")]
		[SavvyHelpTargetId(295)]
		CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingType,

		[Description("payment processing rule")]
		[SavvyHelpTargetId(296)]
		CashFlowScenarioOptionsCostPaymentProcessingPaymentProcessingRule,

		/// <summary>
		/// The lag columns mirror the processing columns at an offset of 12 from name to inheriting
		/// from, so 286 to 294 become 298 to 306. The lists then differ: processing ends with type
		/// and rule (295, 296), lag with a single cost delay column (307).
		/// </summary>
		[Description("cash flow scenario options - cost payment lag")]
		[SavvyHelpTargetId(297)]
		CashFlowScenarioOptionsCostPaymentLagPage,

		[Description("name")]
		[SavvyHelpTargetId(298)]
		CashFlowScenarioOptionsCostPaymentLagNameColumn,

		[Description("description")]
		[SavvyHelpTargetId(299)]
		CashFlowScenarioOptionsCostPaymentLagDescriptionColumn,

		[Description("summary")]
		[SavvyHelpTargetId(300)]
		CashFlowScenarioOptionsCostPaymentLagSummaryColumn,

		[Description("base rate")]
		[SavvyHelpTargetId(301)]
		CashFlowScenarioOptionsCostPaymentLagBaseRateColumn,

		[Description("calculated rate")]
		[SavvyHelpTargetId(302)]
		CashFlowScenarioOptionsCostPaymentLagCalculatedRateColumn,

		[Description("subcontractor/supplier")]
		[SavvyHelpTargetId(303)]
		CashFlowScenarioOptionsCostPaymentLagSubcontractorSupplierColumn,

		[Description("code")]
		[SavvyHelpTargetId(304)]
		CashFlowScenarioOptionsCostPaymentLagCodeColumn,

		[Description("unit")]
		[SavvyHelpTargetId(305)]
		CashFlowScenarioOptionsCostPaymentLagUnitColumn,

		[Description("inheriting from")]
		[SavvyHelpTargetId(306)]
		CashFlowScenarioOptionsCostPaymentLagInheritingFrom,

		[Description("cost delay")]
		[SavvyHelpTargetId(307)]
		CashFlowScenarioOptionsCostPaymentLagCostDelay,

		/// <summary>
		/// This caption uses title case, unlike most captions in the list. Captions are displayed
		/// as written, so casing is not normalised by anything in this file.
		/// </summary>
		[Description("Zero-Value Spread Allocation Targets")]
		[SavvyHelpTargetId(308)]
		ProjectPropertiesSpreadingZeroValueTargetSpreadAllocations,

		/// <summary>
		/// Escalation page at topic 309 (integer 306). Its inherit-from option is declared later at
		/// topic 334.
		/// </summary>
		[Description("cash flow scenario options - escalation")]
		[SavvyHelpTargetId(309)]
		CashFlowScenarioOptionsEscalationPage,

		/// <summary>
		/// Managed defines captions carry a "managed defines - " prefix, while the matching global
		/// defines column captions do not. This keeps the two sets of captions distinguishable even
		/// where the field names match.
		/// </summary>
		[Description("managed defines - index")]
		[SavvyHelpTargetId(310)]
		ManagedDefinesIndex,

		[Description("managed defines - name")]
		[SavvyHelpTargetId(311)]
		ManagedDefinesName,

		[Description("managed defines - description")]
		[SavvyHelpTargetId(312)]
		ManagedDefinesDescription,

		[Description("managed defines - value")]
		[SavvyHelpTargetId(313)]
		ManagedDefinesValue,

		[Description("managed defines - reference")]
		[SavvyHelpTargetId(314)]
		ManagedDefinesReference,

		[Description("managed defines - named cell")]
		[SavvyHelpTargetId(315)]
		ManagedDefinesSpreadsheetNamedReference,

		[Description("managed defines - spreadsheet value")]
		[SavvyHelpTargetId(316)]
		ManagedDefinesSpreadsheetValue,

		/// <summary>
		/// Declared after its seven columns, like the deferred costs page, with integer 314 and
		/// topic 317.
		/// </summary>
		[Description("managed defines")]
		[SavvyHelpTargetId(317)]
		ManagedDefinesWindow,

		[Description("sell rate spreadsheet named reference")]
		[SavvyHelpTargetId(318)]
		ResourceExplorerSellRateSpreadsheetNamedReference,

		[Description("sell rate spreadsheet value")]
		[SavvyHelpTargetId(319)]
		ResourceExplorerSellRateSpreadsheetValue,

		/// <summary>
		/// Direct and overhead cost schedule members added at this point reuse captions from
		/// earlier members, such as "resource description" used by CostEstimateResourceDescription.
		/// Each still has its own topic number.
		/// </summary>
		[Description("anticipated rate")]
		[SavvyHelpTargetId(320)]
		DirectCostScheduleAnticipatedRate,

		[Description("anticipated total")]
		[SavvyHelpTargetId(321)]
		DirectCostScheduleAnticipatedTotal,

		[Description("anticipated rate")]
		[SavvyHelpTargetId(322)]
		OverheadCostScheduleAnticipatedRate,

		[Description("anticipated total")]
		[SavvyHelpTargetId(323)]
		OverheadCostScheduleAnticipatedTotal,

		[Description("resource description")]
		[SavvyHelpTargetId(324)]
		DirectCostScheduleResourceDescription,

		[Description("resource unit")]
		[SavvyHelpTargetId(325)]
		DirectCostScheduleResourceUnit,

		[Description("resource rate")]
		[SavvyHelpTargetId(326)]
		DirectCostScheduleResourceRate,

		[Description("resource type")]
		[SavvyHelpTargetId(327)]
		DirectCostScheduleResourceType,

		[Description("resource description")]
		[SavvyHelpTargetId(328)]
		OverheadCostScheduleResourceDescription,

		[Description("resource unit")]
		[SavvyHelpTargetId(329)]
		OverheadCostScheduleResourceUnit,

		[Description("resource rate")]
		[SavvyHelpTargetId(330)]
		OverheadCostScheduleResourceRate,

		[Description("resource type")]
		[SavvyHelpTargetId(331)]
		OverheadCostScheduleResourceType,

		/// <summary>
		/// A spreading page option at topic 332 (integer 329). Like 308 and the title-case option
		/// after it, it belongs with the spreading run 213 to 217 by name only.
		/// </summary>
		[Description("rate only items use same rounding rules")]
		[SavvyHelpTargetId(332)]
		ProjectPropertiesSpreadingRateOnlyItemsUseSameRoundingRules,

		/// <summary>
		/// This is the longest caption, and like 1233 it uses title case.
		/// </summary>
		[Description("Locked Sell Rates and Nominated Values are subject to Sell Rate and Total Rounding Rules")]
		[SavvyHelpTargetId(333)]
		ProjectPropertiesSpreadingLockedSellRatesNominatedValuesAreSubjectToRounding,

		/// <summary>
		/// The caption is "inherit from", not "inheriting from", which is the caption of the cost
		/// payment processing and lag columns (294, 306).
		/// </summary>
		[Description("inherit from")]
		[SavvyHelpTargetId(334)]
		CashFlowScenarioOptionsEscalationPageInheritOptions,

		/// <summary>
		/// The caption "estimate represents" is shared with OverheadCostScheduleEstimateRepresents
		/// (336). This direct schedule member is topic 335, integer 332.
		/// </summary>
		[Description("estimate represents")]
		[SavvyHelpTargetId(335)]
		DirectCostScheduleEstimateRepresents,

		[Description("estimate represents")]
		[SavvyHelpTargetId(336)]
		OverheadCostScheduleEstimateRepresents,

		[Description("# quoters")]
		[SavvyHelpTargetId(337)]
		QuotationComparisonsNumberOfQuoters,

		[Description("project name for reporting")]
		[SavvyHelpTargetId(338)]
		ProjectPropertiesDetailsProjectNameForReporting,

		/// <summary>
		/// The last member has no trailing comma. A new member appended after it needs a comma
		/// added here. Appending at the end is the only place a new member leaves every existing
		/// enum integer value unchanged.
		/// </summary>
		[Description("carbon emission profiles")]
		[SavvyHelpTargetId(339)]
		ResourceExplorerCarbonProfileAllocations,

		/// <summary>
		/// The to-do list window's name as its view model uses it; the same target (and attributes,
		/// since either name may come back from ToString) as ToDoListWindow.
		/// </summary>
		[Description("to do list")]
		[SavvyHelpTargetId(163)]
		TodoList = ToDoListWindow,

		/// <summary>
		/// The topic shown when no other target is selected: the home topic (same attributes, since
		/// either name may come back from ToString).
		/// </summary>
		[Description("Welcome to SavvyHelp!")]
		[SavvyHelpTargetId(84)]
		DefaultHelp = Home
	}
}
