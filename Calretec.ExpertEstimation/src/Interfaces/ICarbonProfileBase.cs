/*
 * Read-only named carbon profile fields: description, category, notes and unit.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICarbonProfileBase : IEntity, IHaveAName
    {
        string Description { get; }
        string Category { get; }
        string Notes { get; }
        string Unit { get; }
    }
}
