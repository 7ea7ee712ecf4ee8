/// <summary>
/// The pay functions that ExternalAndroidController.mmHandle can call on the Android side.
/// </summary>
public enum mmFunc
{
	mmPay
}
