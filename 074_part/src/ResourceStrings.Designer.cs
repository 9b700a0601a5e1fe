using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
public sealed class ResourceStrings
{
	internal static ResourceManager ResourceManager
	{
		get
		{
			if (resourceManager == null)
			{
				resourceManager = new ResourceManager(typeof(ResourceStrings));
			}
			return resourceManager;
		}
	}

	private static ResourceManager resourceManager;

	private static CultureInfo resourceCulture;
}
