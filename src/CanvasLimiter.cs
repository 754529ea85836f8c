/*
 * On start, narrows this RectTransform to the limitedWidth:limitedHeight aspect when the screen is
 * wider, and fills the two side gaps with black Image bars under the same parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasLimiter : MonoBehaviour {
	public int limitedWidth = 1920;
	public int limitedHeight = 1080;
	private float m_blackBarWidth;
	// Use this for initialization
	private void Start () {
		float aspect = (float)limitedWidth / limitedHeight;
		float screenAspect = (float)Screen.width / Screen.height;

		// Only wider screens are handled; on other screens nothing changes and GetBlackbarWidth
		// returns 0. Example: with the 1920x1080 limit and a 2400x1080 rect, newWidth is 1920 and
		// each bar is 240 wide.
		if (screenAspect > aspect)
		{
			RectTransform rt = GetComponent<RectTransform>();
			float originalWidth = rt.rect.width;
			float originalHeight = rt.rect.height;

			float newWidth = originalHeight * aspect;

			m_blackBarWidth = (originalWidth - newWidth) * 0.5f;
			rt.offsetMin = new Vector2(m_blackBarWidth, 0);
			rt.offsetMax = new Vector2(-m_blackBarWidth, 0);

			AddLeftBlackBar (newWidth, originalHeight, m_blackBarWidth);
			AddRightBlackBar (newWidth, originalHeight, m_blackBarWidth);
		}
	}

	public float GetBlackbarWidth () {
		return m_blackBarWidth;
	}

	private void AddLeftBlackBar (float _width, float _height, float _barWidth) {
		GameObject go = new GameObject ("blackbar_left");
		Image im = go.AddComponent<Image>();
		im.color = Color.black;
		go.transform.SetParent(transform.parent);
		go.transform.localScale = Vector3.one;
		RectTransform rt = go.GetComponent<RectTransform>();
		// The offsets are taken from the new RectTransform's default centred anchors, so the bar
		// runs from the content's left edge outward by the bar width.
		rt.offsetMax = new Vector2(-(_width * 0.5f), (_height * 0.5f));
		rt.offsetMin = new Vector2(-(_width * 0.5f) - _barWidth, -(_height * 0.5f));
	}

	private void AddRightBlackBar (float _width, float _height, float _barWidth) {
		GameObject go = new GameObject ("blackbar_right");
		Image im = go.AddComponent<Image>();
		im.color = Color.black;
		go.transform.SetParent(transform.parent);
		go.transform.localScale = Vector3.one;
		RectTransform rt = go.GetComponent<RectTransform>();
		rt.offsetMax = new Vector2(_width * 0.5f + _barWidth, (_height * 0.5f));
		rt.offsetMin = new Vector2(_width * 0.5f, -(_height * 0.5f));
	}
}
