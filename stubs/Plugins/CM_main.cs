// Stand-in for the cross-promotion ad SDK's component (CM_main): it promotes one app, with a blank
// large icon (missing art) and that app's store address, for WS_XmotionPopUp to show and open.
using UnityEngine;

/// <summary>
/// Cross-promotion: the promoted app's large icon and its store address, shown by
/// WS_XmotionPopUp. Nothing is promoted when no icon is loaded.
/// </summary>
public class CM_main : MonoBehaviour
{
	public static CM_main instance;

	public Texture2D CM_LageIconIcon;
	public string TargetAppUrl = "https://play.google.com/store/apps/details?id=com.example.promotedapp";

	void Awake()
	{
		instance = this;
		CM_LageIconIcon = new Texture2D();
	}
}
