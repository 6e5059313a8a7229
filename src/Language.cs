/// <summary>
/// auto is zero, the value an unset Language field holds.
/// </summary>
public enum Language
{
	auto,
	eng,
	rus,
	fra
}
