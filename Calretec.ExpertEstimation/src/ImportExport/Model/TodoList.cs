using System;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
	[DataContract(Name = "TodoList", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class TodoListExportModel
	{
		/// <summary>
		/// The parameterless constructor leaves Items null.
		/// </summary>
		public TodoListExportModel()
		{
		}

		public TodoListExportModel(ITodoList todoList)
		{
			Items = todoList.Items.Select(item =>
			{
				return new TodoListItemExportModel(item);
			}).ToArray();
		}

		[DataMember]
		public TodoListItemExportModel[] Items { get; set; }
	}

	[DataContract(Name = "TodoListItem", Namespace = ImportExportConsts.DataContractExportNamespace)]
	public class TodoListItemExportModel
	{
		public TodoListItemExportModel()
		{
		}

		/// <summary>
		/// A field-by-field copy; a new member on ITodoListItem must be added here and in the
		/// properties below, or it is dropped on export.
		/// </summary>
		public TodoListItemExportModel(ITodoListItem item)
		{
			DateEntered = item.DateEntered;
			Description = item.Description;
			EnteredBy = item.EnteredBy;
			RequiredByDate = item.RequiredByDate;
			CompletionDate = item.CompletionDate;
			Responsibility = item.Responsibility;
			Priority = item.Priority;
			Comment = item.Comment;
		}

		[DataMember]
		public DateTime DateEntered { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string EnteredBy { get; set; }

		/// <summary>
		/// Both dates are nullable, so an item with no due date or no completion yet keeps null
		/// rather than a default date.
		/// </summary>
		[DataMember]
		public DateTime? RequiredByDate { get; set; }

		[DataMember]
		public DateTime? CompletionDate { get; set; }

		[DataMember]
		public string Responsibility { get; set; }

		[DataMember]
		public int Priority { get; set; }

		[DataMember]
		public string Comment { get; set; }
	}
}
