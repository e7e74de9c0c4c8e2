namespace BrideTo.Core
{
    /// <summary>
    /// One piece of session output, handed to the session with the task that wrote it
    /// (SessToApl.OnOutput).
    /// </summary>
    public class AplOutput
    {
        public string Text { get; }

        public AplOutput(string text)
        {
            Text = text;
        }

        public override string ToString() => Text;
    }
}
