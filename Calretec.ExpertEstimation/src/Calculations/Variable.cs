/*
 * Holds a named decimal value along with the set of line ids that used it, so callers can tell
 * whether that set changed between calculation passes. Every access to the usage sets happens
 * under one lock. The expected order is ResetUsage, then AddUsage for each using line, then
 * HaveUsagesChangedSinceLastReset; calling the last one before any reset fails because the
 * previous set is still null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations
{
    public class Variable
    {
        private readonly HashSet<Guid> _usages;
        private readonly object _lock = new object();
        private HashSet<Guid> _oldUsages;

        public Variable(string name)
        {
            Name = name;
            _usages = new HashSet<Guid>();
        }

        public Variable(string name, decimal value)
            : this(name)
        {
            Value = value;
        }

        public DefinedValueType VariableType { get; set; }
        public string Name { get; protected set; }
        public decimal Value { get; set; }

        public IEnumerable<Guid> Usages
        {
            get
            {
                lock (_lock)
                {
                    // Returns a copy, so callers can enumerate it while other threads keep adding
                    // usages.
                    return _usages.ToArray();
                }
            }
        }

        public void AddUsage(Guid currentLineId)
        {
            lock (_lock)
            {
                _usages.Add(currentLineId);
            }
        }

        public void ResetUsage()
        {
            lock (_lock)
            {
                // The current set is copied rather than kept, because it is cleared on the next
                // line.
                _oldUsages = new HashSet<Guid>(_usages);
                _usages.Clear();
            }
        }

        public bool HaveUsagesChangedSinceLastReset()
        {
            lock (_lock)
            {
                // Example: previous {A,B} and current {A,C} have equal counts, but B is missing
                // from current, so the result is true; repeated AddUsage calls for one id count
                // once because the sets are HashSets.
                return _oldUsages.Count != _usages.Count ||
                       _oldUsages.Count > 0 && !_oldUsages.All(o => _usages.Contains(o));
            }

        }
    }
}
