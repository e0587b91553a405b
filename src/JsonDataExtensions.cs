using LitJson;

/// <summary>
/// Reads a saved value through LitJson's own explicit casts.
/// </summary>
public static class JsonDataExtensions
{
    public static bool ValueAsBoolean(this JsonData data)
    {
        return (bool)data;
    }

    public static int ValueAsInt(this JsonData data)
    {
        return (int)data;
    }
}
