/*
 * Animates a face sprite through normal, blink and look states. Each state method swaps the sprite
 * and resets the one shared timer with a new duration. Update moves to the next state once the
 * timer's Update returns true.
 */
using UnityEngine;

public class Actor : MonoBehaviour {
	public SpriteRenderer m_faceRenderer;
	public Sprite spriteBlink;
	public Sprite spriteLook;
	public Sprite spriteNormal;

	private Timer m_blinkTimer = new Timer(1);
	private State m_state;
	private bool m_look;

	private enum State {
		NORMAL,
		BLINK,
		LOOK
	}

	private void Start() {
		Normal();
	}

	private void Update() {
		switch (m_state) {
		case State.BLINK:
			if (m_blinkTimer.Update(Time.deltaTime)) {
				// A finished blink goes back to whichever resting pose the last LookAtPlayer or
				// LookAway call chose.
				if (m_look) {
					Look();
				} else {
					Normal();
				}
			}
			break;

		case State.NORMAL:
			if (m_blinkTimer.Update(Time.deltaTime)) {
				Blink();
			}
			break;

		case State.LOOK:
			if (m_blinkTimer.Update(Time.deltaTime)) {
				Blink();
			}
			break;
		}
	}

	public void LookAtPlayer() {
		m_look = true;
		// A pose change always shows a 0.25 s blink first, and the chosen pose appears only when
		// that blink ends.
		Blink(0.25f);
	}

	public void LookAway() {
		m_look = false;
		Blink(0.25f);
	}

	private void Look() {
		m_state = State.LOOK;
		m_faceRenderer.sprite = spriteLook;
		m_faceRenderer.enabled = spriteLook != null;
		m_blinkTimer.duration = Random.Range(3f, 6f);
		m_blinkTimer.Reset();
	}

	private void Blink(float _blinkTime = 0) {
		m_state = State.BLINK;
		m_faceRenderer.sprite = spriteBlink;
		m_faceRenderer.enabled = spriteBlink != null;
		m_blinkTimer.duration = (_blinkTime == 0) ? 0.25f: _blinkTime;
		m_blinkTimer.Reset();
	}

	private void Normal() {
		m_state = State.NORMAL;
		m_faceRenderer.sprite = spriteNormal;
		m_faceRenderer.enabled = spriteNormal != null;
		m_blinkTimer.duration = Random.Range(3f, 6f);
		m_blinkTimer.Reset();
	}
}
