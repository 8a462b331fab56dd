/// <summary>
/// The game's in-app products; allSkus follows the store's columns: no ads, unlock crocs, unlock
/// caves and levels.
/// </summary>
public class MTSInApps
{
	public static MTSInApps Instance = new MTSInApps();

	public string[] allSkus = { "noads", "unlockcrocs", "unlockcavesandlevels" };
}
