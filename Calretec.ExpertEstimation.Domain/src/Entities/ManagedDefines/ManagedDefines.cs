/*
 * Replaces a whole set of managed defines from DTOs after validating them, and keeps the list
 * sorted by OrderNumber. Defines exposes the live list under the compact JSON key "D".
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.ManagedDefines
{
    [ProtoContract(Surrogate = typeof(ManagedDefinesSurrogate))]
    public class ManagedDefines : IManagedDefines, IGetPersisted
    {
        private readonly List<IManagedDefine> _defines;

        public ManagedDefines()
        {
            _defines = new List<IManagedDefine>();
        }
        
        [JsonConstructor]
        public ManagedDefines(IEnumerable<IManagedDefine> defines)
        {
            _defines = new List<IManagedDefine>();

            // Null or empty input leaves the list empty.
            if (!defines.IsNullOrEmpty())
            {
                _defines.AddRange(defines);
            }
        }

        [JsonProperty("D")]
        public IEnumerable<IManagedDefine> Defines => _defines;

        public void UpdateManagedDefines(IEnumerable<ManagedDefineDto> defines)
        {
            // Null leaves the current defines untouched, while an empty collection passes every
            // check and clears them all.
            if (defines == null)
            {
                return;
            }

            // All checks run before Clear, so rejected input keeps the existing list.
            if (defines.GroupBy(i => i.OrderNumber).Any(i => i.Count() > 1))
            {
                throw new ExpertEstimationException("Cannot set duplicate order number");
            }

            // Names are compared as given, case-sensitively, before the Name setter removes '#'.
            if (defines.GroupBy(i => i.Name).Any(i => i.Count() > 1))
            {
                throw new ExpertEstimationException("Cannot set duplicate define names");
            }

            var orderNumbers = defines.Select(i => i.OrderNumber).ToList();

            if (orderNumbers.Any())
            {
                if (!orderNumbers.Contains(1))
                {
                    throw new ExpertEstimationException("Missing a order number of 1.");
                }
                
                // Because numbers are already distinct, {1,2,3} passes, while {1,2,4} fails: the
                // maximum is 4 but the count is 3.
                if (orderNumbers.Max() != orderNumbers.Count)
                {
                    throw new ExpertEstimationException("Order numbers must be sequential.");
                }
            }

            _defines.Clear();

            // Defines are added in ascending OrderNumber, whatever order the DTOs arrived in.
            defines.OrderBy(i => i.OrderNumber).ForEach(d =>
            {
                _defines.Add(new ManagedDefine(d.OrderNumber, d.Name, d.Description, d.Value, d.SpreadsheetId, d.SpreadsheetNamedReference, d.TokenisedSpreadsheetNamedReference, d.Reference));
            });
        }
    }
}
