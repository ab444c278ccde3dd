public static class SoldanexStr
{
    // null prints as "null".
    public static string TryTo( object obj )
    {
        return obj == null ? "null" : obj.ToString();
    }
}
