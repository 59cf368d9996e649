namespace LanroMex.Controllers.Base
{
    /// <summary>
    /// JSON envelope the payment saves return: the business layer's reply is in Data.
    /// </summary>
    public class Result<T>
    {
        public Result(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
