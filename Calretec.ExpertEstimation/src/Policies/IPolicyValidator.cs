/*
 * Checks an object against policies and returns a map from string keys to lists of strings.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Policies
{
    public interface IPolicyValidator
    {
        Dictionary<string, IList<string>> ValidatePolicies(object objectToValidate);
    }
}
