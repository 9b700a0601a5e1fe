namespace Qframework.Common
{
	/// <summary>
	/// Holds the process-wide tracer.
	/// </summary>
	public static class Tracer
	{
		public static ITracer Instance { get; } = new WindowsTracer();
	}
}
