/*
 * Describes one spreadsheet row that assigns a carbon profile and multiplier to a resource. Each
 * column carries an ExcelStyle attribute, and Name is marked required. The parameterless
 * constructor gives an empty row, and the other two fill it from a ResourceModel.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using System.ComponentModel.DataAnnotations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

public class ResourceCarbonProfileAssignmentRow : ExcelRow
{
	[ExcelStyle("{081211D2-D29B-4B13-BF59-F16CD677035D}")]
	[Required]
	public string Name { get; set; }

	[ExcelStyle("{081211D2-D29B-4B13-BF59-F16CD677035D}")]
	public string Description { get; set; }

	[ExcelStyle("{081211D2-D29B-4B13-BF59-F16CD677035D}")]
	public string Unit { get; set; }

	[ExcelStyle("Carbon Profile", "{081211D2-D29B-4B13-BF59-F16CD677035D}")]
	public string CarbonProfile { get; set; }

	/// <summary>
	/// Multiplier is nullable and uses a different style id from the text columns.
	/// </summary>
	[ExcelStyle("{805B1582-A5C8-43E3-BE64-CB1E726DFBBA}")]
	public decimal? Multiplier { get; set; }

	public ResourceCarbonProfileAssignmentRow() { }

	/// <summary>
	/// Copies only Name, Description and Unit, so CarbonProfile and Multiplier stay null.
	/// </summary>
	public ResourceCarbonProfileAssignmentRow(ResourceModel resourceModel)
	{
		Name = resourceModel.Name;
		Description = resourceModel.Description;
		Unit = resourceModel.Unit;
	}

	public ResourceCarbonProfileAssignmentRow(ResourceModel resourceModel, string carbonProfile, decimal? multiplier) : this(resourceModel)
	{
		CarbonProfile = carbonProfile;
		Multiplier = multiplier;
	}
}
