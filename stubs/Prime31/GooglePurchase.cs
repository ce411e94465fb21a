// Stands in for Prime31's GooglePurchase (one purchase that Google Play billing holds).
namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}
}
