// Stand-in for Standard Assets' cross-platform input: only the namespace, so the scripts' using compiles.
namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager { }
}
