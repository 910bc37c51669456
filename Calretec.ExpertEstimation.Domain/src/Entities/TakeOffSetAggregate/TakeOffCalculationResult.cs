using System.Collections.Generic;

using ProtoBuf;

using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate
{
	/// <summary>
	/// The calculation result of a takeOff.
	/// </summary>
	[ProtoContract(Surrogate = typeof(TakeOffCalculationResultSurrogate))]
	public class TakeOffCalculationResult : Entity, ITakeOffCalculationResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOffCalculationResult"/> class.
		/// </summary>
		public TakeOffCalculationResult()
		{
			// The parameterless constructor starts with an empty list and a Total of zero.
			LineResults = new List<ITakeOffLineCalculationResult>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TakeOffCalculationResult"/> class.
		/// </summary>
		public TakeOffCalculationResult(decimal total, List<ITakeOffLineCalculationResult> lineResults)
		{
			this.Total = total;
			// The caller's list is kept by reference, not copied, and a null list is stored as
			// null.
			this.LineResults = lineResults;
		}

		#region Properties
		/// <summary>
		/// Gets the calculation result for a TakeOff.
		/// </summary>
		/// <value>
		/// The calculation result.
		/// </value>
		public decimal Total { get; set; }

		/// <summary>
		/// Gets the list of calculation results of lines.
		/// </summary>
		/// <value>
		/// The calculation results of lines.
		/// </value>
		public List<ITakeOffLineCalculationResult> LineResults { get; private set; }
		#endregion Properties
	}
}
