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
    /// <summary>
    /// No getText is declared here, unlike UNO's XTextDocument, which returns the document's text.
    /// </summary>
    public interface XTextDocument : unoidl.com.sun.star.lang.XComponent
    {
    }
}

namespace unoidl.com.sun.star.uno
{
    public interface XInterface
    {
    }

    public interface XComponentContext : XInterface
    {
        unoidl.com.sun.star.lang.XMultiComponentFactory getServiceManager();
    }
}

namespace unoidl.com.sun.star.lang
{
    public interface XMultiServiceFactory : unoidl.com.sun.star.uno.XInterface
    {
        unoidl.com.sun.star.uno.XInterface createInstance(string aServiceSpecifier);
    }

    /// <summary>
    /// No members are declared here, while UNO's XMultiComponentFactory offers
    /// createInstanceWithContext and getAvailableServiceNames.
    /// </summary>
    public interface XMultiComponentFactory : unoidl.com.sun.star.uno.XInterface
    {
    }

    public interface XSingleServiceFactory : unoidl.com.sun.star.uno.XInterface
    {
        unoidl.com.sun.star.uno.XInterface createInstance();
    }
}

namespace unoidl.com.sun.star.beans
{
    public class NamedValue
    {
        public string Name;
        public global::uno.Any Value;

        public NamedValue() { }

        public NamedValue(string Name, global::uno.Any Value)
        {
            this.Name = Name;
            this.Value = Value;
        }
    }

    public class PropertyValue
    {
        public string Name;
        public global::uno.Any Value;
    }

    public interface XPropertySet : unoidl.com.sun.star.uno.XInterface
    {
        void setPropertyValue(string aPropertyName, global::uno.Any aValue);
    }
}

namespace unoidl.com.sun.star.task
{
    public interface XJob : unoidl.com.sun.star.uno.XInterface
    {
        global::uno.Any execute(unoidl.com.sun.star.beans.NamedValue[] Arguments);
    }
}

namespace unoidl.com.sun.star.frame
{
    public interface XDesktop : unoidl.com.sun.star.uno.XInterface
    {
        bool terminate();
    }

    public interface XStorable : unoidl.com.sun.star.uno.XInterface
    {
        void store();
        void storeAsURL(string sURL, unoidl.com.sun.star.beans.PropertyValue[] lArguments);
    }

    public interface XModel : unoidl.com.sun.star.uno.XInterface
    {
        unoidl.com.sun.star.beans.PropertyValue[] getArgs();
    }
}

namespace unoidl.com.sun.star.sdb
{
    public interface XDatabaseRegistrations : unoidl.com.sun.star.uno.XInterface
    {
        string[] getRegistrationNames();
        void registerDatabaseLocation(string Name, string Location);
        void revokeDatabaseLocation(string Name);
    }

    public interface XOfficeDatabaseDocument : unoidl.com.sun.star.uno.XInterface
    {
    }

    public interface XDocumentDataSource : unoidl.com.sun.star.uno.XInterface
    {
        XOfficeDatabaseDocument DatabaseDocument { get; }
    }
}

namespace unoidl.com.sun.star.text
{
    public interface XTextRange : unoidl.com.sun.star.uno.XInterface
    {
    }

    public interface XTextCursor : XTextRange
    {
    }

    public interface XSimpleText : XTextRange
    {
        void insertString(XTextRange xRange, string aString, bool bAbsorb);
        void insertControlCharacter(XTextRange xRange, short nControlCharacter, bool bAbsorb);
    }

    public interface XTextTable : unoidl.com.sun.star.uno.XInterface
    {
        unoidl.com.sun.star.uno.XInterface getCellByName(string aCellName);
    }

    public static class ControlCharacter
    {
        public const short PARAGRAPH_BREAK = 0;
    }
}

namespace uno
{
    /// <summary>A UNO value: its type and the value.</summary>
    public struct Any
    {
        public System.Type Type { get; }
        public object Value { get; }

        public Any(object value)
        {
            Value = value;
            Type = value == null ? typeof(void) : value.GetType();
        }

        public Any(System.Type type, object value)
        {
            Type = type;
            Value = value;
        }
    }
}

namespace uno.util
{
    public static class Bootstrap
    {
        /// <summary>
        /// Starts the office process and connects to it. No office installation is here, so this
        /// fails the way bootstrapping does on a machine without one.
        /// </summary>
        public static unoidl.com.sun.star.uno.XComponentContext bootstrap()
        {
            throw new System.Exception("no office installation found");
        }
    }
}
