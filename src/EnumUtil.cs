/// <summary>
/// Casts an int to enum T; a value with no named member still converts.
/// </summary>
public static class EnumUtil
{
	public static T IntToEnum<T>(int value)
	{
		return (T)System.Enum.ToObject(typeof(T), value);
	}
}
