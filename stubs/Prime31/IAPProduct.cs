// Stands in for Prime31's IAP Combo class IAPProduct (one product of the store's catalogue).
public class IAPProduct
{
	public string productId;
	public string title;
	public string price;

	public IAPProduct(string productId, string title, string price)
	{
		this.productId = productId;
		this.title = title;
		this.price = price;
	}

	public override string ToString()
	{
		return "<IAPProduct> productId: " + productId + ", title: " + title + ", price: " + price;
	}
}
