/*
 * Request body that deleteFrame serializes: operation name, unique identifier and RFID tag.
 */
namespace normeto.opti.aims
{
    public class DeleteFrame
    {
        public string op { get; set; }
        public string crystal_unique_identifier { get; set; }
        public string rfid { get; set; }
    }
}
