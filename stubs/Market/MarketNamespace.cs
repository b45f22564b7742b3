// Stand-in for the Beloid market account plugin's namespace com.beloid.plugins.Market, which ShopBase.cs
// imports but takes nothing from; a namespace only exists for another assembly when it holds a type.
namespace com.beloid.plugins.Market
{
	internal static class MarketNamespace
	{
	}
}
