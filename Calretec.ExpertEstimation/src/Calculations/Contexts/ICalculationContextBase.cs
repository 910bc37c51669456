/*
 * Base for the sheet-level contexts: names the ProjectMessageSource and lets callers add a
 * ProjectMessage without knowing how the context stores it.
 */
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface ICalculationContextBase
    {
        ProjectMessageSource ProjectMessageSource { get; }

        void AddProjectMessage(ProjectMessage message);
    }
}
