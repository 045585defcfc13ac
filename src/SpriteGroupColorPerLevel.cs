using UnityEngine;

/// <summary>
/// A set of sprites recoloured together per level.
/// </summary>
[System.Serializable]
public class SpriteGroupColorPerLevel{
	public tk2dSprite[] sprites;
	public Color[] colors;

	public void ApplyColorForLevel(int level){
		for(int i=0; i<sprites.Length;i++){
			// Levels are 1-based, so level 1 uses colors[0].
			sprites[i].color =  colors[level-1];
		}
	}
}
