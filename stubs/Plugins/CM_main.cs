using UnityEngine;

/// <summary>
/// Cross-promotion: the promoted app's large icon and its store address, shown by
/// WS_XmotionPopUp. Nothing is promoted when no icon is loaded.
/// </summary>
public class CM_main : MonoBehaviour
{
	public static CM_main instance;

	public Texture2D CM_LageIconIcon;
	public string TargetAppUrl = string.Empty;

	void Awake()
	{
		instance = this;
	}
}
