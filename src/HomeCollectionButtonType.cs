/// <summary>
/// Five button kinds; as declared, their values run from 0 to 4.
/// </summary>
public enum HomeCollectionButtonType
{
	BUTTON_TYPE_1,
	BUTTON_TYPE_2,
	BUTTON_TYPE_3,
	BUTTON_TYPE_4,
	BUTTON_TYPE_5
}
