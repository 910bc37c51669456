/*
 * Defines a resource policy that passes when a resource's Name is equal to its upper-cased form.
 * The comparison itself lives in a small abstract base class.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Policies.Definitions
{
    /// <summary>
    /// ResourcePolicyValidator reads this attribute to decide whether the policy is active for a
    /// project.
    /// </summary>
    [PolicyDefinition("F29CAFAC-6154-47EC-B5E7-0696094E6DC6", "Resource names must be uniquely Uppercase")]
    public class ResourceNamesInUpperCasePolicy : UpperCaseBasePolicy, IResourcePolicyDefinition
    {
        private static readonly string _propertyName = "Name";

        public string Definition { get { return "Resource name must be uppercase"; } }
        public string PropertyName { get { return _propertyName; } }

        /// <summary>
        /// Expects an IName whose Name is not null. Any other object makes the cast yield null, and
        /// the call on the next line then throws.
        /// </summary>
        bool IPolicyDefinition.PassesPolicy(object validatedObject)
        {
            var entity = validatedObject as IName;

            return IsUpperCase(entity.Name, StringComparison.CurrentCulture);
        }
    }


    public abstract class UpperCaseBasePolicy
    {
        /// <summary>
        /// Upper-cases in the current culture and compares with the original. Any string without
        /// lower-case letters passes, so "ABC-1" and "" pass while "Abc" fails.
        /// </summary>
        protected bool IsUpperCase(string value, StringComparison culture)
        {
            return string.Equals(value.ToUpper(), value, culture);
        }
    }
}
