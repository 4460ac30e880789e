/*
 * Defines three kiosk page button types that convert to and from a comma-separated text form, the
 * link record one of them holds, and a wrapper that pairs a sign-in module with XML. Each page
 * type has a constructor taking each field and a constructor that parses the string its
 * toTextStore override builds. Each variable-length value is written as its character count, a
 * comma, then the value, so a value may itself contain commas. The parser skips each value by its
 * count instead of searching for the next comma. All three parsers read the same opening sequence
 * of name, visuals JSON and index, so a string round-trips only if starterTextStoreString, which
 * each toTextStore uses to begin its string, writes that layout.
 */
using System.ComponentModel;
using normeto.opti.utilities;
using Newtonsoft.Json;
using System;

namespace normeto.libs
{
    #region 2nd Type of CCODS

    /// <summary>
    /// Holds three strings and a text size on top of the base name, visuals and index. All three
    /// strings must be non-null when toTextStore runs, because it reads their Length.
    /// </summary>
    [TypeConverter(typeof(KioskCustomButtonTypeConverter))]
    public class KioskPageJustText : KioskCustomButton
    {
        public string titleText;
        public string textboxText;
        public string buttonText;
        public float textSize;

        public KioskPageJustText(
            string _name,
            KioskButtonVisuals _bv,
            int _index,
            string _titleText,
            string _textboxText,
            string _buttonText,
            float _textSize)
            : base(_name, _bv, _index)
        {
            titleText = _titleText;
            textboxText = _textboxText;
            buttonText = _buttonText;
            textSize = _textSize;
        }

        /// <summary>
        /// Rebuilds an instance from a toTextStore string. For example, a string starting "4,Home,"
        /// has its first comma at position 1, so the count is 4 and name is the four characters
        /// from position 2. The next search then starts at 1+4+1 = 6, which is the comma right
        /// after the name. A malformed string throws from Int32.Parse, float.Parse or Substring.
        /// </summary>
        public KioskPageJustText(string textStore)
            : base(null, null, -1)
        {
            int nextIndex = textStore.IndexOf(',');
            int lengthOfToParse = Int32.Parse(textStore.Substring(0, nextIndex));
            name = textStore.Substring(nextIndex + 1, lengthOfToParse);

            nextIndex = textStore.IndexOf(',', nextIndex + lengthOfToParse + 1);
            int endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            // The visuals are stored as a count-prefixed JSON string and turned back into an
            // object with Utilities.json2obj.
            bv = Utilities.json2obj<KioskButtonVisuals>(textStore.Substring(endIndex + 1, lengthOfToParse));

            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            // The index has no count prefix and runs up to the next comma.
            index = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));

            //title
            nextIndex = endIndex;
            // nextIndex already sits on the comma that ends the index, and that comma also comes
            // before the title's count, so no extra search is needed here as it is for the later
            // fields.
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            titleText = textStore.Substring(endIndex + 1, lengthOfToParse);

            //textbox
            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            // Searching from endIndex + length + 1 lands exactly on the comma after the previous
            // value, because IndexOf includes the start position in its search.
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            textboxText = textStore.Substring(endIndex + 1, lengthOfToParse);

            //button text
            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            buttonText = textStore.Substring(endIndex + 1, lengthOfToParse);

