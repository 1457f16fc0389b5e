// Stand-in for the EasyFont text mesh plug-in: holds the label text; nothing is drawn.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text = "";

	// Rebuilds the mesh in the real plug-in; there is no mesh here.
	public void RefreshMeshEditor()
	{
	}
}
