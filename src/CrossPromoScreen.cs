using UnityEngine;

/// <summary>
/// The cross-promo screen; Close is its close button's handler.
/// </summary>
public class CrossPromoScreen : MonoBehaviour {
	private System.Action m_onClose;

	public void Initialize(System.Action _onClose) {
		m_onClose = _onClose;
	}

	public void Close() {
		m_onClose();
		Destroy(gameObject);
	}
}
