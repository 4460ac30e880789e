/*
 * Holds a pass/fail flag and a message, both set once by the constructor.
 */
namespace normeto.libs
{
    public class NORMETOWebResponse
    {
        public bool passed;
        public string message;
        public NORMETOWebResponse(bool _passed, string _message)
        {
            this.passed = _passed;
            this.message = _message;
        }

    }
}
