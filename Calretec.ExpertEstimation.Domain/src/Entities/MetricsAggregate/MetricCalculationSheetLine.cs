/*
 * Represents one line of a metric calculation sheet, made up of its line number, description,
 * formula and display formatting, with protobuf serialization through a surrogate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Interfaces;
using Color = System.Windows.Media.Color;

namespace Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate
{
	#region Data
	[ProtoContract(Surrogate = typeof(MetricCalculationSheetLineSurrogate))]
	public class MetricCalculationSheetLine : Entity, IMetricCalculationSheetLine
	{
		/// <summary>
		/// Initialized inline so the constructor can set the formatting flags straight away, and so
		/// the parameterless constructor also ends up with a formatting object rather than null.
		/// </summary>
		public ItemFormattingDto Formatting { get; set; } = new ItemFormattingDto();

		public MetricCalculationSheetLine() { }

		public MetricCalculationSheetLine(Guid id, int lineNumber, string description, string formula, bool isItalics, bool isBold, bool isUnderlined, SerializableColor highlight)
		{
			// Id is assigned here in the body rather than passed to a base constructor.
			Id = id;
			LineNumber = lineNumber;
			Description = description;
			Formula = formula;
			Formatting.IsItalics = isItalics;
			Formatting.IsBold = isBold;
			Formatting.IsUnderlined = isUnderlined;
			Formatting.Highlight = highlight;
		}
		
		public int LineNumber { get; }
		public string Description { get; }
		/// <summary>
		/// Formula is the only value that can change after construction, and only from code in this
		/// assembly or from derived types.
		/// </summary>
		public string Formula { get; protected internal set; }
	}
	#endregion


}
