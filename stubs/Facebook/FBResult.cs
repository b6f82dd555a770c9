// Stand-in for the Facebook SDK for Unity (FBResult): the text and error of an answer.
public class FBResult
{
    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }
}
