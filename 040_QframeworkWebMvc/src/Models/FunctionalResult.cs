namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A value a functional call answers with, in the envelope the sites' scripts read.
    /// </summary>
    public class FunctionalResult<T>
    {
        public FunctionalResult(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
