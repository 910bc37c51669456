/*
 * Declares a bool-returning replace of a search term across named fields in several activation
 * contexts, and a string read of one named field from an object.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
    public interface ISupportReplace
    {
        bool ExecuteReplace(IActivationContext[] contexts, string[] fields, string searchTerm, string replacementTerm);
        string GetFieldValue(object vm, string fieldName);
    }
}
