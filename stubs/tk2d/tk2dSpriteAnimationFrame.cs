// Stand-in for 2D Toolkit's animation frame: the event text sent when the frame is shown.
public class tk2dSpriteAnimationFrame {

	public string eventInfo = "";
}
