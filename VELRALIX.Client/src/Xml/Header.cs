namespace VELRALIX.Client.Xml
{
    using System.Xml.Serialization;

    /// <summary>
    /// Header of a received message, as the server sends it.
    /// </summary>
    [XmlRoot("Header")]
    public class Header
    {
        public string sender;

        public string fileName;

        public int isGuarantee;

        public string confirmKey;
    }
}
