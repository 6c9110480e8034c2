/// <summary>
/// The APIConsts.gamestatus values the play loops compare with: RUN while the game runs, and
/// PLAYER_WIN, which PlayerController.Death sets when the game ends.
/// </summary>
public enum GameState
{
	RUN = 1,
	PLAYER_WIN = 5
}
