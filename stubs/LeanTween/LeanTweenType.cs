// Stand-in for the LeanTween tweening library: the ease curves the game uses.
public enum LeanTweenType {
	linear,
	easeOutExpo,
	easeInQuart,
	easeOutCubic
}
