// Stand-in for the MoPub ads plugin: where a banner sits.
public enum MoPubAdPlacement {
	BOTTOM_CENTER
}
