namespace LanroMex.Utilities
{
    /// <summary>
    /// Wraps a handler's result for a JSON reply: { Data: value }.
    /// </summary>
    public class JsonReturnClass<T>
    {
        public T Data { get; set; }

        public JsonReturnClass(T data)
        {
            Data = data;
        }
    }
}
