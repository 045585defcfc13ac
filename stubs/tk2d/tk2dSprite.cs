// Stand-in for 2D Toolkit's sprite: a sprite id picked from its list of names, a colour, and bounds
// taken from its size and the transform.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour {

	public string[] spriteNames = new string[0];
	public int spriteId;
	public Color color = Color.white;
	// Size before the transform's scale, in world units.
	public Vector2 size = Vector2.one;

	public int GetSpriteIdByName (string name)
	{
		return Array.IndexOf (spriteNames, name);
	}

	public Bounds GetBounds ()
	{
		Vector3 s = transform.lossyScale;
		return new Bounds (transform.position, new Vector3 (size.x * s.x, size.y * s.y, 0));
	}

	public static GameObject CreateFromTexture (Texture texture, tk2dSpriteCollectionSize size, Rect rect, Vector2 anchor)
	{
		GameObject go = new GameObject ("Sprite");
		go.AddComponent<tk2dSprite> ().size = new Vector2 (rect.width, rect.height) / size.pixelsPerMeter;
		return go;
	}
}
