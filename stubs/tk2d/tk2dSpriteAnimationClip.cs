// Stand-in for 2D Toolkit's animation clip: named frames shown at a frame rate, once through.
public class tk2dSpriteAnimationClip {

	public string name;
	public float fps = 30f;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

	public tk2dSpriteAnimationFrame GetFrame (int frame)
	{
		return frames [frame];
	}
}
