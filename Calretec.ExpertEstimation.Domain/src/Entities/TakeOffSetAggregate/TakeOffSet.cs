/*
 * Holds a named set of take-off lines together with its attribute list and its define list, and
 * keeps the defines in step with the lines. Each line that carries a define produces a define
 * named with the set's ReferenceName as a prefix. Changes come in through the public Set*,
 * ResetTakeOffLines and attribute methods; each one validates, updates state and then raises a
 * domain fact through DomainFacts. ResetTakeOffLines first reconciles defines and can reject the
 * save when removed defines are still referenced elsewhere; only then are the lines replaced.
 */
namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dtos.TakeOffs;
    using Exceptions;
    using Extensions;
    using Facts.TakeOffDefines;
    using Facts.TakeOffs;
    using Facts.TakeOffSets;
    using Interfaces;
    using Newtonsoft.Json;
    using ProtoBuf;
    using Surrogates;
    using TakeOffAttributes;
    using TakeOffDefines;
    using WebServices.TakeOff;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Extensions;

    /// <summary>
    /// protobuf-net serializes this entity through TakeOffSetSurrogate rather than through its own
    /// members.
    /// </summary>
    [ProtoContract(Surrogate = typeof(TakeOffSetSurrogate))]
    public class TakeOffSet : Entity, ITakeOffSet
    {
        /// <summary>
        /// Initialised here so that the parameterless constructor still leaves a usable empty list;
        /// the other constructors may replace it.
        /// </summary>
        private readonly TakeOffAttributeList _takeOffAttributeList = new TakeOffAttributeList();
        private readonly TakeOffDefineList _takeOffDefineList = new TakeOffDefineList();

        public TakeOffSet()
        {
        }

        /// <summary>
        /// Name, Description and ReferenceName are assigned directly, so the length and emptiness
        /// rules in the private setters are not applied here. When attribute metadata is given, the
        /// attribute list is rebuilt under a fresh Guid from those entries.
        /// </summary>
        public TakeOffSet(
            string name,
            string description,
            string referenceName,
            TakeOffAttributeMetadataDto[] attributeDtos = null)
        {
            Name = name;
            Description = description;
            ReferenceName = referenceName;
            TakeOff = new TakeOff();

            if (attributeDtos != null)
            {
                _takeOffAttributeList = new TakeOffAttributeList(
                    Guid.NewGuid(),
                    attributeDtos
                        .Select(
                            a => new TakeOffAttribute(a.Name, a.Description, a.SortOrder)));
            }
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing. It chains to the constructor
        /// above, which creates a fresh TakeOff, and then overwrites that TakeOff and both lists
        /// with the supplied ones; null lists fall back to empty ones.
        /// </summary>
        [JsonConstructor]
        public TakeOffSet(
            string name,
            string description,
            string referenceName,
            IUpdateableTakeOff takeOff,
            TakeOffDefineList takeOffDefineList,
            TakeOffAttributeList takeOffAttributeList) : this(name, description, referenceName, null)
        {
            _takeOffDefineList = takeOffDefineList ?? new TakeOffDefineList();
            _takeOffAttributeList = takeOffAttributeList ?? new TakeOffAttributeList();
            TakeOff = takeOff;
        }

        public string Name { get; protected set; }

        public string Description { get; protected set; }
        
        public string ReferenceName { get; protected set; }

        public IUpdateableTakeOff TakeOff { get; protected set; }

        /// <summary>
        /// The define and attribute lists are exposed only through their interfaces, so outside
        /// code cannot swap the backing instances.
        /// </summary>
        public ITakeOffDefineList TakeOffDefineList => _takeOffDefineList;

        public ITakeOffAttributeList TakeOffAttributeList => _takeOffAttributeList;

        /// <summary>
        /// An unchanged value returns early, so no TakeOffSetDescriptionChanged fact is raised. The
        /// fact is raised only after validation has passed.
        /// </summary>
        public void SetDescription(Guid projectId, string description)
        {
            if (Description == description)
            {
                return;
            }

            SetDescription(description);

            DomainFacts.Raise(new TakeOffSetDescriptionChanged(projectId, this));
        }

        /// <summary>
        /// Define reconciliation runs first. If it rejects the save, the lines are left exactly as
        /// they were.
        /// </summary>
        public UpdateTakeOffResponse ResetTakeOffLines(
            Guid projectId,
            ICollection<TakeOffLineDto> lines)
        {
            var response = ResetTakeOffDefines(projectId, lines);

            if (!response.Success)
            {
                return response;
            }

            var existingUnits = TakeOff.Lines
                .Select(takeOff => takeOff.Unit)
                .Where(unit => !string.IsNullOrEmpty(unit))
                .Distinct();

            var updatedUnits = lines
                .Select(takeOff => takeOff.Unit)
                .Where(unit => !string.IsNullOrEmpty(unit))
                .Distinct();

            // ToArray materialises both differences now, because existingUnits is a lazy query
            // over TakeOff.Lines and would see no lines once RemoveAllLines runs. Example:
            // existing units {m, m2} and incoming {m2, kg} give added [kg] and removed [m].
            var addedUnits = updatedUnits.Except(existingUnits).ToArray();
            var removedUnits = existingUnits.Except(updatedUnits).ToArray();

            // The lines are replaced wholesale and reinserted in LineNumber order, whatever order
            // the collection arrived in.
            TakeOff.RemoveAllLines();
            foreach (var line in lines.OrderBy(l => l.LineNumber))
            {
                // ToDictionary throws if a line carries two attributes with the same Id.
                var lineAttributeValues = line.Attributes.ToDictionary(
                    attribute => attribute.Id,
                    attribute => attribute.Value);

                TakeOff.InsertLine(
                    line.Id,
                    line.LineNumber,
                    line.Comment,
                    line.Formula,
                    line.Define,
                    line.Unit,
                    lineAttributeValues,
                    line.Formatting.IsBold,
                    line.Formatting.IsUnderlined,
                    line.Formatting.IsItalics,
                    line.Formatting.Highlight);
            }

            DomainFacts.Raise(new TakeOffsUpdated(projectId, this));

            // TakeOffsUpdated is raised on every successful reset, while the units fact is raised
            // only when the set of non-empty units actually changed.
            if (addedUnits.Length > 0 || removedUnits.Length > 0)
            {
                DomainFacts.Raise(new TakeOffUnitsUpdated(projectId, addedUnits, removedUnits));
            }

            return response;
        }

        public void AddAttributes(Guid projectId, TakeOffAttributeMetadataDto[] attributes)
        {
            foreach (var attribute in attributes)
            {
                AddAttribute(projectId, attribute.Name, attribute.Description, attribute.SortOrder);
            }
        }

        /// <summary>
        /// Each attribute is removed from the list, and its value is removed from every line, so no
        /// line keeps a value for an attribute that no longer exists.
        /// </summary>
        public void RemoveAttributes(Guid projectId, ITakeOffAttribute[] attributes)
        {
            foreach (var attribute in attributes)
            {
                _takeOffAttributeList.RemoveTakeOffAttribute(projectId, Id, attribute.Id);
                foreach (var line in TakeOff.Lines)
                {
                    TakeOff.RemoveAttributeValue(line.Id, attribute.Id);
                }
            }
        }

        public void SetName(Guid projectId, string name)
        {
            if (Name == name)
            {
                return;
            }

            SetName(name);

            DomainFacts.Raise(new TakeOffSetNameChanged(projectId, this));
        }

        /// <summary>
        /// ReferenceName must be updated before the defines are rebuilt, because
        /// ToFullyQualifiedDefineName reads the current value. The previous name is kept so that
        /// stored define values can still be found.
        /// </summary>
        public void SetReferenceName(Guid projectId, string referenceName)
        {
            if (ReferenceName == referenceName)
            {
                return;
            }

            var previousReferenceName = ReferenceName;
            SetReferenceName(referenceName);

            ResetTakeOffDefineReferenceNames(projectId, previousReferenceName);

            DomainFacts.Raise(new TakeOffSetReferenceNameChanged(projectId, this));
        }

        /// <summary>
        /// After the attribute is added, every existing line is given a null value for it, so all
        /// lines carry the new attribute's key.
        /// </summary>
        private void AddAttribute(Guid projectId, string name, string description, int sortOrder)
        {
            var newAttribute = _takeOffAttributeList.AddTakeOffAttribute(projectId, Id, name, description, sortOrder);

            foreach (var line in TakeOff.Lines)
            {
                TakeOff.SetAttributeValue(
                    projectId,
                    line.Id,
                    newAttribute.Id,
                    null);
            }
        }

        /// <summary>
        /// Passes the current ReferenceName as the previous one, so values are carried over only
        /// for defines whose qualified names are unchanged.
        /// </summary>
        private void ResetTakeOffDefineReferenceNames(Guid projectId)
        {
            ResetTakeOffDefineReferenceNames(projectId, ReferenceName);
        }

        private void ResetTakeOffDefineReferenceNames(Guid projectId, string previousReferenceName)
        {
            // Defines are recreated from the lines. Stored define values are carried over from
            // the previous qualified names.
            var originalDefineValues = _takeOffDefineList.Items.ToDictionary(td => td.Name, td => td.Value);
            // The original values are captured before the list is cleared. Example: renaming "A"
            // to "B" with a line define "x" creates "B.x" and gives it the value stored under
            // "A.x".
            _takeOffDefineList.RemoveAllTakeOffDefines();

            var defineLines = TakeOff.Lines.Where(l => l.Define.IsNotNullOrWhiteSpace());

            foreach (var line in defineLines)
            {
                var fullyQualifiedDefineName = ToFullyQualifiedDefineName(line.Define);
                var define = _takeOffDefineList.AddTakeOffDefine(
                    projectId,
                    fullyQualifiedDefineName,
                    line.Comment.IsNullOrWhiteSpace() ? fullyQualifiedDefineName : line.Comment);

                var previousDefineName = previousReferenceName + "." + line.Define;
                if (originalDefineValues.ContainsKey(previousDefineName))
                {
                    define.SetValue(originalDefineValues[previousDefineName]);
                }
            }

            DomainFacts.Raise(new TakeOffDefinesUpdated(projectId));
        }

        private UpdateTakeOffResponse ResetTakeOffDefines(
            Guid projectId,
            ICollection<TakeOffLineDto> lines)
        {
            // ToDictionary throws if two incoming lines share an Id. incomingDefineNames holds the
            // raw, unqualified define names, blanks included.
            var incomingLines = lines.ToDictionary(l => l.Id);
            var incomingDefineNames = lines.Select(l => l.Define);
            var existingLines = TakeOff.Lines.ToDictionary(l => l.Id);
            var originalDefineValues = _takeOffDefineList.Items.ToDictionary(td => td.Name, td => td.Value);

            // Get a collection of all existing lines with defines that are no longer present
            var existingLinesWithDefines = existingLines.Where(line =>
                    !incomingLines.ContainsKey(line.Key))
                .Where(line => line.Value.Define.IsNotNullOrWhiteSpace());

            // Matched lines whose define was renamed, or whose define kept its name but has a
            // changed comment.
            var existingLinesWithOverwrittenDefines = existingLines.Where(line =>
                    line.Value.Define.IsNotNullOrWhiteSpace())
                .Where(line => incomingLines.ContainsKey(line.Key))
                .Where(line => IsDefineNameDifferent(incomingLines[line.Key], line.Value)
                            || IsDefineCommentDifferent(incomingLines[line.Key], line.Value));

            // Matched lines whose define is being cleared on the incoming side.
            var existingLinesWithNewDefines = existingLines.Where(line =>
                    line.Value.Define.IsNotNullOrWhiteSpace())
                .Where(line => incomingLines.ContainsKey(line.Key))
                .Where(line => incomingLines[line.Key].Define.IsNullOrWhiteSpace());

            IEnumerable<KeyValuePair<Guid, ITakeOffLine>> deletedLines = existingLinesWithDefines
                .Union(existingLinesWithOverwrittenDefines.Union(existingLinesWithNewDefines))
                .Where(kvp => !incomingDefineNames.Contains(kvp.Value.Define));

            var reasonsWhySaveWasRejected = AreDefinesBeingReferenced(
                projectId,
                deletedLines.Select(line => line.Value.Define).ToList());

            var response = new UpdateTakeOffResponse
            {
                ReasonsWhySaveWasRejected = reasonsWhySaveWasRejected,
            };

            // Rejection happens before the define list is touched, so a refused save leaves the
            // defines unchanged.
            if (!response.Success)
            {
                return response;
            }

            var listOfIncomingLines = incomingLines.Where(l => existingLines.ContainsKey(l.Key)).ToList();

            // Every define that belonged to an existing line is dropped here and then recreated
            // below from the incoming data. This picks up renamed defines and changed comments.
            foreach (var line in existingLines.Where(line => line.Value.Define.IsNotNullOrWhiteSpace()))
            {
                _takeOffDefineList.RemoveTakeOffDefineByName(
                    projectId,
                    ToFullyQualifiedDefineName(line.Value.Define));
            }

            foreach (var
                updateTakeOffLine in listOfIncomingLines.Where(l => l.Value.Define.IsNotNullOrWhiteSpace()))
            {
                var defineName = ToFullyQualifiedDefineName(updateTakeOffLine.Value.Define);
                var define = _takeOffDefineList.AddTakeOffDefine(
                    projectId,
                    defineName,
                    updateTakeOffLine.Value.Comment.IsNullOrWhiteSpace()
                        ? defineName
                        : updateTakeOffLine.Value.Comment);

                // Values are looked up by the new qualified name, so a renamed define starts
                // without a value while an unchanged name keeps its stored value.
                if (originalDefineValues.ContainsKey(defineName))
                {
                    define.SetValue(originalDefineValues[defineName]);
                }
            }

            var linesWithNewDefines = incomingLines
                .Where(line => !existingLines.ContainsKey(line.Key))
                .Where(line => line.Value.Define.IsNotNullOrWhiteSpace());

            // Defines for brand-new lines are added without any stored value.
            AddDefines(projectId, linesWithNewDefines.Select(l => l.Value));

            var uniqueNewDefineNames = incomingDefineNames.Select(ToFullyQualifiedDefineName).ToList();
            // ToList snapshots the defines before removing from the same list. This sweep deletes
            // any define whose qualified name matches no incoming line's define.
            foreach (var define in _takeOffDefineList.Items.Where(
                def => !uniqueNewDefineNames.Contains(def.Name)).ToList())
            {
                _takeOffDefineList.RemoveTakeOffDefineByName(projectId, define.Name);
            }

            DomainFacts.Raise(new TakeOffDefinesUpdated(projectId));

            return response;
        }

        /// <summary>
        /// Both sides go through NullIfEmptyOrWhiteSpace before comparing, so differences between
        /// blank forms do not count as a rename.
        /// </summary>
        private bool IsDefineNameDifferent(TakeOffLineDto updatedLine, ITakeOffLine existingLine)
        {
            return updatedLine.Define.NullIfEmptyOrWhiteSpace() != existingLine.Define.NullIfEmptyOrWhiteSpace();
        }

        /// <summary>
        /// Only true when the define names compare equal, so it never overlaps with
        /// IsDefineNameDifferent.
        /// </summary>
        private bool IsDefineCommentDifferent(TakeOffLineDto updatedLine, ITakeOffLine existingLine)
        {
            return updatedLine.Define.NullIfEmptyOrWhiteSpace() == existingLine.Define.NullIfEmptyOrWhiteSpace() &&
                   updatedLine.Comment.NullIfEmptyOrWhiteSpace() != existingLine.Comment.NullIfEmptyOrWhiteSpace();
        }

        /// <summary>
        /// Names are qualified with the current ReferenceName before checking. An empty input
        /// returns an empty list without running DomainChecks. Otherwise the check's
        /// ReferenceDescriptions become the rejection reasons.
        /// </summary>
        public List<string> AreDefinesBeingReferenced(
            Guid projectId,
            IReadOnlyCollection<string> definesToRemove)
        {
            var qualifiedDefines = definesToRemove.Select(ToFullyQualifiedDefineName).ToArray();

            var check = new Checks.TakeOffDefines.TakeOffDefinesAreBeingReferencedCheck(projectId, qualifiedDefines);

            if (!definesToRemove.Any())
            {
                return new List<string>();
            }

            DomainChecks.Check(check);

            return check.ReferenceDescriptions;
        }

        /// <summary>
        /// Example: ReferenceName "Walls" and define "area" give "Walls.area".
        /// </summary>
        private string ToFullyQualifiedDefineName(string define)
        {
            return ReferenceName + "." + define;
        }

        /// <summary>
        /// Whitespace-only names are rejected. Exactly 40 characters is accepted; 41 or more
        /// throws.
        /// </summary>
        private void SetName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ExpertEstimationException("The Name for take off set cannot be empty");
            }

            if (!string.IsNullOrEmpty(name) && name.Length > 40)
            {
                throw new ExpertEstimationException("The Name for take off set must be less than 40 characters");
            }

            Name = name;
        }

        /// <summary>
        /// Null and empty descriptions are accepted; only lengths above 1000 throw.
        /// </summary>
        private void SetDescription(string description)
        {
            if (!string.IsNullOrEmpty(description) && description.Length > 1000)
            {
                throw new ExpertEstimationException("The description for take off set must be less than 1000 characters");
            }

            Description = description;
        }

        /// <summary>
        /// Unlike the rebuild paths above, this restores no stored values, so new defines start
        /// empty.
        /// </summary>
        private void AddDefines(Guid projectId, IEnumerable<TakeOffLineDto> takeOffLines)
        {
            foreach (var takeOffLine in takeOffLines)
            {
                var fullyQualifiedDefineName = ToFullyQualifiedDefineName(takeOffLine.Define);
                _takeOffDefineList.AddTakeOffDefine(
                    projectId,
                    fullyQualifiedDefineName,
                    takeOffLine.Comment.IsNullOrWhiteSpace() ? fullyQualifiedDefineName : takeOffLine.Comment);
            }
        }

        /// <summary>
        /// Each line's define is qualified with the current ReferenceName before it is removed by
        /// name.
        /// </summary>
        private void RemoveDefines(
            Guid projectId,
            IEnumerable<KeyValuePair<Guid, ITakeOffLine>> deletedLines)
        {
            foreach (var defineName in deletedLines.Select(d =>
                ToFullyQualifiedDefineName(d.Value.Define)))
            {
                _takeOffDefineList.RemoveTakeOffDefineByName(projectId, defineName);
            }
        }

        /// <summary>
        /// Null or empty reference names are accepted; only lengths above 1000 throw.
        /// </summary>
        private void SetReferenceName(string referenceName)
        {
            if (!string.IsNullOrEmpty(referenceName) && referenceName.Length > 1000)
            {
                throw new ExpertEstimationException(
                    "The reference defineName for take off set must be less than 1000 " +
                    "characters");
            }

            ReferenceName = referenceName;
        }
    }
}
