// Stand-in for the Android plugin packages the game imports (the Prime31 plugins and Google services); the plugin classes themselves are in Plugins/.
//
// The plugin classes the game calls (PlayGameServices, GoogleIAB, GoogleIABManager, NativeDialogs,
// GooglePlayDownloader, FlurryAndroid, ...) are in the global namespace, because several callers use
// them without importing any plugin namespace. The game still imports the namespaces Prime31 and
// prime31 in 16 files, but uses nothing from them; each holds one empty marker class only so that
// those using directives resolve.

namespace Prime31
{
	/// <summary>Marks the namespace Prime31 as present; it has no behaviour.</summary>
	public static class Prime31Namespace
	{
	}
}

namespace prime31
{
	/// <summary>Marks the namespace prime31 as present; it has no behaviour.</summary>
	public static class prime31Namespace
	{
	}
}
