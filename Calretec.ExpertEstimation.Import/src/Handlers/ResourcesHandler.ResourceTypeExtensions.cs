using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Import.Handlers
{
    public partial class ResourcesHandler
    {
        /// <summary>
        /// The legacy resource type extensions (resource sub types) are one array of names per
        /// resource type, in the legacy type order L, M, P, S. A resource's SubType n names the
        /// n-th entry (from 1); 0 is no sub type. Every resource type name gets a key, so group
        /// resources find an empty list.
        /// </summary>
        private IDictionary<string, IDictionary<decimal, string>> MapResourceTypeExtensions(string rsSubtype)
        {
            var extensionsByResourceType = Enum.GetNames(typeof(ResourceType))
                .ToDictionary(name => name, name => (IDictionary<decimal, string>)new Dictionary<decimal, string>());

            var legacyTypeOrder = new[] { ResourceType.Labour, ResourceType.Material, ResourceType.Plant, ResourceType.Subcontract };
            var subtypesByType = _arrayParser(rsSubtype).Parse();

            for (var typeIndex = 0; typeIndex < legacyTypeOrder.Length && typeIndex < subtypesByType.Length; typeIndex++)
            {
                var names = subtypesByType[typeIndex] as object[] ?? new object[0];
                var extensions = extensionsByResourceType[legacyTypeOrder[typeIndex].ToString()];

                for (var i = 0; i < names.Length; i++)
                {
                    if (names[i] is string text && !string.IsNullOrWhiteSpace(text))
                    {
                        extensions[i + 1] = text.Trim();
                    }
                }
            }

            return extensionsByResourceType;
        }
    }
}
