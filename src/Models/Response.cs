namespace LanroMex.Models
{
    /// <summary>
    /// JSON envelope returned by the approval handlers: carries the business layer's result (a status message).
    /// </summary>
    public class Response<T>
    {
        public Response(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
