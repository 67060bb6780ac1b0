namespace Melrivo.Core.Common
{
    /// <summary>
    /// Interface pour dictionnaire des strings du reporter. (Base)
    /// </summary>
    public interface ITextResx_Base_Provider
    {
        /// <summary>
        /// Returns the reporter text for the given code.
        /// </summary>
        string GetText(string code);
    }
}