            //text size
            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            // The text size is the tail of the string with no count prefix, so it must stay the
            // last field written. Both float.Parse and float.ToString use the current culture, so
            // reading and writing must happen under the same culture.
            textSize = float.Parse(textStore.Substring(nextIndex + 1));

        }

        /// <summary>
        /// Appends the three strings as count,value, pairs in the order the string constructor
        /// reads them. It ends with the text size and no trailing comma.
        /// </summary>
        public override string toTextStore()
        {
            System.Text.StringBuilder sb = starterTextStoreString();
            sb.Append(titleText.Length).Append(',').Append(titleText).Append(',');
            sb.Append(textboxText.Length).Append(',').Append(textboxText).Append(',');
            sb.Append(buttonText.Length).Append(',').Append(buttonText).Append(',');
            sb.Append(textSize.ToString());

            return sb.ToString();
        }
    }

    /// <summary>
    /// Same layout as KioskPageJustText, except it stores a text box string, a button caption and
    /// an image string in place of the title.
    /// </summary>
    [TypeConverter(typeof(KioskCustomButtonTypeConverter))]
    public class KioskPageJustImageAndText : KioskCustomButton
    {
        public string textboxText;
        public string buttonText;
        public string image;
        public float textSize;

        public KioskPageJustImageAndText(
            string _name,
            KioskButtonVisuals _bv,
            int _index,
            string _textboxText,
            string _buttonText,
            string _image,
            float _textSize)
            : base(_name, _bv, _index)
        {
            textboxText = _textboxText;
            buttonText = _buttonText;
            image = _image;
            textSize = _textSize;
        }

        /// <summary>
        /// Reads the shared prefix, then the text box, button text and image (each count-prefixed),
        /// then the trailing text size.
        /// </summary>
        public KioskPageJustImageAndText(string textStore)
            : base(null, null, -1)
        {
            int nextIndex = textStore.IndexOf(',');
            int lengthOfToParse = Int32.Parse(textStore.Substring(0, nextIndex));
            name = textStore.Substring(nextIndex + 1, lengthOfToParse);

            nextIndex = textStore.IndexOf(',', nextIndex + lengthOfToParse + 1);
            int endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            bv = Utilities.json2obj<KioskButtonVisuals>(textStore.Substring(endIndex + 1, lengthOfToParse));

            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            index = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));

            //textbox
            nextIndex = endIndex;
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            textboxText = textStore.Substring(endIndex + 1, lengthOfToParse);

            //button text
            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            buttonText = textStore.Substring(endIndex + 1, lengthOfToParse);

            //image
            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            image = textStore.Substring(endIndex + 1, lengthOfToParse);

            //text size
            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            textSize = float.Parse(textStore.Substring(nextIndex + 1));
        }

        public override string toTextStore()
        {
            System.Text.StringBuilder sb = starterTextStoreString();
            sb.Append(textboxText.Length).Append(',').Append(textboxText).Append(',');
            sb.Append(buttonText.Length).Append(',').Append(buttonText).Append(',');
            // A null image is written as a zero count and an empty value, so it parses back as an
            // empty string, not null.
            sb.Append(image != null? image.Length : (int)0).Append(',').Append(image != null ? image : "").Append(',');
            sb.Append(textSize.ToString());

            return sb.ToString();
        }
    }

    /// <summary>
    /// Adds a keyboard flag and an array of KioskLink. The links are stored as a count of links
    /// followed by each link as count-prefixed JSON.
    /// </summary>
    [TypeConverter(typeof(KioskCustomButtonTypeConverter))]
    public class KioskPageJustLinks : KioskCustomButton
    {
        public string titleText;
        public string textboxText;
        public string buttonText;
        public KioskLink[] links;
        public float textSize;
        public bool keyboard;

        public KioskPageJustLinks(
            string _name,
            KioskButtonVisuals _bv,
            int _index,
            string _titleText,
            string _textboxText,
            string _buttonText,
            KioskLink[] _links,
            float _textSize,
            bool _keyboard)
            : base(_name, _bv, _index)
        {
            titleText = _titleText;
            textboxText = _textboxText;
            buttonText = _buttonText;
            links = _links;
            textSize = _textSize;
            keyboard = _keyboard;
        }

        public KioskPageJustLinks(string textStore)
            : base(null, null, -1)
        {
            int nextIndex = textStore.IndexOf(',');
            int lengthOfToParse = Int32.Parse(textStore.Substring(0, nextIndex));
            name = textStore.Substring(nextIndex + 1, lengthOfToParse);

            nextIndex = textStore.IndexOf(',', nextIndex + lengthOfToParse + 1);
            int endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            bv = Utilities.json2obj<KioskButtonVisuals>(textStore.Substring(endIndex + 1, lengthOfToParse));

            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            index = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));

            nextIndex = endIndex;
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            // The keyboard flag comes straight after the index with no count prefix, which matches
            // toTextStore writing it before the title. StringBuilder writes it as True or False,
            // which bool.Parse accepts.
            keyboard = bool.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));

            //title
            nextIndex = endIndex;
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            titleText = textStore.Substring(endIndex + 1, lengthOfToParse);

            //textbox
            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            textboxText = textStore.Substring(endIndex + 1, lengthOfToParse);

            //button text
            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            buttonText = textStore.Substring(endIndex + 1, lengthOfToParse);

            //length of links
            nextIndex = textStore.IndexOf(',', endIndex + lengthOfToParse + 1);
            endIndex = textStore.IndexOf(',', nextIndex + 1);
            lengthOfToParse = Int32.Parse(textStore.Substring(nextIndex + 1, endIndex - nextIndex - 1));
            // Here the parsed number is the number of links, not a character length. A count of 0
            // gives an empty array, and the loop does not run.
            links = new KioskLink[lengthOfToParse];
            for(int i = 0; i < links.Length; i++)
            {
                // Each pass starts with endIndex on the comma before the link's character count
                // and ends with it on the comma after the link's JSON. For example, with endIndex
                // at 50 followed by "12,", the count comma is at 53, the JSON spans 54 to 65, and
                // endIndex becomes 53 + 12 + 1 = 66.
                nextIndex = textStore.IndexOf(',', endIndex + 1);
                int thisLinkLength = Int32.Parse(textStore.Substring(endIndex + 1, nextIndex - endIndex - 1));
                links[i] = Utilities.json2obj<KioskLink>(textStore.Substring(nextIndex + 1, thisLinkLength));
                endIndex = nextIndex + thisLinkLength + 1;
            }

            //text size
            textSize = float.Parse(textStore.Substring(endIndex + 1));
        }

        /// <summary>
        /// Writes the keyboard flag first, then the three strings, then the link count and each
        /// link converted with Utilities.obj2json. links must be non-null, even when it is empty.
        /// </summary>
        public override string toTextStore()
        {
            System.Text.StringBuilder sb = starterTextStoreString();
            sb.Append(keyboard).Append(',');
            sb.Append(titleText.Length).Append(',').Append(titleText).Append(',');
            sb.Append(textboxText.Length).Append(',').Append(textboxText).Append(',');
            sb.Append(buttonText.Length).Append(',').Append(buttonText).Append(',');

            sb.Append(links.Length).Append(',');
            for(int i = 0; i < links.Length; i++)
            {
                string jsonString = Utilities.obj2json(links[i]);
                sb.Append(jsonString.Length).Append(',').Append(jsonString).Append(',');
            }

            sb.Append(textSize.ToString());

            return sb.ToString();
        }
    }
    
    /// <summary>
    /// Plain data record that KioskPageJustLinks stores as JSON through Utilities.obj2json and
    /// json2obj.
    /// </summary>
    public class KioskLink
    {
        public int index;
        public bool enabled;
        public bool visible;
        public string title;
        public string url;
        public bool cqueue;
        public string cqueueID;
        public string cqueuePass;
        public string cqueueXML;

        /// <summary>
        /// Returns only the title, so anything that shows a link through ToString shows its title.
        /// </summary>
        public override string ToString()
        {
            return title;
        }
    }

    #endregion

    /// <summary>
    /// Contains a module and its XML text populated based on which module type it is.
    /// </summary>
    public class KioskModuleWrapper
    {
        public KioskSignInModules module;
        public string xml;

        /// <summary>
        /// Leaves module at its default value and xml null.
        /// </summary>
        public KioskModuleWrapper() { }
        public KioskModuleWrapper(KioskSignInModules _module, string _xml)
        {
            module = _module;
            xml = _xml;
        }

        /// <summary>
        /// Returns true at the first item whose Tag equals ksim, either as a bare
        /// KioskSignInModules or as the module of a KioskModuleWrapper. Items whose Tag is null or
        /// of any other type are skipped, and an empty list view returns false.
        /// </summary>
        public static bool listViewContains(System.Windows.Forms.ListView lv, KioskSignInModules ksim)
        {
            bool found = false;
            for(int i = 0; !found && i < lv.Items.Count; i++)
            {
                if(lv.Items[i].Tag is KioskSignInModules)
                {
                    if((KioskSignInModules)lv.Items[i].Tag == ksim) found = true;
                }
                else if(lv.Items[i].Tag is KioskModuleWrapper)
                {
                    if(((KioskModuleWrapper)lv.Items[i].Tag).module == ksim) found = true;
                }
            }

            return found;
        }
    }
}
