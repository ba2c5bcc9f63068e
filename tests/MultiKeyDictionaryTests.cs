/*
 * Checks that reading a missing first key creates an empty inner dictionary, while ContainsKey
 * only reports keys and adds none.
 */
using Xunit;

public class MultiKeyDictionaryTests
{
    [Fact]
    public void ReadingAMissingKeyAddsItButContainsKeyNeverDoes()
    {
        MultiKeyDictionary<string, int, string> dictionary = new MultiKeyDictionary<string, int, string>();
        Assert.False(dictionary.ContainsKey("a", 1));
        Assert.False(dictionary.ContainsKey("a"));

        dictionary["a"][1] = "one";
        Assert.Equal("one", dictionary["a"][1]);
        Assert.True(dictionary.ContainsKey("a", 1));
        Assert.False(dictionary.ContainsKey("a", 2));

        // Reading "b" adds it with an empty inner dictionary, so ContainsKey then finds it.
        Assert.Empty(dictionary["b"]);
        Assert.True(dictionary.ContainsKey("b"));
    }
}
