using UnityEngine;

/// <summary>
/// Builds a sprite from tex and scales it to the size of this object's tk2dSprite, placed at the
/// same spot and moved by -1 on z.
/// </summary>
public class TextureTestScript : MonoBehaviour 
{
	public Texture2D tex;
	void Start () 
	{
		tk2dSprite spr = this.GetComponent<tk2dSprite>();
		
		Bounds spBounds = spr.GetBounds();
		
		float tarWidth = spBounds.size.x;
		float tarHeight = spBounds.size.y;
		
		// One pixel per unit and a (0,0) anchor make the new sprite's size equal its texture size.
		GameObject tempGO = tk2dSprite.CreateFromTexture(tex, tk2dSpriteCollectionSize.PixelsPerMeter(1), new Rect(0,0, tex.width,tex.height), new Vector2(0,0));
		tempGO.transform.position = transform.position;
		
		Bounds ogBounds = tempGO.GetComponent<tk2dSprite>().GetBounds();
		tempGO.transform.Translate(new Vector3(0, 0, -1));
		// The scale is the ratio of target size to built size: a target 2 wide over a 512-wide
		// texture gives 2 / 512, about 0.0039.
		tempGO.transform.localScale = new Vector3(tarWidth/ ogBounds.size.x,tarHeight/ ogBounds.size.y,1);
		
	}
	
	void Update () 
	{
				
	}
		


	
}
