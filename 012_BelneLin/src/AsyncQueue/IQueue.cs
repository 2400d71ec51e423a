using System;

namespace BelneLin.AsyncQueue
{
    /// <summary>
    /// Интерфейс очереди
    /// </summary>
    public interface IQueue
    {
        /// <summary>
        /// Идентификатор очереди
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Название очереди
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Тип очереди
        /// </summary>
        string TypeName { get; }

        /// <summary>
        /// Запущена ли очередь на обработку
        /// </summary>
        bool Started { get; }

        /// <summary>
        /// Кол-во заданий в очереди
        /// </summary>
        int ItemCount { get; }

        /// <summary>
        /// Количество обрабатываемых задач
        /// </summary>
        int ThreadCount { get; }

        /// <summary>
        /// Максимальное количество параллельных задач
        /// </summary>
        int ThreadMaxCount { get; }

        /// <summary>
        /// Запуск очереди
        /// </summary>
        void StartQueue();
        /// <summary>
        /// Остановка очереди
        /// </summary>
        void StopQueue();
        /// <summary>
        /// Удалить элементы из очереди
        /// </summary>
        void ClearPendingData();
    }
}
