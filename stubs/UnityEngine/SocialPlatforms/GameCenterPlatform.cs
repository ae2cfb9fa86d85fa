// Stand-in for Unity's GameCenterPlatform (engine not available here): the game's files name its
// namespace in a using but call nothing in it, so the class is an empty shell.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform { }
}
