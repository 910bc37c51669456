namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;

    /// <summary>
    /// Take off line interface.
    /// </summary>
    public interface ITakeOffLine : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the line number.
        /// </summary>
        int LineNumber { get; }

        /// <summary>
        /// Gets the comment.
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// Gets the formula.
        /// </summary>
        string Formula { get; }

        /// <summary>
        /// Gets the define.
        /// </summary>
        string Define { get; }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        string Unit { get; }

        /// <summary>
        /// Gets a value indicating whether this text is bold.
        /// </summary>
        bool IsBold { get; }

        /// <summary>
        /// Gets a value indicating whether this text is underlined.
        /// </summary>
        bool IsUnderlined { get; }

        /// <summary>
        /// Gets a value indicating whether this text is italic.
        /// </summary>
        bool IsItalics { get; }

        /// <summary>
        /// Gets the highlight.
        /// </summary>
        Color? Highlight { get; }

        /// <summary>
        /// Gets a dictionary of attribute values keyed on an attribute identifier that are nullable.
        /// </summary>
        IDictionary<Guid, decimal?> AttributeValues { get; }
    }
}
