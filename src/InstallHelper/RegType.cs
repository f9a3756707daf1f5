namespace InstallHelper
{
    /// <summary>
    /// The registry places an Office add-in is registered in.
    /// </summary>
    public enum RegType
    {
        AddIns,
        Inclusion,
        SolutionMetadata,
        Solutions,
        Uninstall,
    }

    /// <summary>
    /// What GetRegistryKey opens a key for.
    /// </summary>
    public enum AccessType
    {
        Get,
        Set,
        Delete,
    }
}
