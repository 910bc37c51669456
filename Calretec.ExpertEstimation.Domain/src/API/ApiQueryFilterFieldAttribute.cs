using System;

namespace Calretec.ExpertEstimation.Domain.API
{
    /// <summary>
    /// Names the request model property that an API query filter handles; the server registers
    /// each filter with this name as its "Field" metadata.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApiQueryFilterFieldAttribute : Attribute
    {
        public ApiQueryFilterFieldAttribute(string field)
        {
            Field = field;
        }

        public string Field { get; }
    }
}
