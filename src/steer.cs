/*
 * The on-screen steering wheel. Dragging turns it about its centre, counter-clockwise being left and
 * positive as ok_kontrol's left button, and wheelAngle follows the turned angle within -500..500.
 * On release it returns to 0 at 900 a second, as ok_kontrol's buttons do. The image shows the angle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class steer : MonoBehaviour, IBeginDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler {

	public static float wheelAngle;

	private float lastAngle;
	private bool released;

	void Update () {
		if (released) {
			if (wheelAngle > 0) {
				wheelAngle = Mathf.Clamp (wheelAngle - Time.deltaTime * 900, 0, 500);
			} else {
				wheelAngle = Mathf.Clamp (wheelAngle + Time.deltaTime * 900, -500, 0);
			}
			released = wheelAngle != 0;
		}
		transform.eulerAngles = new Vector3 (0, 0, wheelAngle);
	}

	// Unity sends OnPointerUp only to an object that handles OnPointerDown. Touching the wheel
	// holds it where it is.
	public void OnPointerDown (PointerEventData eventData) {
		released = false;
	}

	public void OnBeginDrag (PointerEventData eventData) {
		lastAngle = PointerAngle (eventData);
	}

	public void OnDrag (PointerEventData eventData) {
		float angle = PointerAngle (eventData);
		float delta = angle - lastAngle;
		// Across the seam at 180 degrees the shorter way round is taken.
		if (delta > 180) {
			delta -= 360;
		} else if (delta < -180) {
			delta += 360;
		}
		wheelAngle = Mathf.Clamp (wheelAngle + delta, -500, 500);
		lastAngle = angle;
	}

	public void OnPointerUp (PointerEventData eventData) {
		released = true;
	}

	private float PointerAngle (PointerEventData eventData) {
		Vector2 d = eventData.position - new Vector2 (transform.position.x, transform.position.y);
		return Mathf.Atan2 (d.y, d.x) * Mathf.Rad2Deg;
	}
}
