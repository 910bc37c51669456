/*
 * Removes from a list the first token view model whose Name equals the given name, and does
 * nothing for a blank name or when no item matches.
 */
using JetBrains.Annotations;

using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Providers.CostEstimate
{
    internal static class MetadataProviderExtensionMethods
    {
        public static void RemoveTokenWithName(
            [NotNull]this List<TokenMetadataViewModel> list,
            string name)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));

            if (name.IsNullOrWhiteSpace())
                return;

            // String equality here is ordinal and case-sensitive, and only the first match is
            // removed, so later items with the same name stay.
            var token = list.FirstOrDefault(
                item => item.Name == name);

            if (token == null)
                return;

            _ = list.Remove(token);
        }
    }
}
