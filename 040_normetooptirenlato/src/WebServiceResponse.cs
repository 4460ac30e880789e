/*
 * Wraps a response: API version, paging set, untyped data and error.
 */
namespace normeto.opti.renlato
{
    public class WebServiceResponse
    {
        public string apiVersion;
        public ResultSet resultSet;
        public object data;
        public ErrorMessage error;
    }
}
