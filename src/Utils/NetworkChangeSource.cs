namespace Presentation.Utils
{
    /// <summary>
    /// POS network checks
    /// </summary>
    public enum NetworkChangeSource
    {
        /// <summary>
        /// Connection to network checks as the POS currently does
        /// </summary>
        NetworkConnection,
        /// <summary>
        /// Checks if mobile device can connect to Omniservice server 
        /// and is valid. Requires NetworkConnection to be connected
        /// </summary>
        ServerConnection
    }
}
