// Stand-in for the Prime31 Google Play billing plugin: a product on sale and its price.
public class GoogleSkuInfo {

	public string productId { get; set; }
	public string price { get; set; }

	public override string ToString ()
	{
		return "GoogleSkuInfo " + productId + " " + price;
	}
}
