// Stand-in for Unity's UnityEngine.Assertions (engine not available here): the game's files name the
// namespace in a using but call nothing in it, so Assert is an empty shell.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}
