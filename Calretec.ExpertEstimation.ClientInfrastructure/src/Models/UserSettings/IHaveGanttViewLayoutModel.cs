/*
 * Stores a Gantt layout and its zoom, both as settable strings.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
	public interface IHaveGanttViewLayoutModel
	{
		string GanttLayout { get; set; }
		 string Zoom { get; set; }
	}
}
