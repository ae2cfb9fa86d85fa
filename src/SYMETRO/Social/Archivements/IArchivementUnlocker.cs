namespace SYMETRO.Social.Archivements
{
    /// <summary>
    /// Unlocks an achievement, or reports its progress, on the active social platform.
    /// </summary>
    public interface IArchivementUnlocker
    {
    }
}
