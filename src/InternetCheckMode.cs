/// <summary>
/// NONE is 0, so a field of this type starts as NONE.
/// </summary>
public enum InternetCheckMode
{
	NONE,
	IP,
	URL
}
