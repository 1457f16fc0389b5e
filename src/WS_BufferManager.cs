using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the profile pictures of users by uid. A picture is asked of Facebook once and kept
/// by uid; a later request for that uid is answered from the buffer, and requests made while it
/// is on its way are answered with it when it arrives. tmpTarget is the game state the last
/// request was made in; callers drop pictures that arrive after it has changed.
/// </summary>
public class WS_BufferManager : MonoBehaviour
{
	public delegate void ResponseImgDelegate(Texture2D img);

	public static WS_BufferManager instance;

	public int tmpTarget;

	private Dictionary<string, Texture2D> _pictures = new Dictionary<string, Texture2D>();
	private Dictionary<string, ResponseImgDelegate> _waiting = new Dictionary<string, ResponseImgDelegate>();

	void Awake()
	{
		instance = this;
	}

	public void GetImage(string uid, ResponseImgDelegate callback)
	{
		tmpTarget = GlobalVariable.c_gv.iGameState;

		Texture2D picture;
		if(_pictures.TryGetValue(uid, out picture))
		{
			callback(picture);
			return;
		}
		if(_waiting.ContainsKey(uid))
		{
			_waiting[uid] += callback;
			return;
		}
		_waiting[uid] = callback;

		FB.API(uid + "/picture?type=square", delegate(FBResult result)
		{
			// A failed request keeps nothing, so the next one asks again.
			if(result.Texture != null)
			{
				_pictures[uid] = result.Texture;
			}
			ResponseImgDelegate waiting = _waiting[uid];
			_waiting.Remove(uid);
			waiting(result.Texture);
		});
	}
}
