/*
 * Spins spinPan around Z endlessly, one relative -360 degree turn per two seconds, because each
 * tween's completion starts the next one; clicking opens the daily spin popup unless another popup
 * is showing.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using DorteRia.Global;

public class WS_DailySpinButton : MonoBehaviour
{
	public GameObject spinPan;

	// Use this for initialization
	void Start ()
	{
		freeSpinButton();
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

	public void buttonClick()
	{
		if (GlobalVariable.c_gv.bShowPopup) {
			return;
		}

		POPUP_DEFINE.POPUP_MANAGER.Add(POPUP_DEFINE.POPUP_DAILYSPIN);
	}
			
	
	private void freeSpinButton()
	{
		HOTween.To(spinPan.transform, 2.0f, new TweenParms().Prop("rotation", new Vector3(0, 0, -360), true).Ease(EaseType.Linear).OnComplete(freeSpinButton));
	}
}
