public enum GameState {
	Menu,
	Game
}

public delegate void OnStateChangeHandler();
