/*
 * Represents an inclusive range of line numbers, or a single line when no end is given. The (int,
 * int?) constructor is exposed as a ConstructorInfo for reflection-based construction.
 */
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
	public class LineReference
	{
		private readonly int _start;
		private readonly int? _end;

		public static readonly ConstructorInfo IntConstructor =
			typeof(LineReference).GetConstructor(new[] { typeof(int), typeof(int?), });

		public LineReference(int start, int? end)
		{
			_start = start;
			_end = end;
		}

		public int Start => _start;

		/// <summary>
		/// With no end, the range covers only Start.
		/// </summary>
		public int End => _end ?? _start;

		public override string ToString()
		{
			if (_end is null)
			{
				return Start.ToString();
			}
			// For example, (3, 7) prints as "3:7", while (3, null) prints as "3".
			return $"{_start}:{_end}";
		}

		private bool Contain(int number)
		{
			// Both bounds are inclusive, so 3:7 contains 3 and 7. If the end is below the start,
			// the range contains no number.
			return _start <= number && End >= number;
		}

		public static bool AnyContain(LineReference[] references, int number)
		{
			return references.Any(r => r.Contain(number));
		}
	}
}
