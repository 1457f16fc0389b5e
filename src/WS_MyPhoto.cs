using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Parents the player's photo under a level object and tweens it between levels; the photo only
/// appears when logged in.
/// </summary>
public class WS_MyPhoto : MonoBehaviour 
{
    public GameObject MyImg;    // target img
    public GameObject Main;     // mask
    
    /// <summary>
    /// 자신의 사진 설정
    /// </summary>
    /// <param name="_target"></param>
    public void SetPhoto(GameObject _target)
    {
        if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
        {
            // The mask is reparented before the image request, so the loaded sprite ends up
            // wherever the target level is.
            Main.transform.parent = _target.transform;

            WS_BufferManager.instance.GetImage(DorteRia.Global.GlobalVariable.c_gv.myInfo.uid, SetImg);
        }
    }
    
    /// <summary>
    /// 다음 레벨로 넘어가기 위한 움직임 처리
    /// </summary>
    /// <param name="_Target"></param>
    public void MoveNextLevel(GameObject _Target)
    {
        HOTween.To(Main.transform, 0.5f, new TweenParms()
            .Prop("position", _Target.transform.position)
            .Ease(EaseType.Linear));
    }
    
    /// <summary>
    /// url 통해 불러온 이미지 설정
    /// </summary>
    /// <param name="img2D"> 사용자 이미지 </param>
    private void SetImg(Texture2D img2D)
    {
        if (img2D != null)
        {
            img2D.anisoLevel = 0;
            img2D.wrapMode = TextureWrapMode.Clamp;

            // The sprite is anchored at its centre, so a 100x80 texture gets anchor (50, 40).
            tk2dSpriteCollectionSize colSize = tk2dSpriteCollectionSize.ForTk2dCamera();
            Rect rect = new Rect(0, 0, img2D.width, img2D.height);
            Vector2 anchor = new Vector2(rect.width / 2f, rect.height / 2f);

            GameObject instance;
            instance = tk2dSprite.CreateFromTexture(img2D, colSize, rect, anchor);
            instance.GetComponent<tk2dSprite>().Collection.transform.parent = gameObject.transform;
            instance.transform.parent = this.gameObject.transform;
            instance.transform.localPosition = MyImg.transform.localPosition;
            instance.transform.localScale = new Vector3(0.92f, 0.92f, 0.92f);

            instance.layer = LayerMask.NameToLayer("Picture");

            // The placeholder is hidden only once a real texture arrives; a null texture shows the
            // placeholder instead.
            MyImg.SetActive(false);
        }
        else
        {
            MyImg.SetActive(true);
        }
    }

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
