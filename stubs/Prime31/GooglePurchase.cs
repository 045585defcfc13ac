// Stand-in for the Prime31 Google Play billing plugin: an owned product.
public class GooglePurchase {

	public string productId { get; set; }

	public override string ToString ()
	{
		return "GooglePurchase " + productId;
	}
}
