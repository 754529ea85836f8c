// Stands in for the ads service, which is not rebuilt: after Initialize an ad is ready, and Show
// ends it at once with result. A test's own call may set result or ready.
namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool ready;
		public static ShowResult result = ShowResult.Finished;

		public static bool isSupported = true;

		// In test mode, test ads are always ready.
		public static void Initialize(string _gameId, bool _testMode) {
			ready = true;
		}

		public static bool IsReady(string _placementId = null) {
			return ready;
		}

		public static void Show(ShowOptions _options) {
			_options.resultCallback(result);
		}

		public static void Show(string _placementId, ShowOptions _options) {
			Show(_options);
		}
	}
}
