namespace SYMETRO.Social
{
    /// <summary>
    /// Maps the game's own achievement or leaderboard id to the id the social platform knows.
    /// </summary>
    public interface IPlatformIdMapping
    {
        string MapId(string id);
    }
}
