/*
 * Holds the loading overlays and a loading illustration that fades in and out. instance returns
 * the scene's Loading, or creates one under the c_dontdestroy object if none exists.
 */
using UnityEngine;
using Holoville.HOTween;

public class Loading : MonoBehaviour
{
	private static Loading _instance;

	public static Loading instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<Loading>();
				
				if (_instance == null)
				{					
					GameObject obj = new GameObject("Loading");
					_instance = obj.AddComponent<Loading>();
					
					Transform parent = (FindObjectOfType(typeof(c_dontdestroy)) as c_dontdestroy).transform;
					obj.transform.SetParent(parent);
				}
			}
			
			return _instance;
		}		
	}
	
	public GameObject _Loading;
	public GameObject _Loading_k;
    public SpriteRenderer _loadingIllust;

   
	public void setObjet(bool isB)
	{
		_Loading.SetActive(isB);
	}
	
	public void setObjet_K(bool isB)
	{
		_Loading_k.SetActive(isB);
	}

	void Start ()
	{
		_Loading.SetActive(false);
		_Loading_k.SetActive(false);
	}

    public void ShowLoadingImage()
    {
        // If the image is already visible, returning avoids restarting the fade from transparent.
        if(_loadingIllust.gameObject.activeInHierarchy)
        {
            return;
        }

        _loadingIllust.gameObject.SetActive(true);

        // From tweens the color from alpha 0 back to its current value. The time-scale independent
        // update keeps it running while Time.timeScale is 0.
        HOTween.From(_loadingIllust, 0.5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.Linear).UpdateType(UpdateType.TimeScaleIndependentUpdate));
    }

    public void HideLoadingImage()
    {
        // Forcing opaque white first makes the one-second fade start from full alpha, even if the
        // fade-in was still running.
        _loadingIllust.color = Color.white;

        HOTween.To(_loadingIllust, 1.0f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.Linear).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(DisableLoadingImage));
    }

    public void DisableLoadingImage()
    {
        _loadingIllust.gameObject.SetActive(false);
        // Restoring white keeps the next fade-in's target opaque.
        _loadingIllust.color = Color.white;
    }
}
