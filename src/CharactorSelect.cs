public class CharactorSelect
{
    /// <summary>
    /// The character of the next run.
    /// </summary>
    public static string selectedCharactor = Common.Define.CHARACTOR_NAMES[0];
}
