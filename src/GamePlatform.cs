/// <summary>
/// PlatformManager treats every value but PC as mobile: ads, in-app sales, triple prices.
/// </summary>
public enum GamePlatform
{
	PC,
	Android,
	IOS
}
