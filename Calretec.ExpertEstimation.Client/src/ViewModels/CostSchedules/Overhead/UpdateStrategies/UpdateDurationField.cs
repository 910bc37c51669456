/*
 * Turns a duration edit on overhead cost schedule lines into one operation that can be undone.
 * Update keeps the lines whose duration is editable. In the callback passed to
 * ValidateAndUpdate.Execute, it builds matching lists of requests to apply and to undo, one entry
 * per line. It then publishes an OperationHandlerClientRequest and runs the operation from the
 * injected factory through that request's handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.UpdateStrategies
{
	[UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.Duration)]
	public class UpdateDurationField
		: UpdateStrategy<
			OverheadCostScheduleItemViewModel,
			OverheadCostScheduleItemFields>
	{
		private readonly IClientEventBroker _clientEventBroker;
		/// <summary>
		/// Builds the duration operation from the lock scope, the requests to apply and the
		/// requests to undo.
		/// </summary>
		private readonly UpdateCostScheduleItemDurationOperation.Factory _updateOperationFactory;

		public UpdateDurationField(IClientEventBroker clientEventBroker, UpdateCostScheduleItemDurationOperation.Factory updateOperationFactory)
		{
			_clientEventBroker = clientEventBroker;
			_updateOperationFactory = updateOperationFactory;
		}

		public override void Update(
			Guid lockScope,
			OverheadCostScheduleItemViewModel[] items,
			OverheadCostScheduleItemFields field,
			object[] values, object[] oldValues)
		{
			// Only IsDurationReadOnly is checked; when no line qualifies, nothing is built or
			// published.
			if (!Evaluate.CanUpdateField(
				items,
				field,
				i => !i.IsDurationReadOnly,
				out var itemsToUpdate))
			{
				return;
			}

			ValidateAndUpdate.Execute(itemsToUpdate, () =>
			{
				var updateRequestForUndo = new List<UpdateOverheadCostScheduleItemDurationRequestDto>();
				var updateRequestForExecute = new List<UpdateOverheadCostScheduleItemDurationRequestDto>();

				// values and oldValues are read at each line's index in items. Each entry must be
				// a boxed decimal or null for the decimal? cast, so a boxed int throws
				// InvalidCastException.
				if (oldValues is not null)
				{
					for (var i = 0; i < itemsToUpdate.Count(); i++)
					{
						// Maps the filtered line to its index in items, the array that values and
						// oldValues follow. With items [A, B, C] and B locked, C is read at
						// position 2.
						var position = Array.IndexOf(items, itemsToUpdate[i]);
						updateRequestForUndo.Add(new UpdateOverheadCostScheduleItemDurationRequestDto
						{
							Id = itemsToUpdate[i].Model.Id,
							Duration = (decimal?)oldValues[position]
						});

						updateRequestForExecute.Add(new UpdateOverheadCostScheduleItemDurationRequestDto
						{
							Id = itemsToUpdate[i].Model.Id,
							Duration = (decimal?)values[position]
						});
					}
				}
				else
				{
					// With no oldValues, undo restores Model.Duration as read here, before the new
					// value is applied.
					for (var i = 0; i < itemsToUpdate.Count(); i++)
					{
						updateRequestForUndo.Add(new UpdateOverheadCostScheduleItemDurationRequestDto
						{
							Id = itemsToUpdate[i].Model.Id,
							Duration = itemsToUpdate[i].Model.Duration
						});

						updateRequestForExecute.Add(new UpdateOverheadCostScheduleItemDurationRequestDto
						{
							Id = itemsToUpdate[i].Model.Id,
							Duration = (decimal?)values[Array.IndexOf(items, itemsToUpdate[i])]
						});
					}
				}


				// OperationHandler is taken from the request only after it has been published
				// through the broker.
				var request = new OperationHandlerClientRequest(lockScope);
				_clientEventBroker.PublishClientRequest(request);

				var operation =
					_updateOperationFactory(
						lockScope,
						updateRequestForExecute.ToList(),
						updateRequestForUndo.ToList());
				request.OperationHandler.Execute(operation);
			});
		}
	}
}
