/// <summary>
/// The game is lost once none of its survivors is alive.
/// </summary>
public class GameOverEvaluator {
    private GameSettings currentGame;

    public void SetCurrentGame(GameSettings game) {
        currentGame = game;
    }

    // Characters holds the living survivors only.
    public bool IsGameLost => currentGame.Characters.Length == 0;
}
