/*
 * Plain mutable record of a take-off set's id, name, description and reference.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.TakeOff
{
	public class TakeOffSetModel
	{
		public Guid Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public string Reference { get; set; }
	}
}
