using System.Collections;
using UnityEngine;

/// <summary>
/// Hands out the profile pictures of users by uid. There is no picture service here, so every
/// request is answered with null (no picture) in the next frame, as a download would be.
/// tmpTarget is the game state the last request was made in; callers drop pictures that
/// arrive after it has changed.
/// </summary>
public class WS_BufferManager : MonoBehaviour
{
	public delegate void ResponseImgDelegate(Texture2D img);

	public static WS_BufferManager instance;

	public int tmpTarget;

	void Awake()
	{
		instance = this;
	}

	public void GetImage(string uid, ResponseImgDelegate callback)
	{
		tmpTarget = GlobalVariable.c_gv.iGameState;
		StartCoroutine(ReturnImage(callback));
	}

	private IEnumerator ReturnImage(ResponseImgDelegate callback)
	{
		yield return null;
		callback(null);
	}
}
