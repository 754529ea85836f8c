/// <summary>
/// Counts time up to duration; Update answers true once the count has reached it.
/// </summary>
public class Timer {
	public float duration;
	private float m_time;

	public Timer(float _duration) {
		duration = _duration;
	}

	public bool Update(float _deltaTime) {
		m_time += _deltaTime;
		return m_time >= duration;
	}

	public void Reset() {
		m_time = 0;
	}
}
