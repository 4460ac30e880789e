/*
 * Plain holder for a coded value's identifier, text and coding system, plus alternate ones.
 */
namespace CYDERO
{
    public class CodedEntry
    {
        public string identifier;
        public string text;
        public string nameOfCodingSystem;
        public string alternateIdentifier;
        public string alternateText;
        public string nameOfAlternateCodingSystem;
    }
}
