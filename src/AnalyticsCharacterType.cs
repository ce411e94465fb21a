/// <summary>
/// Its member name, through ToString, ends each "PlayInScene:&lt;character&gt;" analytics event id.
/// </summary>
public enum AnalyticsCharacterType
{
	HOME,
	PENNY,
	ALISON,
	CLAIRE
}
