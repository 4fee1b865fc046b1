/// <summary>
/// PlayerPrefs key names. weaponUnlocked is a prefix: the key of weapon i is weaponUnlocked + i.
/// </summary>
public static class MyGameConstants
{
	public const string coins = "Coins";
	public const string levelsUnlocked = "LevelsUnlocked";
	public const string weaponUnlocked = "WeaponUnlocked";
	public const string removeAds = "RemoveAds";
	public const string noReload = "NoReload";
}
