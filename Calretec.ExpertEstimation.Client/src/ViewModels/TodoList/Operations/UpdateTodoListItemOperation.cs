/*
 * Collects field-by-field edits to to-do list items as paired forward and undo models, then passes
 * both lists to an injected factory that builds a reversible operation. Callers record each change
 * with AddChangeFromUnchanged or AddChange. Each item Id gets one UpdateTodoItemModel in the
 * updates dictionary and one in the undos dictionary. Each model's Field flags say which
 * properties it carries, and reflection writes the value into the property whose name matches the
 * flag. Call GetOperation after all changes are added; HasChange tells whether there is anything
 * to send.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.TodoList;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Autofac;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Operations
{
	/// <summary>
	/// Field is a flag set built with bitwise OR, and it names the properties that carry values.
	/// Properties not named by a flag keep their defaults and are not part of the change.
	/// </summary>
	public class UpdateTodoItemModel
	{
		public ToDoListFields Field { get; set; }
		public Guid Id { get; set; }
		public DateTime DateEntered { get; set; }
		public string Description { get; set; }
		public string EnteredBy { get; set; }
		public DateTime? RequiredByDate { get; set; }
		public DateTime? CompletionDate { get; set; }
		public string Responsibility { get; set; }
		public int Priority { get; set; }
		public string Comment { get; set; }
	}

	public class UpdateToDoListItemOperationBuilder
	{
		/// <summary>
		/// Keyed by property name so that a single flag's ToString() finds its property. A flag
		/// without a matching property throws KeyNotFoundException when the lookup runs.
		/// </summary>
		private static readonly Dictionary<string, PropertyInfo> _requestProperties =
			typeof(UpdateTodoItemModel).GetProperties().ToDictionary(k => k.Name, k => k);

		private static readonly Dictionary<string, PropertyInfo> _viewModelProperties =
			typeof(TodoListItemViewModel).GetProperties().ToDictionary(k => k.Name, k => k);

		private readonly UpdateTodoListItemOperation.Factory _updateToDoListItemOperationFactory;
		/// <summary>
		/// New values keyed by item Id; _undos holds the old values for the same Ids and fields, so
		/// the two stay in step.
		/// </summary>
		private readonly Dictionary<Guid, UpdateTodoItemModel> _updates;
		private readonly Dictionary<Guid, UpdateTodoItemModel> _undos;

		public UpdateToDoListItemOperationBuilder(UpdateTodoListItemOperation.Factory updateToDoListItemOperationFactory)
		{
			_updateToDoListItemOperationFactory = updateToDoListItemOperationFactory;
			_updates = new Dictionary<Guid, UpdateTodoItemModel>();
			_undos = new Dictionary<Guid, UpdateTodoItemModel>();
		}

		public bool HasChange => _updates.Any();

		/// <summary>
		/// Reads the current value from the item by reflection and returns early when it already
		/// equals newValue. Otherwise it converts newValue to the property's type, writes it back
		/// to the item only when updateItem is true, and records the unconverted old value with the
		/// converted new one.
		/// </summary>
		public void AddChangeFromUnchanged(TodoListItemViewModel model, ToDoListFields field, object newValue, bool updateItem = false)
		{
			var propertyInfo = _viewModelProperties[field.ToString()];
			var oldValue = propertyInfo.GetValue(model);

			if (Equals(newValue, oldValue))
			{
				return;
			}

			var convertedValue = ConvertIt.To(propertyInfo.PropertyType, newValue);

			if (updateItem)
			{
				propertyInfo.SetValue(model, convertedValue);
			}

			AddChange(model.Id, field, oldValue, convertedValue);
		}

		/// <summary>
		/// Equals(object, object) treats two nulls as equal, so clearing an already empty field
		/// records nothing.
		/// </summary>
		public void AddChange(Guid id, ToDoListFields field, object oldValue, object newValue)
		{
			if (Equals(oldValue, newValue))
			{
				return;
			}

			AddToUpdates(_updates, id, field, newValue);
			AddToUpdates(_undos, id, field, oldValue);
		}

		public static void AddToUpdates(
			Dictionary<Guid, UpdateTodoItemModel> updates,
			Guid id,
			ToDoListFields field,
			object value)
		{
			if (!updates.TryGetValue(id, out UpdateTodoItemModel updateModel))
			{
				updateModel = new UpdateTodoItemModel { Id = id };
				updates[id] = updateModel;
			}

			// Each field can be set only once per item per builder. Setting Comment twice for the
			// same Id throws, even if the second value is the same as the first.
			if (updateModel.Field.HasFlag(field))
			{
				throw new ExpertEstimationException($"Field {field.ToDescription()} already set on Global Define with Id: {id}");
			}

			updateModel.Field |= field;
			_requestProperties[field.ToString()].SetValue(updateModel, value);
		}

		/// <summary>
		/// The dictionaries' values are copied into new lists, so changes added to the builder
		/// later do not reach this operation.
		/// </summary>
		public IReversibleOperation GetOperation(Guid lockScope)
		{
			return _updateToDoListItemOperationFactory.Invoke(lockScope, _updates.Values.ToList(), _undos.Values.ToList());			
		}
	}
}
