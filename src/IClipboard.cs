/// <summary>
/// Text clipboard contract: SetText stores a string and GetText reads one back.
/// </summary>
public interface IClipboard
{
    void SetText(string text);
    string GetText();
}
