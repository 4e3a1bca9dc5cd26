/// <summary>
/// The application's version, shown on the title screen.
/// </summary>
public static class BundleVersion {
	public static string version = "1.0.0";
}
