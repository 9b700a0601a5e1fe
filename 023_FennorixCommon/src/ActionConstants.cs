namespace Fennorix.Common
{
    /// <summary>
    /// Names the Backend API's handlers and filters share: the request property that holds the id
    /// of the request's pipeline variables, and the query parameter of a guest-task token.
    /// </summary>
    public static class ActionConstants
    {
        public const string BusinessActionPipelineVariablesKey = "BusinessActionPipelineVariables";

        public const string QueryTokenParameterName = "token";
    }
}
