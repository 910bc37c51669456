/*
 * Holds one project's note as raw bytes plus a lock id. SetContent enforces a 10,240-byte cap and
 * skips an update whose bytes match the current content. It raises ProjectNoteContentUpdated only
 * when the content actually changes. The public Content setter and the constructors assign without
 * any of these checks.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ProjectNote;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectNotesAggregate;

[ProtoContract(Surrogate = typeof(ProjectNoteSurrogate))]
public class ProjectNote : OneToOneAggregateOfAProject, INote
{
    public ProjectNote()
    {
        Content = Array.Empty<byte>();
    }

    /// <summary>
    /// Unlike the parameterless constructor, this one leaves Content null while generating a new
    /// LockId.
    /// </summary>
    public ProjectNote(Guid projectId)
        : base(projectId)
    {
        LockId = Guid.NewGuid();
    }

    [JsonConstructor]
    public ProjectNote(Guid projectId, Guid lockId, byte[] content)
        :base(projectId)
    {
        LockId = lockId;
        Content = content;
    }

    public byte[] Content { get; set; }
    public Guid LockId { get; private set; }

    /// <summary>
    /// Sets the content.
    /// </summary>
    /// <param name="note">The note.</param>
    /// <returns>True if set, False it set to same value as before</returns>
    /// <exception cref="ExpertEstimationException"></exception>
    public bool SetContent(byte[] note)
    {
        // Integer division in the message rounds down, so 15,000 bytes is reported as 14 KB.
        if (note != null && note.Length > 10240)
        {
            throw new ExpertEstimationException(
                $"Project Note exceeds the maximum size of 10 KB. Actual size is {string.Format("{0:n0}", note.Length / 1024)} KB");
        }

        // A null note or null current content skips the comparison, so setting null always counts
        // as a change and raises the fact.
        if (Content != null && note != null && Content.SequenceEqual(note))
        {
            return false;
        }

        Content = note;
        DomainFacts.Raise(new ProjectNoteContentUpdated(Id, this));

        return true;
    }
}
