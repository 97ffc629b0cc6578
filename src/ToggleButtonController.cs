/*
 * Button that flips its toggled flag on each press and scales its child Icon between hidden and
 * full size to show that state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ToggleButtonController : ButtonController {

	public Sprite temp_icon;
	private Transform icon;

	public bool toggled;

	public override void Start () {
		
		base.Start ();
		icon = transform.FindChild ("Icon");	
		// The icon starts hidden whatever toggled holds at startup.
		icon.localScale = Vector3.zero;
	}

	public override void OnPointerDown (PointerEventData eventData) {

		if(!toggled){
			icon.DOScale (1f, animation_time_fast);
			toggled = true;
		}
		else {
			icon.DOScale (0f, animation_time_fast);
			toggled = false;
		}

	}


}
