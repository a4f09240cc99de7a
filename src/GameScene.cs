public enum GameScene {
	Start,
	MainGame,
	UIPanel,
	Tutorials
}
