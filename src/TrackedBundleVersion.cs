/// <summary>
/// The game's version as reported to analytics.
/// </summary>
public class TrackedBundleVersion
{
    public readonly TrackedBundleVersionInfo current = new TrackedBundleVersionInfo("1.0");
}
