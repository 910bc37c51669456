using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;

using static Calretec.ExpertEstimation.Extensions.StringExtensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.DirectCostSchedule
{
	/// <summary>
	/// Direct Cost Schedule Quantity Savvy Help Item
	/// </summary>
	public class DirectCostScheduleQuantitySavvyHelpItem : ISavvyHelpItem
	{
		/// <summary>
		/// The savvy help content
		/// </summary>
		public string Content => DirectCostScheduleSavvyDescriptions.Quantity;

		/// <summary>
		/// The savvy help target
		/// </summary>
		public SavvyHelpTarget Target => SavvyHelpTarget.DirectCostScheduleQuantity;

		/// <summary>
		/// The savvy help element type
		/// </summary>
		public SavvyHelpElementType ElementType => SavvyHelpElementType.GridColumn;

		/// <summary>
		/// The savvy help area
		/// </summary>
		public SavvyHelpArea Area => SavvyHelpArea.DirectCostSchedule;

		/// <summary>
		/// The savvy title
		/// </summary>
		public string Title => "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription());

		/// <summary>
		/// Gets the related help targets.
		/// </summary>
		/// <value>
		/// The related help targets.
		/// </value>
		public List<RelatedSavvyHelpTarget> RelatedHelpTargets =>
			new List<SavvyHelpTarget>()
			{
				SavvyHelpTarget.DirectCostScheduleResourceDescription,
				SavvyHelpTarget.DirectCostScheduleResourceUnit,
				SavvyHelpTarget.DirectCostScheduleResourceRate,
				SavvyHelpTarget.DirectCostScheduleResourceType,
				SavvyHelpTarget.DirectCostScheduleEstimatedTotal,
				SavvyHelpTarget.DirectCostScheduleEstimatedRate,
				SavvyHelpTarget.DirectCostScheduleEstimateRepresents,
				SavvyHelpTarget.DirectCostScheduleDescription,
				SavvyHelpTarget.DirectCostScheduleExcluded,
				SavvyHelpTarget.DirectCostScheduleFormula,
				SavvyHelpTarget.DirectCostScheduleInformation,
				SavvyHelpTarget.DirectCostScheduleItemNumber,
				SavvyHelpTarget.DirectCostScheduleItemState,
				SavvyHelpTarget.DirectCostScheduleItemType,
				SavvyHelpTarget.DirectCostScheduleLineNumber,
				SavvyHelpTarget.DirectCostScheduleParentLineNumber,
				SavvyHelpTarget.DirectCostScheduleProvisionalSum,
				SavvyHelpTarget.DirectCostScheduleResourceName,
				SavvyHelpTarget.DirectCostScheduleUnit,
				SavvyHelpTarget.DirectCostScheduleAnticipatedTotal,
				SavvyHelpTarget.DirectCostScheduleAnticipatedRate,
				SavvyHelpTarget.DirectCostScheduleWindow
			}.Select(t => new RelatedSavvyHelpTarget(t)).ToList();

		/// <summary>
		/// The savvy parent help target
		/// </summary>
		public RelatedSavvyHelpTarget ParentHelpTarget => new RelatedSavvyHelpTarget(SavvyHelpTarget.DirectCostScheduleWindow);

		/// <summary>
		/// Gets the name of the help file.
		/// </summary>
		/// <value>
		/// The name of the help file.
		/// </value>
		public string HelpFilePage => "Direct_Cost_Schedule_Window.htm";

		/// <summary>
		/// The knowledge base identifier.
		/// </summary>
		public string KnowledgeBaseCode => "3F7";
	}
}
