namespace CaldeVan.Data
{
    /// <summary>
    /// A dictionary web service that looks a word up. A word it can't find gives null.
    /// </summary>
    public interface IDictionaryCheck
    {
        DictionaryEntry CheckWord(string Word);
    }
}
