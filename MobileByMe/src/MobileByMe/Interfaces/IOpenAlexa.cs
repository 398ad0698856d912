namespace MobileByMe.Interfaces
{
    /// <summary>
    /// Opens the Alexa app, or its store page when it is not installed.
    /// </summary>
    public interface IOpenAlexa
    {
        void Launch();
    }
}
