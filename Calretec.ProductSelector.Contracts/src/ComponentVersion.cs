/*
 * Pairs a release date with a version number; these are the entries of a component's
 * available-version list.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    public class ComponentVersion
    {
        [DataMember] public DateTime ReleaseDate { get; set; }
        [DataMember] public VersionNumber VersionNumber { get; set; }
    }
}
