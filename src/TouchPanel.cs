/*
 * Feeds pointer positions to the ScratchTracker singleton, sending true on press and the default
 * flag on drag. Each press is also logged as a fraction of the screen size. Calls are skipped
 * while no tracker instance exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
 
public class TouchPanel : MonoBehaviour, IEventSystemHandler, IPointerDownHandler, IBeginDragHandler, IDragHandler {

	public void OnPointerDown (PointerEventData data) {
		Debug.Log (data.position.x / Screen.width + " - " + data.position.y / Screen.height);
		if (ScratchTracker.instance) {
			ScratchTracker.instance.Scratch (data.position, true);
		}
	}

	public void OnBeginDrag (PointerEventData data) {
		if (ScratchTracker.instance) {
			ScratchTracker.instance.Scratch (data.position);
		}
	}

	public void OnDrag (PointerEventData data) {
		if (ScratchTracker.instance) {
			ScratchTracker.instance.Scratch (data.position);
		}
	}
}
