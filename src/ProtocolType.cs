/// <summary>
/// NONE adds no prefix in PathUtils.AddProtocolPrefix.
/// </summary>
public enum ProtocolType
{
	NONE,
	FILE,
	FTP,
	HTTP,
	HTTPS
}
