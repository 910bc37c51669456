using System;
using System.Threading;
using System.Threading.Tasks;


namespace Calretec.ExpertEstimation.Utils
{
	/// <summary>
	/// Provides common helpers for asynchronous tasks.
	/// </summary>
	public static class ParallelHelper
	{
		/// <summary>
		/// Gets the default processor multiplier.
		/// </summary>
		private const int DefaultProcessorMultiplier = 1;
		
		/// <summary>
		/// Gets the maximum degree of parallelism.
		/// </summary>
		/// <value>The maximum degree of parallelism.</value>
		private static int MaxDegreeOfParallelism
		{
			get
			{
				// One core is left free for other work: with 8 processors and a multiplier of 1
				// the limit is 7, and with a multiplier of 2 it is 15. A single-core machine still
				// gets 1.
				return Environment.ProcessorCount <= 1 ? 1 : (Environment.ProcessorCount * _processorMultiplier) - 1;
			}
		}

		private static readonly int _processorMultiplier;

		/// <summary>
		/// Initializes the <see cref="ParallelHelper"/> class.
		/// </summary>
		static ParallelHelper()
		{
			// Read once per process. The "ProcessorMultiplier" setting falls back to 1 when it is
			// not configured.
			_processorMultiplier = ApplicationConfigurationHelper.GetValueOrDefault("ProcessorMultiplier", DefaultProcessorMultiplier);
		}

		/// <summary>
		/// Gets the <see cref="ParallelOptions"/>.
		/// </summary>
		/// <returns>The <see cref="ParallelOptions"/>.</returns>
		public static ParallelOptions GetParallelOptions()
		{
			return new ParallelOptions
			{
				MaxDegreeOfParallelism = MaxDegreeOfParallelism
			};
		}

		/// <summary>
		/// Gets the <see cref="ParallelOptions"/>.
		/// </summary>
		/// <returns>The <see cref="ParallelOptions"/>.</returns>
		public static ParallelOptions GetParallelOptions(CancellationToken token)
		{
			return new ParallelOptions
			{
				CancellationToken = token,
				MaxDegreeOfParallelism = MaxDegreeOfParallelism
			};
		}
	}
}
