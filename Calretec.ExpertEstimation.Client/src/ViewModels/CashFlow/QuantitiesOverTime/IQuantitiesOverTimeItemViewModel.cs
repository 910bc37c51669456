using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime
{
    /// <summary>
    /// Модель представления в таблице (кривой) на вкладке "Количества с течением времени"
    /// </summary>
    public interface IQuantitiesOverTimeItemViewModel
    {
        /// <summary>
        /// <see cref="DateTime"/> = Дата, <see cref="decimal"/> = Кол-во
        /// </summary>
        IDictionary<DateTime, decimal?> Quantities { get; set; }

        /// <summary>
        /// Выше указанная модель является отображением, в котором у каждого элемента привязки есть ссылка на свою деятельность.
        /// </summary>
        Guid ActivityId { get; }
    }
}
