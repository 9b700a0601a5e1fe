namespace Fennorix.BusinessLayer.Messages
{
    /// <summary>
    /// One value sent as a message's data (the system admin site's statistics give an error's text so).
    /// </summary>
    public class MessageWrapper<T>
    {
        public MessageWrapper(T message)
        {
            Message = message;
        }

        public T Message { get; set; }
    }
}
