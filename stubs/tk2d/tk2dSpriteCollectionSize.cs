// Stand-in for 2D Toolkit's sprite collection size: how many texture pixels make one world unit.
public class tk2dSpriteCollectionSize {

	public float pixelsPerMeter = 1f;

	public static tk2dSpriteCollectionSize PixelsPerMeter (float pixelsPerMeter)
	{
		tk2dSpriteCollectionSize s = new tk2dSpriteCollectionSize ();
		s.pixelsPerMeter = pixelsPerMeter;
		return s;
	}
}
