// Stand-in for the Unity engine: UnityEngine.UI (Image, plain: holds the values set on it).
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public float fillAmount { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
	}
}
