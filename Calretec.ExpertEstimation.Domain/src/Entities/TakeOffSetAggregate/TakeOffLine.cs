using System;
using System.Collections.Generic;

using ProtoBuf;

using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Interfaces;
using System.Windows.Media;
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate
{
	/// <summary>
	/// TakeOffLine entity.
	/// </summary>
	[ProtoContract(Surrogate = typeof(TakeOffLineSurrogate))]
	public class TakeOffLine : Entity, ITakeOffLine
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOffLine"/> class.
		/// </summary>
		public TakeOffLine()
		{
			// Every constructor leaves AttributeValues non-null, so callers can index into it
			// without checking.
			AttributeValues = new Dictionary<Guid, decimal?>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOffLine"/> class.
		/// </summary>
		/// <param name="lineNumber">The line number.</param>
		public TakeOffLine(int lineNumber)
		{
			// LineNumber is stored as given; range checks are left to the take-off that creates
			// the line.
			this.LineNumber = lineNumber;
			AttributeValues = new Dictionary<Guid, decimal?>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOffLine"/> class.
		/// </summary>
		/// <param name="lineNumber">The line number.</param>
		/// <param name="comment">The comment.</param>
		/// <param name="formula">The formula.</param>
		/// <param name="define">The define.</param>
		/// <param name="unit">The measurement unit.</param>
		/// <param name="attributeValues">The attribute values.</param>
		/// <param name="isBold">Whether or not the line content should be bold.</param>
		/// <param name="isUnderlined">Whether or not the line content should be underlined.</param>
		/// <param name="isItalics">Whether or not the line content should be rendered in italics.</param>
		/// <param name="highlight">The optional highlighting color of the line.</param>
		public TakeOffLine(
			int lineNumber,
			string comment,
			string formula,
			string define,
			string unit,
			IDictionary<Guid, decimal?> attributeValues,
			bool isBold,
			bool isUnderlined,
			bool isItalics,
			SerializableColor highlight)
			: this(lineNumber)
		{
			this.Comment = comment;
			this.Formula = formula;
			this.Define = define;
			this.Unit = unit;
			// A null dictionary is replaced by an empty one; a non-null one is kept by reference,
			// so later changes by the caller show up on this line.
			AttributeValues = attributeValues ?? new Dictionary<Guid, decimal?>();
			this.IsBold = isBold;
			this.IsUnderlined = isUnderlined;
			this.IsItalics = isItalics;
			// Assigning a SerializableColor to a Color? property relies on a conversion outside
			// this file.
			this.Highlight = highlight;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOffLine"/> class.
		/// </summary>
		/// <param name="id">The Id.</param>
		/// <param name="lineNumber">The line number.</param>
		/// <param name="comment">The comment.</param>
		/// <param name="formula">The formula.</param>
		/// <param name="define">The define.</param>
		/// <param name="unit">The measurement unit.</param>
		/// <param name="attributeValues">The attribute values.</param>
		/// <param name="isBold">Whether or not the line content should be bold.</param>
		/// <param name="isUnderlined">Whether or not the line content should be underlined.</param>
		/// <param name="isItalics">Whether or not the line content should be rendered in italics.</param>
		/// <param name="highlight">The optional highlighting color of the line.</param>
		[JsonConstructor]
		public TakeOffLine(
			Guid id,
			int lineNumber,
			string comment,
			string formula,
			string define,
			string unit,
			IDictionary<Guid, decimal?> attributeValues,
			bool isBold,
			bool isUnderlined,
			bool isItalics,
			SerializableColor highlight)
			: this(
			lineNumber,
			comment,
			formula,
			define,
			unit,
			attributeValues,
			isBold,
			isUnderlined,
			isItalics,
			highlight)
		{
			// Id is set after the chained constructors run, so it replaces whatever Id the base
			// Entity has set by then.
			this.Id = id;
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Gets the line number of the line relative to others in the TakeOff.
		/// </summary>
		/// <value>The line number.</value>
		public int LineNumber { get; protected set; }

		/// <summary>
		/// Gets the comment.
		/// </summary>
		/// <value>
		/// The comment.
		/// </value>
		public string Comment { get; protected set; }

		/// <summary>
		/// Gets the formula.
		/// </summary>
		/// <value>
		/// The formula.
		/// </value>
		public string Formula { get; protected set; }

		/// <summary>
		/// Gets the define.
		/// </summary>
		/// <value>
		/// The define.
		/// </value>
		public string Define { get; protected set; }

		/// <summary>
		/// Gets the unit.
		/// </summary>
		/// <value>
		/// The unit.
		/// </value>
		public string Unit { get; protected set; }

		/// <summary>
		/// Gets the bold setting.
		/// </summary>
		/// <value>
		/// The bold setting.
		/// </value>
		public bool IsBold { get; protected set; }

		/// <summary>
		/// Gets the underlined setting.
		/// </summary>
		/// <value>
		/// Whether or not the takeOffLine content is underlined.
		/// </value>
		public bool IsUnderlined { get; protected set; }

		/// <summary>
		/// Gets the italics setting.
		/// </summary>
		/// <value>
		/// Whether or not the takeOffLine content is italics.
		/// </value>
		public bool IsItalics { get; protected set; }

		/// <summary>
		/// Gets the highlight color.
		/// </summary>
		/// <value>
		/// The highlight color.
		/// </value>
		public Color? Highlight { get; protected set; }

		/// <summary>
		/// Gets the attribute values for this line, keyed by attribute Id.
		/// </summary>
		/// <value>
		/// The attribute values.
		/// </value>
		public IDictionary<Guid, decimal?> AttributeValues { get; private set; }
		#endregion Properties
	}
}
