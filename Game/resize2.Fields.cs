using UnityEngine;

public partial class resize2 : MonoBehaviour {
	/// <summary>
	/// These are the same GUITextures that mobilecomm toggles. Scenes assigns both fields.
	/// </summary>
	public GUITexture gc;
	public GUITexture demo;
	private mobilecomm asuse;
	private GameDataScript gameData;
}
