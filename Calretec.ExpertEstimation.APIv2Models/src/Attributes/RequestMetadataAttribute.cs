/*
 * Marks a property with three settable values, Required, Description and Loc, which are given as
 * named arguments because the constructor takes none.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class RequestMetadataAttribute : Attribute
    {
        public bool Required { get; set; }

        public string Description { get; set; }

        public string Loc { get; set; }

        public RequestMetadataAttribute()
        {

        }
    }
}
