// Stands in for Prime31's GoogleSkuInfo (the store's details of one sku). No member is read.
namespace Prime31
{
	public class GoogleSkuInfo
	{
	}
}
