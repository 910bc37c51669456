/*
 * Keeps the ordered list of code sets for one project and enforces naming rules on it while
 * adding, re-inserting, renaming, deleting and looking up code sets by id. Adding through either
 * AddCodeSet overload raises CodeSetAdded and then makes sure the set holds a code flagged as the
 * misallocation code, creating one named "Misallocation" and raising CodeAdded if it is absent.
 * Name uniqueness is checked against the other sets before any change, with failures surfacing as
 * ExpertEstimationException. Deletion raises a single CodeSetsRemoved fact listing the sets
 * actually removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using ProtoBuf;
using ExpertEstimationDomainFacts = Calretec.ExpertEstimation.Domain;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate
{
    [ProtoContract(Surrogate = typeof(CodeSetsSurrogate))]
    public class CodeSets : OneToOneAggregateOfAProject, IGetPersisted
    {
        private readonly List<ICodeSet> _items;

        public CodeSets()
        {
            _items = new List<ICodeSet>();
        }

        public CodeSets(Guid projectId) : base(projectId)
        {
            _items = new List<ICodeSet>();
        }

        [JsonConstructor]
        public CodeSets(Guid projectId, IEnumerable<CodeSet> items) : this(projectId)
        {
            if (items != null)
                _items.AddRange(items);
        }

        public virtual IEnumerable<ICodeSet> Items => _items;

        public virtual ICodeSet? AddCodeSet(Guid projectId)
        {
            // The names query is lazy and is read by ToUniqueString before the new set is added,
            // so it sees only existing sets; the base "Code Set", the " ({0})" format and a
            // current-culture, case-insensitive comparison shape the generated name.
            var existingNames = _items.Select(i => i.Name);
            // New sets start with empty description and reference, spread-based values on and
            // Independent inheritance.
            CodeSet newCodeSet = new(
                StringExtensions.ToUniqueString("Code Set", existingNames, StringComparison.CurrentCultureIgnoreCase, " ({0})"),
                string.Empty,
                string.Empty,
                true,
                CodeSetInheritAllocationsMode.Independent
            );
            _items.Add(newCodeSet);
            // CodeSetAdded is raised before the misallocation code exists, so handlers see the set
            // first and the CodeAdded fact for that code after it.
            ExpertEstimationDomainFacts.DomainFacts.Raise(new CodeSetAdded(projectId, newCodeSet));
            CreateMisallocationCodeIfNotExist(projectId, newCodeSet);

            return newCodeSet;
        }

        private void CreateMisallocationCodeIfNotExist(Guid projectId, ICodeSet newCodeSet, bool raiseFact = true)
        {
            // Make sure we guarantee to always add the `Misallocation` code if it doesn't exist
            var misallocationCode = newCodeSet.Items.SingleOrDefault(c => c.IsMisallocationCode);
            if (misallocationCode is null)
            {
                misallocationCode = newCodeSet.AddCode(Guid.Empty, "Misallocation");
                // Every caller here passes true or the default, so CodeAdded is raised whenever
                // the code is created.
                if (raiseFact)
                    ExpertEstimationDomainFacts.DomainFacts.Raise(new CodeAdded(projectId, misallocationCode, newCodeSet.Id));
            }
        }

        /// <summary>
        /// The name check here is an calvetro, case-sensitive match, unlike the default naming in the
        /// other overload.
        /// </summary>
        public void AddCodeSet(Guid projectId, ICodeSet codeSet)
        {
            // ThrowExceptionIfCodeSetNameNotUnique always throws, so the set is added only when no
            // existing name matches.
            if (_items.Select(i => i.Name).Contains(codeSet.Name))
                ThrowExceptionIfCodeSetNameNotUnique(codeSet.Name);

            _items.Add(codeSet);
            DomainFacts.Raise(new CodeSetAdded(projectId, codeSet));
            CreateMisallocationCodeIfNotExist(projectId, codeSet, raiseFact: true);
        }

        public virtual ICodeSet ReInsertCodeSet(Guid projectId, Guid id, string name, string description, string reference, bool valuesCalculatedBasedOnSpreadResults, CodeSetInheritAllocationsMode inheritAllocationsMode, bool insertMisallocationCode)
        {
            // One pass checks both rules per item: names must differ under case-sensitive ==, and
            // a non-empty reference must differ ignoring case; the first conflicting item ends the
            // call before anything is added.
            foreach (var item in _items)
            {
                if (item.Name == name)
                    ThrowExceptionIfCodeSetNameNotUnique(name);

                if (!string.IsNullOrEmpty(reference)
                    && item.Reference is not null
                    && item.Reference.Equals(reference, StringComparison.OrdinalIgnoreCase))
                    throw new ExpertEstimationException($"The Code Set Reference must be unique. The Reference '{reference}' is already in use by Code Set '{item.Name}'");
            }

            // The given id is kept, and unlike the AddCodeSet overloads no CodeSetAdded fact is
            // raised; CodeAdded follows only when insertMisallocationCode leads to the code being
            // created.
            var codeSet = new CodeSet(name, description, reference, valuesCalculatedBasedOnSpreadResults, inheritAllocationsMode) { Id = id };
            _items.Add(codeSet);
            if (insertMisallocationCode)
                CreateMisallocationCodeIfNotExist(projectId, codeSet, true);
            return codeSet;
        }

        public virtual void ChangeCodeSetName(Guid projectId, Guid codeSetId, string toName)
        {
            // The set being renamed is excluded from the check, so renaming to its current name
            // passes; an unknown codeSetId makes the rename a silent no-op after the check.
            if (_items.Any(i => i.Name == toName && i.Id != codeSetId))
                ThrowExceptionIfCodeSetNameNotUnique(toName);
            _items.SingleOrDefault(i => i.Id == codeSetId)?.SetName(projectId, toName);
        }

        public virtual ICodeSet[] DeleteCodeSet(Guid projectId, Guid[] codeSetIds)
        {
            if (codeSetIds is null || !codeSetIds.Any())
                return Array.Empty<ICodeSet>();

            // ToArray materialises the matches before removal, since removing from _items while
            // enumerating the query would throw InvalidOperationException; ids with no match are
            // ignored.
            var codeSetsToRemove = _items.Where(i => codeSetIds.Contains(i.Id)).ToArray();
            codeSetsToRemove.ForEach(i => _items.Remove(i));
            // When nothing matched, no CodeSetsRemoved fact is raised.
            if (!codeSetsToRemove.Any())
                return Array.Empty<ICodeSet>();

            var removedCodeSetArray = codeSetsToRemove.ToArray();
            DomainFacts.Raise(
                new CodeSetsRemoved(projectId, removedCodeSetArray)
            );
            return removedCodeSetArray;
        }

        public ICodeSet? GetCodeSet(Guid? codeSetId, bool required = false, string exceptionDetail = "")
        {
            // A null codeSetId never equals a Guid, so it finds nothing and returns null, or
            // throws when required is true; the search reads the virtual Items, so an override of
            // Items changes what is searched.
            var codeSet = Items.FirstOrDefault(i => i.Id == codeSetId);
            if (codeSet is null && required)
            {
                string spacer = exceptionDetail.Length > 0 ? " " : "";
                throw new ExpertEstimationException($"CodeSet with id '{codeSetId}' {exceptionDetail}{spacer} could not be located");
            }
            return codeSet;
        }

        /// <summary>
        /// Always throws regardless of its name; callers do the uniqueness test themselves and call
        /// it only on a conflict.
        /// </summary>
        private static void ThrowExceptionIfCodeSetNameNotUnique(string name)
        {
            throw new ExpertEstimationException($"The Code Set name must be unique. The Name '{name}' is already in use.");
        }
    }
}
