/*
 * Pairs a settable CanAutosave flag with an Autosave method that callers invoke.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
    public interface ISupportAutosave
    {
        bool CanAutosave { get; set; }
        void Autosave();
    }
}
