namespace Fennorix.Sharepoint.WebParts.BusinessLayer
{
    /// <summary>
    /// An action of a view's item menu: its text and the client function it runs.
    /// </summary>
    public class CustomAction
    {
        public CustomAction(string text, string clientFunction)
        {
            Text = text;
            ClientFunction = clientFunction;
        }

        public string Text { get; }

        public string ClientFunction { get; }
    }
}
