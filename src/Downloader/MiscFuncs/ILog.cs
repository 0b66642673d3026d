namespace Downloader.MiscFuncs
{
    public interface ILog
    {
        void writeLine(string message);
    }

    /// <summary>
    /// A log that drops every line.
    /// </summary>
    public class EmptyLogger : ILog
    {
        public void writeLine(string message)
        {
        }
    }
}
