// Stand-in for the ads-purchase service: nothing is bought here, so Ads_purchase stays false.
// Only a test's own call sets it.
public class Elnovexlocal
{
	public static bool Ads_purchase;
}
