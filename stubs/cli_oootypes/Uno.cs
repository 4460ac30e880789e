// Stand-in for the OpenOffice UNO CLI types: OpenOffice automation is a host program that is not here.
namespace unoidl.com.sun.star.lang
{
    public interface XComponent
    {
        void dispose();
    }
}

namespace unoidl.com.sun.star.text
{
    public interface XTextDocument : unoidl.com.sun.star.lang.XComponent
    {
    }
}
