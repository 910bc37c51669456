/*
 * Exposes a project's to-do data as one raw string.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IToDos
    {
        string ToDo { get; }
    }
}
