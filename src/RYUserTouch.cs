/*
 * Turns the primary mouse button, with touches simulated as mouse input, into world-space pointer
 * events for GameEventManager. Each frame Update ignores input while the simple dialogue is shown,
 * touch is disabled, or the initial load animation runs, and otherwise reports a press, a release
 * or a held drag.
 */
using UnityEngine;

public class RYUserTouch : MonoBehaviour {
	
	/// <summary>
	/// Set on a reported press and cleared on release, so drag events follow only a press this
	/// component reported.
	/// </summary>
	bool held = false;
	
	void Start(){
		Input.simulateMouseWithTouches = true;
	}
	
	
	void pointerDown(Vector2 pos) {
		// The screen position is given z 0 before conversion through the main camera.
		Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
		GameEventManager.Instance.onEventPointerDown(position);
	}
	
	void pointerUp(Vector2 pos) {
		Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
		GameEventManager.Instance.onEventPointerUp(position);
	}
	
	void pointerEnter(Vector2 pos) {
		Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
		GameEventManager.Instance.onEventPointerEnter(position);
	}
	
	void Update () {
		if(RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf)return;
		if(RYGamePlayer.SharedInstance().m_disableTouch || RYGamePlayer.SharedInstance().m_InitialLoadAnimation) return;
		if (Input.GetMouseButtonDown(0)) {
			held = true;
			pointerDown(Input.mousePosition);
		} else if (Input.GetMouseButtonUp(0)) {
			held = false;
			pointerUp(Input.mousePosition);
		} else if (Input.GetMouseButton(0) && held) {
			pointerEnter(Input.mousePosition);
		}
	}
}
