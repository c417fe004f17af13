public class TrackedBundleVersionInfo
{
    public readonly string version;

    public TrackedBundleVersionInfo(string version)
    {
        this.version = version;
    }
}
