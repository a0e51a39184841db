/// <summary>
/// PlayerPrefs keys shared with the ads and achievements scripts.
/// </summary>
public static class MyGamePrefs
{
	public const string Unlckd_Levels = "UnlockedLevel";
	public const string Unlckd_Bows = "UnlockedBows";
	public const string Is_Rated = "IsRated";
	public const string Is_Shared = "IsShared";
}
