namespace CS_Classification_Interoperability
{
    /// <summary>
    /// Stand-in for the class that the product's build used to hide its own strings. By the
    /// owner's rule those strings are not decoded, guessed or written here: GetString returns the
    /// id as text, so hidden captions show their number and hidden attribute names are numbers.
    /// </summary>
    public static class StringResolver
    {
        public static string GetString(int id)
        {
            return id.ToString();
        }
    }
}
