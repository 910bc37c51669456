/*
 * Holds the set of known define names, splits out those that fail IsUsableAsDefine, and
 * precomputes two reference forms for each invalid one. For a name n, these are #n and #[n]. The
 * line import reads SortedInvalidDefines once and extends the cache through AddNewInvalidDefine as
 * formulas declare new names.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class DefineCache
    {
        private readonly ISet<string> _validDefines;
        private readonly ISet<string> _invalidDefines;
        private readonly Dictionary<string,string> _bracketedInvalidDefinesByDefineName;
        private readonly Dictionary<string,string> _invalidDefineReferenceByDefineName;
        /// <summary>
        /// The given set is kept by reference, and the invalid set, both maps and the longest-first
        /// array are built from it once.
        /// </summary>
        public DefineCache(ISet<string> defines)
        {
            _validDefines = defines;
            _invalidDefines = new HashSet<string>(
                defines.Where(d=> !d.IsUsableAsDefine())
            );
            _bracketedInvalidDefinesByDefineName = _invalidDefines.ToDictionaryWithCapacity(d=>d,GetBracketedDefineName);
            _invalidDefineReferenceByDefineName = _invalidDefines.ToDictionaryWithCapacity(d=>d,GetDefineReference);
            SortedInvalidDefines = _invalidDefines.OrderByDescending(d => d.Length).ToArray();
        }

        private static string GetDefineReference(string d) => "#" + d;

        private static string GetBracketedDefineName(string d) => "#[" + d + "]";

        /// <summary>
        /// This returns the set passed in unchanged, so it also contains the names that are in
        /// InvalidDefines.
        /// </summary>
        public IEnumerable<string> ValidDefines => _validDefines;

        public IEnumerable<string> InvalidDefines => _invalidDefines;
        public string[] SortedInvalidDefines { get;  }
        public IReadOnlyDictionary<string,string> BracketedInvalidDefinesByDefineName => _bracketedInvalidDefinesByDefineName;
        public IReadOnlyDictionary<string,string> InvalidDefineReferenceByDefineName => _invalidDefineReferenceByDefineName;

        /// <summary>
        /// This updates the invalid set and both reference maps, but not SortedInvalidDefines,
        /// which stays as built in the constructor. Callers that need the new name in sorted order
        /// keep their own array, as the line import does.
        /// </summary>
        public void AddNewInvalidDefine(string newDefineName)
        {
            _invalidDefines.Add(newDefineName);
            _bracketedInvalidDefinesByDefineName[newDefineName] = GetBracketedDefineName(newDefineName);
            _invalidDefineReferenceByDefineName[newDefineName] = GetDefineReference(newDefineName);
        }
    }
}
