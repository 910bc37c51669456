/*
 * Holds a project's IncProv margin setting as a flag.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public interface IMarginSettings
    {
        bool IncProv { get; }
    }
}
