namespace BelneLin.AsyncQueue
{
    /// <summary>
    /// Обработчик заданий
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IAQueueItemProcessor<T>
    {
        /// <summary>
        /// Обработка задания в очереди
        /// </summary>
        /// <param name="item">Объект очереди</param>
        void Enqueue(T item);
        /// <summary>
        /// Обработчик элемента очереди
        /// </summary>
        /// <param name="item">Элемент очереди</param>
        void Process(T item);
    }

    /// <summary>
    /// Обработчик заданий
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    public interface IAQueueItemProcessor<T, T2> : IAQueueItemProcessor<T>
    {
        /// <summary>
        /// Обработка задания в очереди
        /// </summary>
        /// <param name="item">Объект очереди</param>
        void Enqueue(T2 item);
        /// <summary>
        /// Обработчик элемента очереди
        /// </summary>
        /// <param name="item">Элемент очереди</param>
        void Process(T2 item);
    }

    /// <summary>
    /// Обработчик заданий
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="T3"></typeparam>
    public interface IAQueueItemProcessor<T, T2, T3> : IAQueueItemProcessor<T, T2>
    {
        /// <summary>
        /// Обработка задания в очереди
        /// </summary>
        /// <param name="item">Объект очереди</param>
        void Enqueue(T3 item);
        /// <summary>
        /// Обработчик элемента очереди
        /// </summary>
        /// <param name="item">Элемент очереди</param>
        void Process(T3 item);
    }

    /// <summary>
    /// Обработчик заданий
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="T3"></typeparam>
    /// <typeparam name="T4"></typeparam>
    public interface IAQueueItemProcessor<T, T2, T3, T4> : IAQueueItemProcessor<T, T2, T3>
    {
        /// <summary>
        /// Обработка задания в очереди
        /// </summary>
        /// <param name="item">Объект очереди</param>
        void Enqueue(T4 item);
        /// <summary>
        /// Обработчик элемента очереди
        /// </summary>
        /// <param name="item">Элемент очереди</param>
        void Process(T4 item);
    }

    /// <summary>
    /// Обработчик заданий
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="T3"></typeparam>
    /// <typeparam name="T4"></typeparam>
    /// <typeparam name="T5"></typeparam>
    public interface IAQueueItemProcessor<T, T2, T3, T4, T5> : IAQueueItemProcessor<T, T2, T3, T4>
    {
        /// <summary>
        /// Обработка задания в очереди
        /// </summary>
        /// <param name="item">Объект очереди</param>
        void Enqueue(T5 item);
        /// <summary>
        /// Обработчик элемента очереди
        /// </summary>
        /// <param name="item">Элемент очереди</param>
        void Process(T5 item);
    }

    /// <summary>
    /// Обработчик заданий
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="T3"></typeparam>
    /// <typeparam name="T4"></typeparam>
    /// <typeparam name="T5"></typeparam>
    /// <typeparam name="T6"></typeparam>
    public interface IAQueueItemProcessor<T, T2, T3, T4, T5, T6> : IAQueueItemProcessor<T, T2, T3, T4, T5>
    {
        /// <summary>
        /// Обработка задания в очереди
        /// </summary>
        /// <param name="item">Объект очереди</param>
        void Enqueue(T6 item);
        /// <summary>
        /// Обработчик элемента очереди
        /// </summary>
        /// <param name="item">Элемент очереди</param>
        void Process(T6 item);
    }

    /// <summary>
    /// Обработчик заданий
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="T3"></typeparam>
    /// <typeparam name="T4"></typeparam>
    /// <typeparam name="T5"></typeparam>
    /// <typeparam name="T6"></typeparam>
    /// <typeparam name="T7"></typeparam>
    public interface IAQueueItemProcessor<T, T2, T3, T4, T5, T6, T7> : IAQueueItemProcessor<T, T2, T3, T4, T5, T6>
    {
        /// <summary>
        /// Обработка задания в очереди
        /// </summary>
        /// <param name="item">Объект очереди</param>
        void Enqueue(T7 item);
        /// <summary>
        /// Обработчик элемента очереди
        /// </summary>
        /// <param name="item">Элемент очереди</param>
        void Process(T7 item);
    }

    /// <summary>
    /// Обработчик заданий
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="T3"></typeparam>
    /// <typeparam name="T4"></typeparam>
    /// <typeparam name="T5"></typeparam>
    /// <typeparam name="T6"></typeparam>
    /// <typeparam name="T7"></typeparam>
    /// <typeparam name="T8"></typeparam>
    public interface IAQueueItemProcessor<T, T2, T3, T4, T5, T6, T7, T8> : IAQueueItemProcessor<T, T2, T3, T4, T5, T6, T7>
    {
        /// <summary>
        /// Обработка задания в очереди
        /// </summary>
        /// <param name="item">Объект очереди</param>
        void Enqueue(T8 item);
        /// <summary>
        /// Обработчик элемента очереди
        /// </summary>
        /// <param name="item">Элемент очереди</param>
        void Process(T8 item);
    }
}
