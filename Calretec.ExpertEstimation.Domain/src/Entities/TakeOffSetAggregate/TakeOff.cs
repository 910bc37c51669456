using System;
using System.Collections.Generic;
using System.Linq;

using ProtoBuf;

using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate
{
	using Newtonsoft.Json;

	/// <summary>
	/// TakeOff aggregate.
	/// </summary>
	[ProtoContract(Surrogate = typeof(TakeOffSurrogate))]
	public class TakeOff : IUpdateableTakeOff
	{
		#region Fields
		/// <summary>
		/// TakeOff lines.
		/// </summary>
		private List<ITakeOffLine> _lines;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOff"/> class.
		/// </summary>
		public TakeOff()
		{
			// Lines is always backed by a fresh List, so _lines is never null and the other
			// constructor and every method can call list methods on it directly.
			this.Lines = Enumerable.Empty<ITakeOffLine>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOff"/> class using the given takeOffLines.
		/// </summary>
		/// <param name="lines">The list of takeOffLines.</param>
		[JsonConstructor]
		public TakeOff(IEnumerable<ITakeOffLine> lines)
			: this()
		{
			// A null sequence is accepted and leaves the take-off empty instead of throwing.
			if (lines != null)
			{
				this._lines.AddRange(lines);
			}
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Gets the TakeOff lines.
		/// </summary>
		/// <value>
		/// The TakeOff lines.
		/// </value>
		public IEnumerable<ITakeOffLine> Lines
		{
			get
			{
				return _lines;
			}

			private set
			{
				// Copies the given sequence into a new list, so later changes to the caller's
				// collection do not reach this take-off.
				_lines = new List<ITakeOffLine>(value);
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Adds a new line to this TakeOff, with a new LineNumber one greater than the highest existing line.
		/// </summary>
		/// <returns>The new line.</returns>
		public ITakeOffLine AddLine()
		{
			// Get the highest line number and add one. There is no highest LineNumber if there are no lines yet, so use 1 as a sensible default.
			TakeOffLine line = new TakeOffLine(this._lines.Count == 0 ? 1 : checked(this.Lines.Max(l => l.LineNumber) + 1));
			// Line numbers here come from the current maximum, not the count, so gaps left by
			// RemoveLine are never refilled: numbers 1, 2 and 5 give a new line 6. The checked
			// addition throws OverflowException if the maximum is int.MaxValue.
			this._lines.Add(line);

			return line;
		}

		/// <summary>
		/// Removes the takeOffLine for the given line number.
		/// </summary>
		/// <param name="lineNumber">The line number to delete.</param>
		public void RemoveLine(int lineNumber)
		{
			if (lineNumber < 1)
			{
				throw new ArgumentException(
					"lineNumber must be larger than 0",
					"lineNumber");
			}

			// Removes every line with this number, so duplicates left by InsertLine all go
			// together; a number with no line is ignored without error.
			_lines.RemoveAll(l => l.LineNumber == lineNumber);
		}

		/// <summary>
		/// Inserts a line with the given parameters.
		/// </summary>
		/// <param name="lineId">The line Id.</param>
		/// <param name="lineNumber">The line number.</param>
		/// <param name="comment">The comment.</param>
		/// <param name="formula">The formula.</param>
		/// <param name="define">The define.</param>
		/// <param name="unit">The measurement unit.</param>
		/// <param name="attributeValues">The attribute values.</param>
		/// <param name="isBold">Whether or not the line content should be bold.</param>
		/// <param name="isUnderlined">Whether or not the line content should be underlined.</param>
		/// <param name="isItalics">Whether or not the line content should be rendered with italics.</param>
		/// <param name="highlight">The optional highlighting color of the line.</param>
		/// <returns>The new line.</returns>
		public ITakeOffLine InsertLine(
			Guid lineId,
			int lineNumber,
			string comment,
			string formula,
			string define,
			string unit,
			IDictionary<Guid, decimal?> attributeValues,
			bool isBold,
			bool isUnderlined,
			bool isItalics,
			Dtos.Formatting.SerializableColor highlight)
		{
			// Only the lower bound is enforced; an existing number is not rejected, so two lines
			// can share a number.
			if (lineNumber < 1)
			{
				throw new ArgumentException(
					"lineNumber must be larger than 0",
					"lineNumber");
			}

			TakeOffLine line = new TakeOffLine(
				lineId,
				lineNumber,
				comment,
				formula,
				define,
				unit,
				attributeValues,
				isBold,
				isUnderlined,
				isItalics,
				highlight);

			// The line is appended at the end of the list, not placed by number, so list order and
			// number order can differ.
			_lines.Add(line);

			return line;
		}

		/// <summary>
		/// Removes all the takeOffLine in this TakeOff.
		/// </summary>
		public void RemoveAllLines()
		{
			this._lines.Clear();
		}

		/// <summary>
		/// Removes all values for the given attribute on every line.
		/// </summary>
		/// <param name="lineId">The lineId.</param>
		/// <param name="attributeId">The attributeId.</param>
		public void RemoveAttributeValue(Guid lineId, Guid attributeId)
		{
			// The lineId argument is never read; the attribute is removed from every line in the
			// take-off.
			foreach (var line in Lines)
			{
				// A line without this attribute is left unchanged.
				if (line.AttributeValues.ContainsKey(attributeId))
				{
					line.AttributeValues.Remove(attributeId);
				}
			}
		}

		/// <summary>
		/// Set the specified attribute value to the specified value in all TakeOff lines.
		/// </summary>
		/// <param name="projectId">The projectId.</param>
		/// <param name="lineId">The lineId.</param>
		/// <param name="attributeId">The attributeId.</param>
		/// <param name="value">The value to set.</param>
		public void SetAttributeValue(Guid projectId, Guid lineId, Guid attributeId, decimal? value)
		{
			// Neither projectId nor lineId narrows the update; every line gets the value.
			foreach (var line in Lines)
			{
				// The indexer adds the key where it is missing and overwrites it otherwise, and a
				// null value is stored as an entry, not removed.
				line.AttributeValues[attributeId] = value;
			}
		}
		#endregion Methods
	}
}
