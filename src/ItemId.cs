/// <summary>
/// The items that can be bought; ExternalAndroidController maps each to its pay code.
/// </summary>
public enum ItemId
{
	item1,
	item2,
	item3
}
