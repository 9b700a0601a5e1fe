namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// Connector names that steps leave through besides the standard ones.
    /// </summary>
    public static class StepExecutionConstants
    {
        public const string XSL_TRANSFORMATION_SUCCEDED = "_XslTransformationSucceded";

        public const string XSL_TRANSFORMATION_FAILED = "_XslTransformationFailed";
    }
}
