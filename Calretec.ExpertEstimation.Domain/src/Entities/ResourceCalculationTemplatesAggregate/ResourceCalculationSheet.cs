/*
 * Holds the lines of a resource calculation sheet together with its managed defines, and lets
 * callers append, insert and remove lines by line number. A newly built sheet starts with one line
 * numbered 1, while the JSON constructor swaps that starter line for the given lines. Line numbers
 * are only checked to be positive: nothing here keeps them unique or sorted, and removing a number
 * leaves the other lines' numbers unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceCalculationSheetSurrogate))]
    public class ResourceCalculationSheet : IUpdatableResourceCalculationSheet
    {
        /// <summary>
        /// Backing list used by every member. Lines returns it as an IEnumerable, and each
        /// assignment through the setter replaces it with a new copy.
        /// </summary>
        private List<IResourceCalculationSheetLine> _lines;

        public ResourceCalculationSheet()
        {
            const int defaultlineNumber = 1;

            Lines = Enumerable.Empty<IResourceCalculationSheetLine>();
            // Starter line: the same constant 1 is both the line number and the value, with an
            // empty formula.
            _lines.Add(new ResourceCalculationSheetLine(Guid.NewGuid(), defaultlineNumber, "Resource Base Rate", defaultlineNumber, string.Empty));
            ManagedDefines = new Domain.Entities.ManagedDefines.ManagedDefines();
        }

        [JsonConstructor]
        public ResourceCalculationSheet(IEnumerable<IResourceCalculationSheetLine> lines, IManagedDefines managedDefines)
            :this()
        {
            // this() has already added the starter line. Replacing the list here drops it, so a
            // deserialized sheet holds only the given lines, or none when lines is null.
            Lines = Enumerable.Empty<IResourceCalculationSheetLine>();
            if (lines != null)
            {
                _lines.AddRange(lines);
            }
            // Overwrites the ManagedDefines built by this() with the given instance, stored as
            // passed.
            ManagedDefines = managedDefines;
        }

        public IEnumerable<IResourceCalculationSheetLine> Lines {
            get => _lines;
            private set => _lines = new List<IResourceCalculationSheetLine>(value);
        }

        public IManagedDefines ManagedDefines { get; set; }
        
        public IResourceCalculationSheetLine AddLine()
        {

            var newLine = new ResourceCalculationSheetLine(
                _lines.Count == 0 ? 1 : Lines.Max(l => l.LineNumber) + 1);

            _lines.Add(newLine);

            return newLine;
        }

        public IResourceCalculationSheetLine InsertLine(Guid lineId, int lineNumber, string description, decimal? value, string formula)
        {
            // Only positivity is checked. A number already in use is added again, and the new line
            // goes to the end of the list, not into number order.
            if (lineNumber <= 0)
            {
                throw new ArgumentException("lineNumber must be larger than 0", nameof(lineNumber));
            }

            var newLine = new ResourceCalculationSheetLine(lineId, lineNumber, description, value, formula);

            _lines.Add(newLine);

            return newLine;
        }

        public void RemoveLine(int lineNumber)
        {
            if (lineNumber <= 0)
            {
                throw new ArgumentException("lineNumber must be larger than 0", nameof(lineNumber));
            }

            // Removes every line with that number, so duplicates all go. A number that is not
            // present changes nothing.
            _lines.RemoveAll(l => l.LineNumber == lineNumber);
        }
        
        public void RemoveAllLines()
        {
            _lines.Clear();
        }

        public void UpdateManagedDefines(ManagedDefineListDto defines)
        {
            // A null DTO, or a null list inside it, leaves the current defines untouched.
            if (defines == null || defines.ManagedDefines == null)
            {
                return;
            }

            ManagedDefines.UpdateManagedDefines(defines.ManagedDefines);
        }
    }
}
