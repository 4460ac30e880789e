namespace normeto.libs.Canadian_Claim_Integrations.Objects.Ohip
{
    /// <summary>
    /// The response code element of a health card validation result; the code is kept as the element's text.
    /// </summary>
    [System.Serializable]
    public class responseID
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
}
