namespace BelneLin.AsyncQueue
{
    /// <summary>
    /// Делегат обработки элемента
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="item">Элемент очереди</param>
    public delegate void QueueItemDelegate<T>(T item);
}
