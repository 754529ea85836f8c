/// <summary>
/// The game's model. Nothing in the game removes ads, so they stay enabled.
/// </summary>
public class Model {
	private static Model instance;

	public static Model Instance {
		get {
			if (instance == null) {
				instance = new Model();
			}
			return instance;
		}
	}

	public bool IsAdsEnabled() {
		return true;
	}
}
