// Stand-in for NHapi: the HL7 v2 model classes the code uses (generated from the field lists of the standard).
using System;
using System.Globalization;
using NHapi.Base;
using NHapi.Base.Model;

namespace NHapi.Model.V251
{
    /// <summary>
    /// This stub declares ST and the other 2.5.1 primitives, DTM included, in NHapi.Model.V251.
    /// NHapi declares all its 2.5.1 data types in NHapi.Model.V251.Datatype, where this stub puts
    /// only FT and the composites.
    /// </summary>
    public class ST : AbstractPrimitive
    {
        public ST(IMessage message) : base(message) { }
        public ST(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    public class ID : AbstractPrimitive
    {
        public ID(IMessage message) : base(message) { }
        public ID(IMessage message, string description) : base(message) { }
        /// <summary>
        /// The table number is ignored in this stub; NHapi's ID keeps it in its Table property.
        /// </summary>
        public ID(IMessage message, int table) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    public class IS : AbstractPrimitive
    {
        public IS(IMessage message) : base(message) { }
        public IS(IMessage message, string description) : base(message) { }
        /// <summary>
        /// The table number is ignored in this stub; NHapi's IS keeps it in its Table property.
        /// </summary>
        public IS(IMessage message, int table) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    public class NM : AbstractPrimitive
    {
        public NM(IMessage message) : base(message) { }
        public NM(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    public class SI : AbstractPrimitive
    {
        public SI(IMessage message) : base(message) { }
        public SI(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    public class TX : AbstractPrimitive
    {
        public TX(IMessage message) : base(message) { }
        public TX(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class FT : AbstractPrimitive
    {
        public FT(IMessage message) : base(message) { }
        public FT(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    public class DT : AbstractPrimitive
    {
        public DT(IMessage message) : base(message) { }
        public DT(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    public class TM : AbstractPrimitive
    {
        public TM(IMessage message) : base(message) { }
        public TM(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    public class GTS : AbstractPrimitive
    {
        public GTS(IMessage message) : base(message) { }
        public GTS(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    public class NULLDT : AbstractPrimitive
    {
        public NULLDT(IMessage message) : base(message) { }
        public NULLDT(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V251
{
    /// <summary>A date/time value (yyyyMMddHHmmss[.SSSS][+/-ZZZZ]).</summary>
    public class DTM : AbstractPrimitive
    {
        public DTM(IMessage message) : base(message) { }
        public DTM(IMessage message, string description) : base(message) { }

        public void Set(DateTime value, string format) { Value = value.ToString(format, CultureInfo.InvariantCulture); }
        public void SetShortDate(DateTime value) { Set(value, "yyyyMMdd"); }
        public void SetLongDate(DateTime value) { Set(value, "yyyyMMddHHmm"); }
        public void SetLongDateWithSecond(DateTime value) { Set(value, "yyyyMMddHHmmss"); }

        private string digits
        {
            get
            {
                string v = Value ?? "";
                int cut = v.IndexOfAny(new[] { '+', '-' });
                if (cut >= 0) v = v.Substring(0, cut);
                return v;
            }
        }

        private int part(int start, int length, int missing)
        {
            string d = digits;
            if (d.Length < start + length) return missing;
            int r;
            if (!int.TryParse(d.Substring(start, length), NumberStyles.None, CultureInfo.InvariantCulture, out r)) throw new HL7Exception("not a date/time: " + Value);
            return r;
        }

        public int Year { get { return part(0, 4, 0); } }
        public int Month { get { return part(4, 2, 1); } }
        public int Day { get { return part(6, 2, 1); } }
        public int Hour { get { return part(8, 2, 0); } }
        public int Minute { get { return part(10, 2, 0); } }
        public int Second { get { return part(12, 2, 0); } }

        /// <summary>The offset from UTC as written (+HHMM, e.g. -0500 is -500); 0 when none is given.</summary>
        public int GMTOffset
        {
            get
            {
                string v = Value ?? "";
                int cut = v.IndexOfAny(new[] { '+', '-' });
                if (cut < 0) return 0;
                int r;
                if (!int.TryParse(v.Substring(cut), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r)) throw new HL7Exception("bad offset in " + Value);
                return r;
            }
        }

        public DateTime GetAsDate()
        {
            if (string.IsNullOrEmpty(Value)) throw new HL7Exception("no date/time value");
            if (digits.Length < 4) throw new HL7Exception("not a date/time: " + Value);
            return new DateTime(Year, Month, Day, Hour, Minute, Second);
        }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class HD : AbstractComposite
    {
        public HD(IMessage message) : base(message) { }
        public HD(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                };
            }
        }

        public global::NHapi.Model.V251.IS NamespaceID { get { return Comp<global::NHapi.Model.V251.IS>(0); } }
        public global::NHapi.Model.V251.ST UniversalID { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
        public global::NHapi.Model.V251.ID UniversalIDType { get { return Comp<global::NHapi.Model.V251.ID>(2); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class EI : AbstractComposite
    {
        public EI(IMessage message) : base(message) { }
        public EI(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST EntityIdentifier { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.IS NamespaceID { get { return Comp<global::NHapi.Model.V251.IS>(1); } }
        public global::NHapi.Model.V251.ST UniversalID { get { return Comp<global::NHapi.Model.V251.ST>(2); } }
        public global::NHapi.Model.V251.ID UniversalIDType { get { return Comp<global::NHapi.Model.V251.ID>(3); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class CE : AbstractComposite
    {
        public CE(IMessage message) : base(message) { }
        public CE(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST Identifier { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.ST Text { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
        public global::NHapi.Model.V251.ID NameOfCodingSystem { get { return Comp<global::NHapi.Model.V251.ID>(2); } }
        public global::NHapi.Model.V251.ST AlternateIdentifier { get { return Comp<global::NHapi.Model.V251.ST>(3); } }
        public global::NHapi.Model.V251.ST AlternateText { get { return Comp<global::NHapi.Model.V251.ST>(4); } }
        public global::NHapi.Model.V251.ID NameOfAlternateCodingSystem { get { return Comp<global::NHapi.Model.V251.ID>(5); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class CWE : AbstractComposite
    {
        public CWE(IMessage message) : base(message) { }
        public CWE(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST Identifier { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.ST Text { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
        public global::NHapi.Model.V251.ID NameOfCodingSystem { get { return Comp<global::NHapi.Model.V251.ID>(2); } }
        public global::NHapi.Model.V251.ST AlternateIdentifier { get { return Comp<global::NHapi.Model.V251.ST>(3); } }
        public global::NHapi.Model.V251.ST AlternateText { get { return Comp<global::NHapi.Model.V251.ST>(4); } }
        public global::NHapi.Model.V251.ID NameOfAlternateCodingSystem { get { return Comp<global::NHapi.Model.V251.ID>(5); } }
        public global::NHapi.Model.V251.ST CodingSystemVersionID { get { return Comp<global::NHapi.Model.V251.ST>(6); } }
        public global::NHapi.Model.V251.ST AlternateCodingSystemVersionID { get { return Comp<global::NHapi.Model.V251.ST>(7); } }
        public global::NHapi.Model.V251.ST OriginalText { get { return Comp<global::NHapi.Model.V251.ST>(8); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class CNE : AbstractComposite
    {
        public CNE(IMessage message) : base(message) { }
        public CNE(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST Identifier { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.ST Text { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
        public global::NHapi.Model.V251.ID NameOfCodingSystem { get { return Comp<global::NHapi.Model.V251.ID>(2); } }
        public global::NHapi.Model.V251.ST AlternateIdentifier { get { return Comp<global::NHapi.Model.V251.ST>(3); } }
        public global::NHapi.Model.V251.ST AlternateText { get { return Comp<global::NHapi.Model.V251.ST>(4); } }
        public global::NHapi.Model.V251.ID NameOfAlternateCodingSystem { get { return Comp<global::NHapi.Model.V251.ID>(5); } }
        public global::NHapi.Model.V251.ST CodingSystemVersionID { get { return Comp<global::NHapi.Model.V251.ST>(6); } }
        public global::NHapi.Model.V251.ST AlternateCodingSystemVersionID { get { return Comp<global::NHapi.Model.V251.ST>(7); } }
        public global::NHapi.Model.V251.ST OriginalText { get { return Comp<global::NHapi.Model.V251.ST>(8); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class FN : AbstractComposite
    {
        public FN(IMessage message) : base(message) { }
        public FN(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST Surname { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.ST OwnSurnamePrefix { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
        public global::NHapi.Model.V251.ST OwnSurname { get { return Comp<global::NHapi.Model.V251.ST>(2); } }
        public global::NHapi.Model.V251.ST SurnamePrefixFromPartnerSpouse { get { return Comp<global::NHapi.Model.V251.ST>(3); } }
        public global::NHapi.Model.V251.ST SurnameFromPartnerSpouse { get { return Comp<global::NHapi.Model.V251.ST>(4); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    /// <summary>
    /// Declares eight components, while the HL7 2.5.1 XPN and NHapi's class have fourteen. Here
    /// AbstractType.Component gives null for indexes 8 to 13, where NHapi has typed components.
    /// </summary>
    public class XPN : AbstractComposite
    {
        public XPN(IMessage message) : base(message) { }
        public XPN(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.Datatype.FN(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                };
            }
        }

        public global::NHapi.Model.V251.Datatype.FN FamilyName { get { return Comp<global::NHapi.Model.V251.Datatype.FN>(0); } }
        public global::NHapi.Model.V251.ST GivenName { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
        public global::NHapi.Model.V251.ST SecondAndFurtherGivenNamesOrInitialsThereof { get { return Comp<global::NHapi.Model.V251.ST>(2); } }
        public global::NHapi.Model.V251.ST SuffixEgJRorIII { get { return Comp<global::NHapi.Model.V251.ST>(3); } }
        public global::NHapi.Model.V251.ST PrefixEgDR { get { return Comp<global::NHapi.Model.V251.ST>(4); } }
        public global::NHapi.Model.V251.IS DegreeEgMD { get { return Comp<global::NHapi.Model.V251.IS>(5); } }
        public global::NHapi.Model.V251.ID NameTypeCode { get { return Comp<global::NHapi.Model.V251.ID>(6); } }
        public global::NHapi.Model.V251.ID NameRepresentationCode { get { return Comp<global::NHapi.Model.V251.ID>(7); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    /// <summary>
    /// Declares fourteen components, while the HL7 2.5.1 XCN and NHapi's class have twenty-three.
    /// Here AbstractType.Component gives null for indexes 14 to 22.
    /// </summary>
    public class XCN : AbstractComposite
    {
        public XCN(IMessage message) : base(message) { }
        public XCN(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.Datatype.FN(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.Datatype.HD(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.Datatype.HD(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST IDNumber { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.Datatype.FN FamilyName { get { return Comp<global::NHapi.Model.V251.Datatype.FN>(1); } }
        public global::NHapi.Model.V251.ST GivenName { get { return Comp<global::NHapi.Model.V251.ST>(2); } }
        public global::NHapi.Model.V251.ST SecondAndFurtherGivenNamesOrInitialsThereof { get { return Comp<global::NHapi.Model.V251.ST>(3); } }
        public global::NHapi.Model.V251.ST SuffixEgJRorIII { get { return Comp<global::NHapi.Model.V251.ST>(4); } }
        public global::NHapi.Model.V251.ST PrefixEgDR { get { return Comp<global::NHapi.Model.V251.ST>(5); } }
        public global::NHapi.Model.V251.IS DegreeEgMD { get { return Comp<global::NHapi.Model.V251.IS>(6); } }
        public global::NHapi.Model.V251.IS SourceTable { get { return Comp<global::NHapi.Model.V251.IS>(7); } }
        public global::NHapi.Model.V251.Datatype.HD AssigningAuthority { get { return Comp<global::NHapi.Model.V251.Datatype.HD>(8); } }
        public global::NHapi.Model.V251.ID NameTypeCode { get { return Comp<global::NHapi.Model.V251.ID>(9); } }
        public global::NHapi.Model.V251.ST IdentifierCheckDigit { get { return Comp<global::NHapi.Model.V251.ST>(10); } }
        public global::NHapi.Model.V251.ID CheckDigitScheme { get { return Comp<global::NHapi.Model.V251.ID>(11); } }
        public global::NHapi.Model.V251.ID IdentifierTypeCode { get { return Comp<global::NHapi.Model.V251.ID>(12); } }
        public global::NHapi.Model.V251.Datatype.HD AssigningFacility { get { return Comp<global::NHapi.Model.V251.Datatype.HD>(13); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class SAD : AbstractComposite
    {
        public SAD(IMessage message) : base(message) { }
        public SAD(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST StreetOrMailingAddress { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.ST StreetName { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
        public global::NHapi.Model.V251.ST DwellingNumber { get { return Comp<global::NHapi.Model.V251.ST>(2); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    /// <summary>
    /// Declares nine components, while the HL7 2.5.1 XAD and NHapi's class have fourteen, up to the
    /// effective and expiration dates. Here AbstractType.Component gives null for indexes 9 to 13.
    /// </summary>
    public class XAD : AbstractComposite
    {
        public XAD(IMessage message) : base(message) { }
        public XAD(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.Datatype.SAD(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.IS(m),
                };
            }
        }

        public global::NHapi.Model.V251.Datatype.SAD StreetAddress { get { return Comp<global::NHapi.Model.V251.Datatype.SAD>(0); } }
        public global::NHapi.Model.V251.ST OtherDesignation { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
        public global::NHapi.Model.V251.ST City { get { return Comp<global::NHapi.Model.V251.ST>(2); } }
        public global::NHapi.Model.V251.ST StateOrProvince { get { return Comp<global::NHapi.Model.V251.ST>(3); } }
        public global::NHapi.Model.V251.ST ZipOrPostalCode { get { return Comp<global::NHapi.Model.V251.ST>(4); } }
        public global::NHapi.Model.V251.ID Country { get { return Comp<global::NHapi.Model.V251.ID>(5); } }
        public global::NHapi.Model.V251.ID AddressType { get { return Comp<global::NHapi.Model.V251.ID>(6); } }
        public global::NHapi.Model.V251.ST OtherGeographicDesignation { get { return Comp<global::NHapi.Model.V251.ST>(7); } }
        public global::NHapi.Model.V251.IS CountyParishCode { get { return Comp<global::NHapi.Model.V251.IS>(8); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    /// <summary>
    /// Declares nine components, while the HL7 2.5.1 XTN and NHapi's class have twelve, up to the
    /// unformatted telephone number. Here AbstractType.Component gives null for indexes 9 to 11.
    /// </summary>
    public class XTN : AbstractComposite
    {
        public XTN(IMessage message) : base(message) { }
        public XTN(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.ST(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST TelephoneNumber { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.ID TelecommunicationUseCode { get { return Comp<global::NHapi.Model.V251.ID>(1); } }
        public global::NHapi.Model.V251.ID TelecommunicationEquipmentType { get { return Comp<global::NHapi.Model.V251.ID>(2); } }
        public global::NHapi.Model.V251.ST EmailAddress { get { return Comp<global::NHapi.Model.V251.ST>(3); } }
        public global::NHapi.Model.V251.NM CountryCode { get { return Comp<global::NHapi.Model.V251.NM>(4); } }
        public global::NHapi.Model.V251.NM AreaCityCode { get { return Comp<global::NHapi.Model.V251.NM>(5); } }
        public global::NHapi.Model.V251.NM LocalNumber { get { return Comp<global::NHapi.Model.V251.NM>(6); } }
        public global::NHapi.Model.V251.NM Extension { get { return Comp<global::NHapi.Model.V251.NM>(7); } }
        public global::NHapi.Model.V251.ST AnyText { get { return Comp<global::NHapi.Model.V251.ST>(8); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class XON : AbstractComposite
    {
        public XON(IMessage message) : base(message) { }
        public XON(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.Datatype.HD(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.Datatype.HD(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST OrganizationName { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.IS OrganizationNameTypeCode { get { return Comp<global::NHapi.Model.V251.IS>(1); } }
        public global::NHapi.Model.V251.NM IDNumber { get { return Comp<global::NHapi.Model.V251.NM>(2); } }
        public global::NHapi.Model.V251.NM CheckDigit { get { return Comp<global::NHapi.Model.V251.NM>(3); } }
        public global::NHapi.Model.V251.ID CheckDigitScheme { get { return Comp<global::NHapi.Model.V251.ID>(4); } }
        public global::NHapi.Model.V251.Datatype.HD AssigningAuthority { get { return Comp<global::NHapi.Model.V251.Datatype.HD>(5); } }
        public global::NHapi.Model.V251.ID IdentifierTypeCode { get { return Comp<global::NHapi.Model.V251.ID>(6); } }
        public global::NHapi.Model.V251.Datatype.HD AssigningFacility { get { return Comp<global::NHapi.Model.V251.Datatype.HD>(7); } }
        public global::NHapi.Model.V251.ID NameRepresentationCode { get { return Comp<global::NHapi.Model.V251.ID>(8); } }
        public global::NHapi.Model.V251.ST OrganizationIdentifier { get { return Comp<global::NHapi.Model.V251.ST>(9); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    /// <summary>
    /// Declares six components, while the HL7 2.5.1 CX and NHapi's class have ten, adding the
    /// effective and expiration dates, the assigning jurisdiction and the assigning agency. Here
    /// AbstractType.Component gives null for indexes 6 to 9.
    /// </summary>
    public class CX : AbstractComposite
    {
        public CX(IMessage message) : base(message) { }
        public CX(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.Datatype.HD(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.Datatype.HD(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST IDNumber { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.ST CheckDigit { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
        public global::NHapi.Model.V251.ID CheckDigitScheme { get { return Comp<global::NHapi.Model.V251.ID>(2); } }
        public global::NHapi.Model.V251.Datatype.HD AssigningAuthority { get { return Comp<global::NHapi.Model.V251.Datatype.HD>(3); } }
        public global::NHapi.Model.V251.ID IdentifierTypeCode { get { return Comp<global::NHapi.Model.V251.ID>(4); } }
        public global::NHapi.Model.V251.Datatype.HD AssigningFacility { get { return Comp<global::NHapi.Model.V251.Datatype.HD>(5); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class TS : AbstractComposite
    {
        public TS(IMessage message) : base(message) { }
        public TS(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.DTM(m),
                    m => new global::NHapi.Model.V251.ID(m),
                };
            }
        }

        public global::NHapi.Model.V251.DTM Time { get { return Comp<global::NHapi.Model.V251.DTM>(0); } }
        public global::NHapi.Model.V251.ID DegreeOfPrecision { get { return Comp<global::NHapi.Model.V251.ID>(1); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class MSG : AbstractComposite
    {
        public MSG(IMessage message) : base(message) { }
        public MSG(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                };
            }
        }

        public global::NHapi.Model.V251.ID MessageCode { get { return Comp<global::NHapi.Model.V251.ID>(0); } }
        public global::NHapi.Model.V251.ID TriggerEvent { get { return Comp<global::NHapi.Model.V251.ID>(1); } }
        public global::NHapi.Model.V251.ID MessageStructure { get { return Comp<global::NHapi.Model.V251.ID>(2); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class PT : AbstractComposite
    {
        public PT(IMessage message) : base(message) { }
        public PT(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                };
            }
        }

        public global::NHapi.Model.V251.ID ProcessingID { get { return Comp<global::NHapi.Model.V251.ID>(0); } }
        public global::NHapi.Model.V251.ID ProcessingMode { get { return Comp<global::NHapi.Model.V251.ID>(1); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class VID : AbstractComposite
    {
        public VID(IMessage message) : base(message) { }
        public VID(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.Datatype.CE(m),
                    m => new global::NHapi.Model.V251.Datatype.CE(m),
                };
            }
        }

        public global::NHapi.Model.V251.ID VersionID { get { return Comp<global::NHapi.Model.V251.ID>(0); } }
        public global::NHapi.Model.V251.Datatype.CE InternationalizationCode { get { return Comp<global::NHapi.Model.V251.Datatype.CE>(1); } }
        public global::NHapi.Model.V251.Datatype.CE InternationalVersionID { get { return Comp<global::NHapi.Model.V251.Datatype.CE>(2); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class SN : AbstractComposite
    {
        public SN(IMessage message) : base(message) { }
        public SN(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.NM(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST Comparator { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.NM Num1 { get { return Comp<global::NHapi.Model.V251.NM>(1); } }
        public global::NHapi.Model.V251.ST SeparatorSuffix { get { return Comp<global::NHapi.Model.V251.ST>(2); } }
        public global::NHapi.Model.V251.NM Num2 { get { return Comp<global::NHapi.Model.V251.NM>(3); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class CQ : AbstractComposite
    {
        public CQ(IMessage message) : base(message) { }
        public CQ(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.Datatype.CE(m),
                };
            }
        }

        public global::NHapi.Model.V251.NM Quantity { get { return Comp<global::NHapi.Model.V251.NM>(0); } }
        public global::NHapi.Model.V251.Datatype.CE Units { get { return Comp<global::NHapi.Model.V251.Datatype.CE>(1); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class DR : AbstractComposite
    {
        public DR(IMessage message) : base(message) { }
        public DR(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.Datatype.TS(m),
                    m => new global::NHapi.Model.V251.Datatype.TS(m),
                };
            }
        }

        public global::NHapi.Model.V251.Datatype.TS RangeStartDateTime { get { return Comp<global::NHapi.Model.V251.Datatype.TS>(0); } }
        public global::NHapi.Model.V251.Datatype.TS RangeEndDateTime { get { return Comp<global::NHapi.Model.V251.Datatype.TS>(1); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class EIP : AbstractComposite
    {
        public EIP(IMessage message) : base(message) { }
        public EIP(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.Datatype.EI(m),
                    m => new global::NHapi.Model.V251.Datatype.EI(m),
                };
            }
        }

        public global::NHapi.Model.V251.Datatype.EI PlacerAssignedIdentifier { get { return Comp<global::NHapi.Model.V251.Datatype.EI>(0); } }
        public global::NHapi.Model.V251.Datatype.EI FillerAssignedIdentifier { get { return Comp<global::NHapi.Model.V251.Datatype.EI>(1); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class ERL : AbstractComposite
    {
        public ERL(IMessage message) : base(message) { }
        public ERL(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.NM(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST SegmentID { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.NM SegmentSequence { get { return Comp<global::NHapi.Model.V251.NM>(1); } }
        public global::NHapi.Model.V251.NM FieldPosition { get { return Comp<global::NHapi.Model.V251.NM>(2); } }
        public global::NHapi.Model.V251.NM FieldRepetition { get { return Comp<global::NHapi.Model.V251.NM>(3); } }
        public global::NHapi.Model.V251.NM ComponentNumber { get { return Comp<global::NHapi.Model.V251.NM>(4); } }
        public global::NHapi.Model.V251.NM SubComponentNumber { get { return Comp<global::NHapi.Model.V251.NM>(5); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    /// <summary>
    /// Declares five components, while the HL7 2.5.1 PL and NHapi's class have eleven, going on
    /// with person location type, building and floor. Here AbstractType.Component gives null for
    /// indexes 5 to 10.
    /// </summary>
    public class PL : AbstractComposite
    {
        public PL(IMessage message) : base(message) { }
        public PL(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.Datatype.HD(m),
                    m => new global::NHapi.Model.V251.IS(m),
                };
            }
        }

        public global::NHapi.Model.V251.IS PointOfCare { get { return Comp<global::NHapi.Model.V251.IS>(0); } }
        public global::NHapi.Model.V251.IS Room { get { return Comp<global::NHapi.Model.V251.IS>(1); } }
        public global::NHapi.Model.V251.IS Bed { get { return Comp<global::NHapi.Model.V251.IS>(2); } }
        public global::NHapi.Model.V251.Datatype.HD Facility { get { return Comp<global::NHapi.Model.V251.Datatype.HD>(3); } }
        public global::NHapi.Model.V251.IS LocationStatus { get { return Comp<global::NHapi.Model.V251.IS>(4); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class ED : AbstractComposite
    {
        public ED(IMessage message) : base(message) { }
        public ED(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.Datatype.HD(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                };
            }
        }

        public global::NHapi.Model.V251.Datatype.HD SourceApplication { get { return Comp<global::NHapi.Model.V251.Datatype.HD>(0); } }
        public global::NHapi.Model.V251.ID TypeOfData { get { return Comp<global::NHapi.Model.V251.ID>(1); } }
        public global::NHapi.Model.V251.ID DataSubtype { get { return Comp<global::NHapi.Model.V251.ID>(2); } }
        public global::NHapi.Model.V251.ID Encoding { get { return Comp<global::NHapi.Model.V251.ID>(3); } }
        public global::NHapi.Model.V251.ST Data { get { return Comp<global::NHapi.Model.V251.ST>(4); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class MO : AbstractComposite
    {
        public MO(IMessage message) : base(message) { }
        public MO(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.NM(m),
                    m => new global::NHapi.Model.V251.ID(m),
                };
            }
        }

        public global::NHapi.Model.V251.NM Quantity { get { return Comp<global::NHapi.Model.V251.NM>(0); } }
        public global::NHapi.Model.V251.ID Denomination { get { return Comp<global::NHapi.Model.V251.ID>(1); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    /// <summary>
    /// Declares two components, while the HL7 2.5.1 CP and NHapi's class have six, with range
    /// values, units and type. Here AbstractType.Component gives null for indexes 2 to 5.
    /// </summary>
    public class CP : AbstractComposite
    {
        public CP(IMessage message) : base(message) { }
        public CP(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.Datatype.MO(m),
                    m => new global::NHapi.Model.V251.ID(m),
                };
            }
        }

        public global::NHapi.Model.V251.Datatype.MO Price { get { return Comp<global::NHapi.Model.V251.Datatype.MO>(0); } }
        public global::NHapi.Model.V251.ID PriceType { get { return Comp<global::NHapi.Model.V251.ID>(1); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class CM : AbstractComposite
    {
        public CM(IMessage message) : base(message) { }
        public CM(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                };
            }
        }

        public global::NHapi.Model.V251.ST Component1 { get { return Comp<global::NHapi.Model.V251.ST>(0); } }
        public global::NHapi.Model.V251.ST Component2 { get { return Comp<global::NHapi.Model.V251.ST>(1); } }
    }
}

namespace NHapi.Model.V251.Datatype
{
    public class LA2 : AbstractComposite
    {
        public LA2(IMessage message) : base(message) { }
        public LA2(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.Datatype.HD(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.IS(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ST(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ID(m),
                    m => new global::NHapi.Model.V251.ST(m),
                };
            }
        }

        public global::NHapi.Model.V251.IS PointOfCare { get { return Comp<global::NHapi.Model.V251.IS>(0); } }
        public global::NHapi.Model.V251.IS Room { get { return Comp<global::NHapi.Model.V251.IS>(1); } }
        public global::NHapi.Model.V251.IS Bed { get { return Comp<global::NHapi.Model.V251.IS>(2); } }
        public global::NHapi.Model.V251.Datatype.HD Facility { get { return Comp<global::NHapi.Model.V251.Datatype.HD>(3); } }
        public global::NHapi.Model.V251.IS LocationStatus { get { return Comp<global::NHapi.Model.V251.IS>(4); } }
        public global::NHapi.Model.V251.IS PatientLocationType { get { return Comp<global::NHapi.Model.V251.IS>(5); } }
        public global::NHapi.Model.V251.IS Building { get { return Comp<global::NHapi.Model.V251.IS>(6); } }
        public global::NHapi.Model.V251.IS Floor { get { return Comp<global::NHapi.Model.V251.IS>(7); } }
        public global::NHapi.Model.V251.ST StreetAddress { get { return Comp<global::NHapi.Model.V251.ST>(8); } }
        public global::NHapi.Model.V251.ST OtherDesignation { get { return Comp<global::NHapi.Model.V251.ST>(9); } }
        public global::NHapi.Model.V251.ST City { get { return Comp<global::NHapi.Model.V251.ST>(10); } }
        public global::NHapi.Model.V251.ST StateOrProvince { get { return Comp<global::NHapi.Model.V251.ST>(11); } }
        public global::NHapi.Model.V251.ST ZipOrPostalCode { get { return Comp<global::NHapi.Model.V251.ST>(12); } }
        public global::NHapi.Model.V251.ID Country { get { return Comp<global::NHapi.Model.V251.ID>(13); } }
        public global::NHapi.Model.V251.ID AddressType { get { return Comp<global::NHapi.Model.V251.ID>(14); } }
        public global::NHapi.Model.V251.ST OtherGeographicDesignation { get { return Comp<global::NHapi.Model.V251.ST>(15); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class MSH : AbstractSegment
    {
        public MSH(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.HD(m));
            add(m => new global::NHapi.Model.V251.Datatype.HD(m));
            add(m => new global::NHapi.Model.V251.Datatype.HD(m));
            add(m => new global::NHapi.Model.V251.Datatype.HD(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.MSG(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.PT(m));
            add(m => new global::NHapi.Model.V251.Datatype.VID(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.EI(m));
            add(m => new Varies(m));
            add(m => new Varies(m));
            add(m => new global::NHapi.Model.V251.Datatype.HD(m));
            add(m => new global::NHapi.Model.V251.Datatype.HD(m));
        }

        public global::NHapi.Model.V251.ST FieldSeparator { get { return GetTypedField<global::NHapi.Model.V251.ST>(1, 0); } }
        public global::NHapi.Model.V251.ST EncodingCharacters { get { return GetTypedField<global::NHapi.Model.V251.ST>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.HD SendingApplication { get { return GetTypedField<global::NHapi.Model.V251.Datatype.HD>(3, 0); } }
        public global::NHapi.Model.V251.Datatype.HD SendingFacility { get { return GetTypedField<global::NHapi.Model.V251.Datatype.HD>(4, 0); } }
        public global::NHapi.Model.V251.Datatype.HD ReceivingApplication { get { return GetTypedField<global::NHapi.Model.V251.Datatype.HD>(5, 0); } }
        public global::NHapi.Model.V251.Datatype.HD ReceivingFacility { get { return GetTypedField<global::NHapi.Model.V251.Datatype.HD>(6, 0); } }
        public global::NHapi.Model.V251.Datatype.TS DateTimeOfMessage { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(7, 0); } }
        public global::NHapi.Model.V251.ST Security { get { return GetTypedField<global::NHapi.Model.V251.ST>(8, 0); } }
        public global::NHapi.Model.V251.Datatype.MSG MessageType { get { return GetTypedField<global::NHapi.Model.V251.Datatype.MSG>(9, 0); } }
        public global::NHapi.Model.V251.ST MessageControlID { get { return GetTypedField<global::NHapi.Model.V251.ST>(10, 0); } }
        public global::NHapi.Model.V251.Datatype.PT ProcessingID { get { return GetTypedField<global::NHapi.Model.V251.Datatype.PT>(11, 0); } }
        public global::NHapi.Model.V251.Datatype.VID VersionID { get { return GetTypedField<global::NHapi.Model.V251.Datatype.VID>(12, 0); } }
        public global::NHapi.Model.V251.NM SequenceNumber { get { return GetTypedField<global::NHapi.Model.V251.NM>(13, 0); } }
        public global::NHapi.Model.V251.ST ContinuationPointer { get { return GetTypedField<global::NHapi.Model.V251.ST>(14, 0); } }
        public global::NHapi.Model.V251.ID AcceptAcknowledgmentType { get { return GetTypedField<global::NHapi.Model.V251.ID>(15, 0); } }
        public global::NHapi.Model.V251.ID ApplicationAcknowledgmentType { get { return GetTypedField<global::NHapi.Model.V251.ID>(16, 0); } }
        public global::NHapi.Model.V251.ID CountryCode { get { return GetTypedField<global::NHapi.Model.V251.ID>(17, 0); } }
        public global::NHapi.Model.V251.ID GetCharacterSet(int rep) { return GetTypedField<global::NHapi.Model.V251.ID>(18, rep); }
        public global::NHapi.Model.V251.ID[] GetCharacterSet() { return GetTypedField<global::NHapi.Model.V251.ID>(18); }
        public int CharacterSetRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(18); } }
        public global::NHapi.Model.V251.Datatype.CE PrincipalLanguageOfMessage { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(19, 0); } }
        public global::NHapi.Model.V251.ID AlternateCharacterSetHandlingScheme { get { return GetTypedField<global::NHapi.Model.V251.ID>(20, 0); } }
        public global::NHapi.Model.V251.Datatype.EI GetMessageProfileIdentifier(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(21, rep); }
        public global::NHapi.Model.V251.Datatype.EI[] GetMessageProfileIdentifier() { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(21); }
        public int MessageProfileIdentifierRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(21); } }
        public Varies SendingResponsibleOrganization { get { return GetTypedField<Varies>(22, 0); } }
        public Varies ReceivingResponsibleOrganization { get { return GetTypedField<Varies>(23, 0); } }
        public global::NHapi.Model.V251.Datatype.HD SendingNetworkAddress { get { return GetTypedField<global::NHapi.Model.V251.Datatype.HD>(24, 0); } }
        public global::NHapi.Model.V251.Datatype.HD ReceivingNetworkAddress { get { return GetTypedField<global::NHapi.Model.V251.Datatype.HD>(25, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class SFT : AbstractSegment
    {
        public SFT(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.Datatype.XON(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.TX(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
        }

        public global::NHapi.Model.V251.Datatype.XON SoftwareVendorOrganization { get { return GetTypedField<global::NHapi.Model.V251.Datatype.XON>(1, 0); } }
        public global::NHapi.Model.V251.ST SoftwareCertifiedVersionOrReleaseNumber { get { return GetTypedField<global::NHapi.Model.V251.ST>(2, 0); } }
        public global::NHapi.Model.V251.ST SoftwareProductName { get { return GetTypedField<global::NHapi.Model.V251.ST>(3, 0); } }
        public global::NHapi.Model.V251.ST SoftwareBinaryID { get { return GetTypedField<global::NHapi.Model.V251.ST>(4, 0); } }
        public global::NHapi.Model.V251.TX SoftwareProductInformation { get { return GetTypedField<global::NHapi.Model.V251.TX>(5, 0); } }
        public global::NHapi.Model.V251.Datatype.TS SoftwareInstallDate { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(6, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class EVN : AbstractSegment
    {
        public EVN(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.HD(m));
        }

        public global::NHapi.Model.V251.ID EventTypeCode { get { return GetTypedField<global::NHapi.Model.V251.ID>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.TS RecordedDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.TS DateTimePlannedEvent { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(3, 0); } }
        public global::NHapi.Model.V251.IS EventReasonCode { get { return GetTypedField<global::NHapi.Model.V251.IS>(4, 0); } }
        public global::NHapi.Model.V251.Datatype.XCN GetOperatorID(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(5, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetOperatorID() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(5); }
        public int OperatorIDRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
        public global::NHapi.Model.V251.Datatype.TS EventOccurred { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(6, 0); } }
        public global::NHapi.Model.V251.Datatype.HD EventFacility { get { return GetTypedField<global::NHapi.Model.V251.Datatype.HD>(7, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class PID : AbstractSegment
    {
        public PID(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares fields 1 to 30, while the HL7 2.5.1 PID and NHapi's class go on to field
            // 39. In this stub, GetField(31, 0) or a higher field gives a Varies holding a
            // GenericPrimitive instead of a typed field.
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.Datatype.CX(m));
            add(m => new global::NHapi.Model.V251.Datatype.CX(m));
            add(m => new global::NHapi.Model.V251.Datatype.CX(m));
            add(m => new global::NHapi.Model.V251.Datatype.XPN(m));
            add(m => new global::NHapi.Model.V251.Datatype.XPN(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.Datatype.XPN(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.XAD(m));
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.Datatype.XTN(m));
            add(m => new global::NHapi.Model.V251.Datatype.XTN(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CX(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.CX(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.ID(m));
        }

        public global::NHapi.Model.V251.SI SetIDPID { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.CX PatientID { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.CX GetPatientIdentifierList(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(3, rep); }
        public global::NHapi.Model.V251.Datatype.CX[] GetPatientIdentifierList() { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(3); }
        public int PatientIdentifierListRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(3); } }
        public global::NHapi.Model.V251.Datatype.CX GetAlternatePatientIDPID(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(4, rep); }
        public global::NHapi.Model.V251.Datatype.CX[] GetAlternatePatientIDPID() { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(4); }
        public int AlternatePatientIDPIDRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(4); } }
        public global::NHapi.Model.V251.Datatype.XPN GetPatientName(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XPN>(5, rep); }
        public global::NHapi.Model.V251.Datatype.XPN[] GetPatientName() { return GetTypedField<global::NHapi.Model.V251.Datatype.XPN>(5); }
        public int PatientNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
        public global::NHapi.Model.V251.Datatype.XPN GetMotherSMaidenName(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XPN>(6, rep); }
        public global::NHapi.Model.V251.Datatype.XPN[] GetMotherSMaidenName() { return GetTypedField<global::NHapi.Model.V251.Datatype.XPN>(6); }
        public int MotherSMaidenNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(6); } }
        public global::NHapi.Model.V251.Datatype.TS DateTimeOfBirth { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(7, 0); } }
        public global::NHapi.Model.V251.IS AdministrativeSex { get { return GetTypedField<global::NHapi.Model.V251.IS>(8, 0); } }
        public global::NHapi.Model.V251.Datatype.XPN GetPatientAlias(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XPN>(9, rep); }
        public global::NHapi.Model.V251.Datatype.XPN[] GetPatientAlias() { return GetTypedField<global::NHapi.Model.V251.Datatype.XPN>(9); }
        public int PatientAliasRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(9); } }
        public global::NHapi.Model.V251.Datatype.CE GetRace(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(10, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetRace() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(10); }
        public int RaceRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(10); } }
        public global::NHapi.Model.V251.Datatype.XAD GetPatientAddress(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XAD>(11, rep); }
        public global::NHapi.Model.V251.Datatype.XAD[] GetPatientAddress() { return GetTypedField<global::NHapi.Model.V251.Datatype.XAD>(11); }
        public int PatientAddressRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(11); } }
        public global::NHapi.Model.V251.IS CountyCode { get { return GetTypedField<global::NHapi.Model.V251.IS>(12, 0); } }
        public global::NHapi.Model.V251.Datatype.XTN GetPhoneNumberHome(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(13, rep); }
        public global::NHapi.Model.V251.Datatype.XTN[] GetPhoneNumberHome() { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(13); }
        public int PhoneNumberHomeRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(13); } }
        public global::NHapi.Model.V251.Datatype.XTN GetPhoneNumberBusiness(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(14, rep); }
        public global::NHapi.Model.V251.Datatype.XTN[] GetPhoneNumberBusiness() { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(14); }
        public int PhoneNumberBusinessRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(14); } }
        public global::NHapi.Model.V251.Datatype.CE PrimaryLanguage { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(15, 0); } }
        public global::NHapi.Model.V251.Datatype.CE MaritalStatus { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(16, 0); } }
        public global::NHapi.Model.V251.Datatype.CE Religion { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(17, 0); } }
        public global::NHapi.Model.V251.Datatype.CX PatientAccountNumber { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(18, 0); } }
        public global::NHapi.Model.V251.ST SSNNumberPatient { get { return GetTypedField<global::NHapi.Model.V251.ST>(19, 0); } }
        public global::NHapi.Model.V251.ST DriverSLicenseNumberPatient { get { return GetTypedField<global::NHapi.Model.V251.ST>(20, 0); } }
        public global::NHapi.Model.V251.Datatype.CX GetMotherSIdentifier(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(21, rep); }
        public global::NHapi.Model.V251.Datatype.CX[] GetMotherSIdentifier() { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(21); }
        public int MotherSIdentifierRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(21); } }
        public global::NHapi.Model.V251.Datatype.CE GetEthnicGroup(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(22, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetEthnicGroup() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(22); }
        public int EthnicGroupRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(22); } }
        public global::NHapi.Model.V251.ST BirthPlace { get { return GetTypedField<global::NHapi.Model.V251.ST>(23, 0); } }
        public global::NHapi.Model.V251.ID MultipleBirthIndicator { get { return GetTypedField<global::NHapi.Model.V251.ID>(24, 0); } }
        public global::NHapi.Model.V251.NM BirthOrder { get { return GetTypedField<global::NHapi.Model.V251.NM>(25, 0); } }
        public global::NHapi.Model.V251.Datatype.CE GetCitizenship(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(26, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetCitizenship() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(26); }
        public int CitizenshipRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(26); } }
        public global::NHapi.Model.V251.Datatype.CE VeteransMilitaryStatus { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(27, 0); } }
        public global::NHapi.Model.V251.Datatype.CE Nationality { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(28, 0); } }
        public global::NHapi.Model.V251.Datatype.TS PatientDeathDateAndTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(29, 0); } }
        public global::NHapi.Model.V251.ID PatientDeathIndicator { get { return GetTypedField<global::NHapi.Model.V251.ID>(30, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class PV1 : AbstractSegment
    {
        public PV1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares fields 1 to 10 only, while the HL7 2.5.1 PV1 and NHapi's class go on from
            // field 11, the temporary location. In this stub, GetField(11, 0) or higher gives a
            // Varies holding a GenericPrimitive.
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.Datatype.PL(m));
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.Datatype.CX(m));
            add(m => new global::NHapi.Model.V251.Datatype.PL(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.IS(m));
        }

        public global::NHapi.Model.V251.SI SetIDPV1 { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.IS PatientClass { get { return GetTypedField<global::NHapi.Model.V251.IS>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.PL AssignedPatientLocation { get { return GetTypedField<global::NHapi.Model.V251.Datatype.PL>(3, 0); } }
        public global::NHapi.Model.V251.IS AdmissionType { get { return GetTypedField<global::NHapi.Model.V251.IS>(4, 0); } }
        public global::NHapi.Model.V251.Datatype.CX PreadmitNumber { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(5, 0); } }
        public global::NHapi.Model.V251.Datatype.PL PriorPatientLocation { get { return GetTypedField<global::NHapi.Model.V251.Datatype.PL>(6, 0); } }
        public global::NHapi.Model.V251.Datatype.XCN GetAttendingDoctor(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(7, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetAttendingDoctor() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(7); }
        public int AttendingDoctorRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(7); } }
        public global::NHapi.Model.V251.Datatype.XCN GetReferringDoctor(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(8, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetReferringDoctor() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(8); }
        public int ReferringDoctorRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(8); } }
        public global::NHapi.Model.V251.Datatype.XCN GetConsultingDoctor(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(9, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetConsultingDoctor() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(9); }
        public int ConsultingDoctorRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(9); } }
        public global::NHapi.Model.V251.IS HospitalService { get { return GetTypedField<global::NHapi.Model.V251.IS>(10, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class ORC : AbstractSegment
    {
        public ORC(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.EI(m));
            add(m => new global::NHapi.Model.V251.Datatype.EI(m));
            add(m => new global::NHapi.Model.V251.Datatype.EI(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            // ORC-7 is declared as ST here. In HL7 2.5.1 and NHapi's ORC it is the TQ composite,
            // so GetQuantityTiming returns a different type in this stub.
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.EIP(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.PL(m));
            add(m => new global::NHapi.Model.V251.Datatype.XTN(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.XON(m));
            add(m => new global::NHapi.Model.V251.Datatype.XAD(m));
            add(m => new global::NHapi.Model.V251.Datatype.XTN(m));
            add(m => new global::NHapi.Model.V251.Datatype.XAD(m));
        }

        public global::NHapi.Model.V251.ID OrderControl { get { return GetTypedField<global::NHapi.Model.V251.ID>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.EI PlacerOrderNumber { get { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.EI FillerOrderNumber { get { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(3, 0); } }
        public global::NHapi.Model.V251.Datatype.EI PlacerGroupNumber { get { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(4, 0); } }
        public global::NHapi.Model.V251.ID OrderStatus { get { return GetTypedField<global::NHapi.Model.V251.ID>(5, 0); } }
        public global::NHapi.Model.V251.ID ResponseFlag { get { return GetTypedField<global::NHapi.Model.V251.ID>(6, 0); } }
        public global::NHapi.Model.V251.ST GetQuantityTiming(int rep) { return GetTypedField<global::NHapi.Model.V251.ST>(7, rep); }
        public global::NHapi.Model.V251.ST[] GetQuantityTiming() { return GetTypedField<global::NHapi.Model.V251.ST>(7); }
        public int QuantityTimingRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(7); } }
        public global::NHapi.Model.V251.Datatype.EIP Parent { get { return GetTypedField<global::NHapi.Model.V251.Datatype.EIP>(8, 0); } }
        public global::NHapi.Model.V251.Datatype.TS DateTimeOfTransaction { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(9, 0); } }
        public global::NHapi.Model.V251.Datatype.XCN GetEnteredBy(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(10, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetEnteredBy() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(10); }
        public int EnteredByRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(10); } }
        public global::NHapi.Model.V251.Datatype.XCN GetVerifiedBy(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(11, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetVerifiedBy() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(11); }
        public int VerifiedByRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(11); } }
        public global::NHapi.Model.V251.Datatype.XCN GetOrderingProvider(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(12, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetOrderingProvider() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(12); }
        public int OrderingProviderRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(12); } }
        public global::NHapi.Model.V251.Datatype.PL EnterersLocation { get { return GetTypedField<global::NHapi.Model.V251.Datatype.PL>(13, 0); } }
        public global::NHapi.Model.V251.Datatype.XTN GetCallBackPhoneNumber(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(14, rep); }
        public global::NHapi.Model.V251.Datatype.XTN[] GetCallBackPhoneNumber() { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(14); }
        public int CallBackPhoneNumberRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(14); } }
        public global::NHapi.Model.V251.Datatype.TS OrderEffectiveDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(15, 0); } }
        public global::NHapi.Model.V251.Datatype.CE OrderControlCodeReason { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(16, 0); } }
        public global::NHapi.Model.V251.Datatype.CE EnteringOrganization { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(17, 0); } }
        public global::NHapi.Model.V251.Datatype.CE EnteringDevice { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(18, 0); } }
        public global::NHapi.Model.V251.Datatype.XCN GetActionBy(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(19, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetActionBy() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(19); }
        public int ActionByRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(19); } }
        public global::NHapi.Model.V251.Datatype.CE AdvancedBeneficiaryNoticeCode { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(20, 0); } }
        public global::NHapi.Model.V251.Datatype.XON GetOrderingFacilityName(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XON>(21, rep); }
        public global::NHapi.Model.V251.Datatype.XON[] GetOrderingFacilityName() { return GetTypedField<global::NHapi.Model.V251.Datatype.XON>(21); }
        public int OrderingFacilityNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(21); } }
        public global::NHapi.Model.V251.Datatype.XAD GetOrderingFacilityAddress(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XAD>(22, rep); }
        public global::NHapi.Model.V251.Datatype.XAD[] GetOrderingFacilityAddress() { return GetTypedField<global::NHapi.Model.V251.Datatype.XAD>(22); }
        public int OrderingFacilityAddressRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(22); } }
        public global::NHapi.Model.V251.Datatype.XTN GetOrderingFacilityPhoneNumber(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(23, rep); }
        public global::NHapi.Model.V251.Datatype.XTN[] GetOrderingFacilityPhoneNumber() { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(23); }
        public int OrderingFacilityPhoneNumberRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(23); } }
        public global::NHapi.Model.V251.Datatype.XAD GetOrderingProviderAddress(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XAD>(24, rep); }
        public global::NHapi.Model.V251.Datatype.XAD[] GetOrderingProviderAddress() { return GetTypedField<global::NHapi.Model.V251.Datatype.XAD>(24); }
        public int OrderingProviderAddressRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(24); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class OBR : AbstractSegment
    {
        public OBR(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares fields 1 to 31, while the HL7 2.5.1 OBR and NHapi's class have more,
            // starting with the principal result interpreter. In this stub, higher field numbers
            // give a Varies holding a GenericPrimitive.
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.Datatype.EI(m));
            add(m => new global::NHapi.Model.V251.Datatype.EI(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.CQ(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            // OBR-15 is declared as ST here; HL7 2.5.1 and NHapi type it as the SPS composite.
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.XTN(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            // OBR-23 is declared as ST here; HL7 2.5.1 and NHapi type it as the MOC composite.
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            // OBR-26 is declared as ST here; HL7 2.5.1 and NHapi type it as the PRL composite.
            add(m => new global::NHapi.Model.V251.ST(m));
            // OBR-27 is declared as ST here; HL7 2.5.1 and NHapi type it as the TQ composite.
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.EIP(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
        }

        public global::NHapi.Model.V251.SI SetIDOBR { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.EI PlacerOrderNumber { get { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.EI FillerOrderNumber { get { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(3, 0); } }
        public global::NHapi.Model.V251.Datatype.CE UniversalServiceIdentifier { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(4, 0); } }
        public global::NHapi.Model.V251.ID Priority { get { return GetTypedField<global::NHapi.Model.V251.ID>(5, 0); } }
        public global::NHapi.Model.V251.Datatype.TS RequestedDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(6, 0); } }
        public global::NHapi.Model.V251.Datatype.TS ObservationDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(7, 0); } }
        public global::NHapi.Model.V251.Datatype.TS ObservationEndDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(8, 0); } }
        public global::NHapi.Model.V251.Datatype.CQ CollectionVolume { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CQ>(9, 0); } }
        public global::NHapi.Model.V251.Datatype.XCN GetCollectorIdentifier(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(10, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetCollectorIdentifier() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(10); }
        public int CollectorIdentifierRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(10); } }
        public global::NHapi.Model.V251.ID SpecimenActionCode { get { return GetTypedField<global::NHapi.Model.V251.ID>(11, 0); } }
        public global::NHapi.Model.V251.Datatype.CE DangerCode { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(12, 0); } }
        public global::NHapi.Model.V251.ST RelevantClinicalInformation { get { return GetTypedField<global::NHapi.Model.V251.ST>(13, 0); } }
        public global::NHapi.Model.V251.Datatype.TS SpecimenReceivedDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(14, 0); } }
        public global::NHapi.Model.V251.ST SpecimenSource { get { return GetTypedField<global::NHapi.Model.V251.ST>(15, 0); } }
        public global::NHapi.Model.V251.Datatype.XCN GetOrderingProvider(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(16, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetOrderingProvider() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(16); }
        public int OrderingProviderRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(16); } }
        public global::NHapi.Model.V251.Datatype.XTN GetOrderCallbackPhoneNumber(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(17, rep); }
        public global::NHapi.Model.V251.Datatype.XTN[] GetOrderCallbackPhoneNumber() { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(17); }
        public int OrderCallbackPhoneNumberRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(17); } }
        public global::NHapi.Model.V251.ST PlacerField1 { get { return GetTypedField<global::NHapi.Model.V251.ST>(18, 0); } }
        public global::NHapi.Model.V251.ST PlacerField2 { get { return GetTypedField<global::NHapi.Model.V251.ST>(19, 0); } }
        public global::NHapi.Model.V251.ST FillerField1 { get { return GetTypedField<global::NHapi.Model.V251.ST>(20, 0); } }
        public global::NHapi.Model.V251.ST FillerField2 { get { return GetTypedField<global::NHapi.Model.V251.ST>(21, 0); } }
        public global::NHapi.Model.V251.Datatype.TS ResultsRptStatusChngDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(22, 0); } }
        public global::NHapi.Model.V251.ST ChargeToPractice { get { return GetTypedField<global::NHapi.Model.V251.ST>(23, 0); } }
        public global::NHapi.Model.V251.ID DiagnosticServSectID { get { return GetTypedField<global::NHapi.Model.V251.ID>(24, 0); } }
        public global::NHapi.Model.V251.ID ResultStatus { get { return GetTypedField<global::NHapi.Model.V251.ID>(25, 0); } }
        public global::NHapi.Model.V251.ST ParentResult { get { return GetTypedField<global::NHapi.Model.V251.ST>(26, 0); } }
        public global::NHapi.Model.V251.ST GetQuantityTiming(int rep) { return GetTypedField<global::NHapi.Model.V251.ST>(27, rep); }
        public global::NHapi.Model.V251.ST[] GetQuantityTiming() { return GetTypedField<global::NHapi.Model.V251.ST>(27); }
        public int QuantityTimingRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(27); } }
        public global::NHapi.Model.V251.Datatype.XCN GetResultCopiesTo(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(28, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetResultCopiesTo() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(28); }
        public int ResultCopiesToRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(28); } }
        public global::NHapi.Model.V251.Datatype.EIP Parent { get { return GetTypedField<global::NHapi.Model.V251.Datatype.EIP>(29, 0); } }
        public global::NHapi.Model.V251.ID TransportationMode { get { return GetTypedField<global::NHapi.Model.V251.ID>(30, 0); } }
        public global::NHapi.Model.V251.Datatype.CE GetReasonForStudy(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(31, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetReasonForStudy() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(31); }
        public int ReasonForStudyRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(31); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class OBX : AbstractSegment
    {
        public OBX(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new Varies(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.EI(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.XON(m));
            add(m => new global::NHapi.Model.V251.Datatype.XAD(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
        }

        public global::NHapi.Model.V251.SI SetIDOBX { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.ID ValueType { get { return GetTypedField<global::NHapi.Model.V251.ID>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.CE ObservationIdentifier { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(3, 0); } }
        public global::NHapi.Model.V251.ST ObservationSubID { get { return GetTypedField<global::NHapi.Model.V251.ST>(4, 0); } }
        public Varies GetObservationValue(int rep) { return GetTypedField<Varies>(5, rep); }
        public Varies[] GetObservationValue() { return GetTypedField<Varies>(5); }
        public int ObservationValueRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
        public global::NHapi.Model.V251.Datatype.CE Units { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(6, 0); } }
        public global::NHapi.Model.V251.ST ReferencesRange { get { return GetTypedField<global::NHapi.Model.V251.ST>(7, 0); } }
        public global::NHapi.Model.V251.IS GetAbnormalFlags(int rep) { return GetTypedField<global::NHapi.Model.V251.IS>(8, rep); }
        public global::NHapi.Model.V251.IS[] GetAbnormalFlags() { return GetTypedField<global::NHapi.Model.V251.IS>(8); }
        public int AbnormalFlagsRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(8); } }
        public global::NHapi.Model.V251.NM Probability { get { return GetTypedField<global::NHapi.Model.V251.NM>(9, 0); } }
        public global::NHapi.Model.V251.ID GetNatureOfAbnormalTest(int rep) { return GetTypedField<global::NHapi.Model.V251.ID>(10, rep); }
        public global::NHapi.Model.V251.ID[] GetNatureOfAbnormalTest() { return GetTypedField<global::NHapi.Model.V251.ID>(10); }
        public int NatureOfAbnormalTestRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(10); } }
        public global::NHapi.Model.V251.ID ObservationResultStatus { get { return GetTypedField<global::NHapi.Model.V251.ID>(11, 0); } }
        public global::NHapi.Model.V251.Datatype.TS EffectiveDateOfReferenceRange { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(12, 0); } }
        public global::NHapi.Model.V251.ST UserDefinedAccessChecks { get { return GetTypedField<global::NHapi.Model.V251.ST>(13, 0); } }
        public global::NHapi.Model.V251.Datatype.TS DateTimeOfTheObservation { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(14, 0); } }
        public global::NHapi.Model.V251.Datatype.CE ProducerSID { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(15, 0); } }
        public global::NHapi.Model.V251.Datatype.XCN GetResponsibleObserver(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(16, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetResponsibleObserver() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(16); }
        public int ResponsibleObserverRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(16); } }
        public global::NHapi.Model.V251.Datatype.CE GetObservationMethod(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(17, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetObservationMethod() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(17); }
        public int ObservationMethodRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(17); } }
        public global::NHapi.Model.V251.Datatype.EI GetEquipmentInstanceIdentifier(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(18, rep); }
        public global::NHapi.Model.V251.Datatype.EI[] GetEquipmentInstanceIdentifier() { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(18); }
        public int EquipmentInstanceIdentifierRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(18); } }
        public global::NHapi.Model.V251.Datatype.TS DateTimeOfTheAnalysis { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(19, 0); } }
        public global::NHapi.Model.V251.ST Reserved20 { get { return GetTypedField<global::NHapi.Model.V251.ST>(20, 0); } }
        public global::NHapi.Model.V251.ST Reserved21 { get { return GetTypedField<global::NHapi.Model.V251.ST>(21, 0); } }
        public global::NHapi.Model.V251.ST Reserved22 { get { return GetTypedField<global::NHapi.Model.V251.ST>(22, 0); } }
        public global::NHapi.Model.V251.Datatype.XON PerformingOrganizationName { get { return GetTypedField<global::NHapi.Model.V251.Datatype.XON>(23, 0); } }
        public global::NHapi.Model.V251.Datatype.XAD PerformingOrganizationAddress { get { return GetTypedField<global::NHapi.Model.V251.Datatype.XAD>(24, 0); } }
        public global::NHapi.Model.V251.Datatype.XCN PerformingOrganizationMedicalDirector { get { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(25, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class NTE : AbstractSegment
    {
        public NTE(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.FT(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
        }

        public global::NHapi.Model.V251.SI SetIDNTE { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.ID SourceOfComment { get { return GetTypedField<global::NHapi.Model.V251.ID>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.FT GetComment(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.FT>(3, rep); }
        public global::NHapi.Model.V251.Datatype.FT[] GetComment() { return GetTypedField<global::NHapi.Model.V251.Datatype.FT>(3); }
        public int CommentRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(3); } }
        public global::NHapi.Model.V251.Datatype.CE CommentType { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(4, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class SPM : AbstractSegment
    {
        public SPM(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.Datatype.EIP(m));
            add(m => new global::NHapi.Model.V251.Datatype.EIP(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CQ(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.DR(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CQ(m));
            add(m => new global::NHapi.Model.V251.NM(m));
        }

        public global::NHapi.Model.V251.SI SetIDSPM { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.EIP SpecimenID { get { return GetTypedField<global::NHapi.Model.V251.Datatype.EIP>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.EIP GetSpecimenParentIDs(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.EIP>(3, rep); }
        public global::NHapi.Model.V251.Datatype.EIP[] GetSpecimenParentIDs() { return GetTypedField<global::NHapi.Model.V251.Datatype.EIP>(3); }
        public int SpecimenParentIDsRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(3); } }
        public global::NHapi.Model.V251.Datatype.CWE SpecimenType { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(4, 0); } }
        public global::NHapi.Model.V251.Datatype.CWE GetSpecimenTypeModifier(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(5, rep); }
        public global::NHapi.Model.V251.Datatype.CWE[] GetSpecimenTypeModifier() { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(5); }
        public int SpecimenTypeModifierRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
        public global::NHapi.Model.V251.Datatype.CWE GetSpecimenAdditives(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(6, rep); }
        public global::NHapi.Model.V251.Datatype.CWE[] GetSpecimenAdditives() { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(6); }
        public int SpecimenAdditivesRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(6); } }
        public global::NHapi.Model.V251.Datatype.CWE SpecimenCollectionMethod { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(7, 0); } }
        public global::NHapi.Model.V251.Datatype.CWE SpecimenSourceSite { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(8, 0); } }
        public global::NHapi.Model.V251.Datatype.CWE GetSpecimenSourceSiteModifier(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(9, rep); }
        public global::NHapi.Model.V251.Datatype.CWE[] GetSpecimenSourceSiteModifier() { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(9); }
        public int SpecimenSourceSiteModifierRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(9); } }
        public global::NHapi.Model.V251.Datatype.CWE SpecimenCollectionSite { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(10, 0); } }
        public global::NHapi.Model.V251.Datatype.CWE GetSpecimenRole(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(11, rep); }
        public global::NHapi.Model.V251.Datatype.CWE[] GetSpecimenRole() { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(11); }
        public int SpecimenRoleRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(11); } }
        public global::NHapi.Model.V251.Datatype.CQ SpecimenCollectionAmount { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CQ>(12, 0); } }
        public global::NHapi.Model.V251.NM GroupedSpecimenCount { get { return GetTypedField<global::NHapi.Model.V251.NM>(13, 0); } }
        public global::NHapi.Model.V251.ST GetSpecimenDescription(int rep) { return GetTypedField<global::NHapi.Model.V251.ST>(14, rep); }
        public global::NHapi.Model.V251.ST[] GetSpecimenDescription() { return GetTypedField<global::NHapi.Model.V251.ST>(14); }
        public int SpecimenDescriptionRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(14); } }
        public global::NHapi.Model.V251.Datatype.CWE GetSpecimenHandlingCode(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(15, rep); }
        public global::NHapi.Model.V251.Datatype.CWE[] GetSpecimenHandlingCode() { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(15); }
        public int SpecimenHandlingCodeRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(15); } }
        public global::NHapi.Model.V251.Datatype.CWE GetSpecimenRiskCode(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(16, rep); }
        public global::NHapi.Model.V251.Datatype.CWE[] GetSpecimenRiskCode() { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(16); }
        public int SpecimenRiskCodeRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(16); } }
        public global::NHapi.Model.V251.Datatype.DR SpecimenCollectionDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.DR>(17, 0); } }
        public global::NHapi.Model.V251.Datatype.TS SpecimenReceivedDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(18, 0); } }
        public global::NHapi.Model.V251.Datatype.TS SpecimenExpirationDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(19, 0); } }
        public global::NHapi.Model.V251.ID SpecimenAvailability { get { return GetTypedField<global::NHapi.Model.V251.ID>(20, 0); } }
        public global::NHapi.Model.V251.Datatype.CWE GetSpecimenRejectReason(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(21, rep); }
        public global::NHapi.Model.V251.Datatype.CWE[] GetSpecimenRejectReason() { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(21); }
        public int SpecimenRejectReasonRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(21); } }
        public global::NHapi.Model.V251.Datatype.CWE SpecimenQuality { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(22, 0); } }
        public global::NHapi.Model.V251.Datatype.CWE SpecimenAppropriateness { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(23, 0); } }
        public global::NHapi.Model.V251.Datatype.CWE GetSpecimenCondition(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(24, rep); }
        public global::NHapi.Model.V251.Datatype.CWE[] GetSpecimenCondition() { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(24); }
        public int SpecimenConditionRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(24); } }
        public global::NHapi.Model.V251.Datatype.CQ SpecimenCurrentQuantity { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CQ>(25, 0); } }
        public global::NHapi.Model.V251.NM NumberOfSpecimenContainers { get { return GetTypedField<global::NHapi.Model.V251.NM>(26, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class QPD : AbstractSegment
    {
        public QPD(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new Varies(m));
            add(m => new Varies(m));
            add(m => new Varies(m));
            add(m => new Varies(m));
            add(m => new Varies(m));
            add(m => new Varies(m));
            add(m => new Varies(m));
            add(m => new Varies(m));
        }

        public global::NHapi.Model.V251.Datatype.CE MessageQueryName { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(1, 0); } }
        public global::NHapi.Model.V251.ST QueryTag { get { return GetTypedField<global::NHapi.Model.V251.ST>(2, 0); } }
        public Varies UserParameters3 { get { return GetTypedField<Varies>(3, 0); } }
        public Varies UserParameters4 { get { return GetTypedField<Varies>(4, 0); } }
        public Varies UserParameters5 { get { return GetTypedField<Varies>(5, 0); } }
        public Varies UserParameters6 { get { return GetTypedField<Varies>(6, 0); } }
        public Varies UserParameters7 { get { return GetTypedField<Varies>(7, 0); } }
        public Varies UserParameters8 { get { return GetTypedField<Varies>(8, 0); } }
        public Varies UserParameters9 { get { return GetTypedField<Varies>(9, 0); } }
        public Varies UserParameters10 { get { return GetTypedField<Varies>(10, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class RCP : AbstractSegment
    {
        public RCP(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CQ(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.ID(m));
        }

        public global::NHapi.Model.V251.ID QueryPriority { get { return GetTypedField<global::NHapi.Model.V251.ID>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.CQ QuantityLimitedRequest { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CQ>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.CE ResponseModality { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(3, 0); } }
        public global::NHapi.Model.V251.Datatype.TS ExecutionAndDeliveryTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(4, 0); } }
        public global::NHapi.Model.V251.ID ModifyIndicator { get { return GetTypedField<global::NHapi.Model.V251.ID>(5, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class MSA : AbstractSegment
    {
        public MSA(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
        }

        public global::NHapi.Model.V251.ID AcknowledgmentCode { get { return GetTypedField<global::NHapi.Model.V251.ID>(1, 0); } }
        public global::NHapi.Model.V251.ST MessageControlID { get { return GetTypedField<global::NHapi.Model.V251.ST>(2, 0); } }
        public global::NHapi.Model.V251.ST TextMessage { get { return GetTypedField<global::NHapi.Model.V251.ST>(3, 0); } }
        public global::NHapi.Model.V251.NM ExpectedSequenceNumber { get { return GetTypedField<global::NHapi.Model.V251.NM>(4, 0); } }
        public global::NHapi.Model.V251.ID DelayedAcknowledgmentType { get { return GetTypedField<global::NHapi.Model.V251.ID>(5, 0); } }
        public global::NHapi.Model.V251.Datatype.CE ErrorCondition { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(6, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class ERR : AbstractSegment
    {
        public ERR(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // ERR-1 is declared as ST here; HL7 2.5.1 and NHapi type it as the ELD composite. The
            // standard ERR also has fields after 8, and in this stub those give a Varies.
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.ERL(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.TX(m));
            add(m => new global::NHapi.Model.V251.TX(m));
        }

        public global::NHapi.Model.V251.ST GetErrorCodeAndLocation(int rep) { return GetTypedField<global::NHapi.Model.V251.ST>(1, rep); }
        public global::NHapi.Model.V251.ST[] GetErrorCodeAndLocation() { return GetTypedField<global::NHapi.Model.V251.ST>(1); }
        public int ErrorCodeAndLocationRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(1); } }
        public global::NHapi.Model.V251.Datatype.ERL GetErrorLocation(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.ERL>(2, rep); }
        public global::NHapi.Model.V251.Datatype.ERL[] GetErrorLocation() { return GetTypedField<global::NHapi.Model.V251.Datatype.ERL>(2); }
        public int ErrorLocationRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(2); } }
        public global::NHapi.Model.V251.Datatype.CWE HL7ErrorCode { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(3, 0); } }
        public global::NHapi.Model.V251.ID Severity { get { return GetTypedField<global::NHapi.Model.V251.ID>(4, 0); } }
        public global::NHapi.Model.V251.Datatype.CWE ApplicationErrorCode { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(5, 0); } }
        public global::NHapi.Model.V251.ST GetApplicationErrorParameter(int rep) { return GetTypedField<global::NHapi.Model.V251.ST>(6, rep); }
        public global::NHapi.Model.V251.ST[] GetApplicationErrorParameter() { return GetTypedField<global::NHapi.Model.V251.ST>(6); }
        public int ApplicationErrorParameterRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(6); } }
        public global::NHapi.Model.V251.TX DiagnosticInformation { get { return GetTypedField<global::NHapi.Model.V251.TX>(7, 0); } }
        public global::NHapi.Model.V251.TX UserMessage { get { return GetTypedField<global::NHapi.Model.V251.TX>(8, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class QAK : AbstractSegment
    {
        public QAK(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.NM(m));
        }

        public global::NHapi.Model.V251.ST QueryTag { get { return GetTypedField<global::NHapi.Model.V251.ST>(1, 0); } }
        public global::NHapi.Model.V251.ID QueryResponseStatus { get { return GetTypedField<global::NHapi.Model.V251.ID>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.CE MessageQueryName { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(3, 0); } }
        public global::NHapi.Model.V251.NM HitCount { get { return GetTypedField<global::NHapi.Model.V251.NM>(4, 0); } }
        public global::NHapi.Model.V251.NM ThisPayload { get { return GetTypedField<global::NHapi.Model.V251.NM>(5, 0); } }
        public global::NHapi.Model.V251.NM HitsRemaining { get { return GetTypedField<global::NHapi.Model.V251.NM>(6, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class PD1 : AbstractSegment
    {
        public PD1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares PD1 fields 1 and 2 only, while the HL7 2.5.1 PD1 and NHapi's class have
            // many more. Here any later field gives a Varies holding a GenericPrimitive.
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.IS(m));
        }

        public global::NHapi.Model.V251.IS GetLivingDependency(int rep) { return GetTypedField<global::NHapi.Model.V251.IS>(1, rep); }
        public global::NHapi.Model.V251.IS[] GetLivingDependency() { return GetTypedField<global::NHapi.Model.V251.IS>(1); }
        public int LivingDependencyRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(1); } }
        public global::NHapi.Model.V251.IS LivingArrangement { get { return GetTypedField<global::NHapi.Model.V251.IS>(2, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class NK1 : AbstractSegment
    {
        public NK1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares NK1 fields 1 to 5 only, while the HL7 2.5.1 NK1 and NHapi's class go on
            // past the business phone number. Here later fields give a Varies.
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.Datatype.XPN(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.XAD(m));
            add(m => new global::NHapi.Model.V251.Datatype.XTN(m));
        }

        public global::NHapi.Model.V251.SI SetIDNK1 { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.XPN GetNKName(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XPN>(2, rep); }
        public global::NHapi.Model.V251.Datatype.XPN[] GetNKName() { return GetTypedField<global::NHapi.Model.V251.Datatype.XPN>(2); }
        public int NKNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(2); } }
        public global::NHapi.Model.V251.Datatype.CE Relationship { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(3, 0); } }
        public global::NHapi.Model.V251.Datatype.XAD GetAddress(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XAD>(4, rep); }
        public global::NHapi.Model.V251.Datatype.XAD[] GetAddress() { return GetTypedField<global::NHapi.Model.V251.Datatype.XAD>(4); }
        public int AddressRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(4); } }
        public global::NHapi.Model.V251.Datatype.XTN GetPhoneNumber(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(5, rep); }
        public global::NHapi.Model.V251.Datatype.XTN[] GetPhoneNumber() { return GetTypedField<global::NHapi.Model.V251.Datatype.XTN>(5); }
        public int PhoneNumberRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class PV2 : AbstractSegment
    {
        public PV2(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares only PV2-1, while the HL7 2.5.1 PV2 and NHapi's class have many more
            // fields. Here every later field gives a Varies holding a GenericPrimitive.
            add(m => new global::NHapi.Model.V251.Datatype.PL(m));
        }

        public global::NHapi.Model.V251.Datatype.PL PriorPendingLocation { get { return GetTypedField<global::NHapi.Model.V251.Datatype.PL>(1, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class DG1 : AbstractSegment
    {
        public DG1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares DG1 fields 1 to 6 only, while the HL7 2.5.1 DG1 and NHapi's class have
            // more, starting with the major diagnostic category. Here later fields give a Varies.
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.ID(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.IS(m));
        }

        public global::NHapi.Model.V251.SI SetIDDG1 { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.ID DiagnosisCodingMethod { get { return GetTypedField<global::NHapi.Model.V251.ID>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.CE DiagnosisCodeDG1 { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(3, 0); } }
        public global::NHapi.Model.V251.ST DiagnosisDescription { get { return GetTypedField<global::NHapi.Model.V251.ST>(4, 0); } }
        public global::NHapi.Model.V251.Datatype.TS DiagnosisDateTime { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(5, 0); } }
        public global::NHapi.Model.V251.IS DiagnosisType { get { return GetTypedField<global::NHapi.Model.V251.IS>(6, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class AL1 : AbstractSegment
    {
        public AL1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.DT(m));
        }

        public global::NHapi.Model.V251.SI SetIDAL1 { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.CE AllergenTypeCode { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.CE AllergenCodeMnemonicDescription { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(3, 0); } }
        public global::NHapi.Model.V251.Datatype.CE AllergySeverityCode { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(4, 0); } }
        public global::NHapi.Model.V251.ST GetAllergyReaction(int rep) { return GetTypedField<global::NHapi.Model.V251.ST>(5, rep); }
        public global::NHapi.Model.V251.ST[] GetAllergyReaction() { return GetTypedField<global::NHapi.Model.V251.ST>(5); }
        public int AllergyReactionRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
        public global::NHapi.Model.V251.DT IdentificationDate { get { return GetTypedField<global::NHapi.Model.V251.DT>(6, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class RXA : AbstractSegment
    {
        public RXA(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares RXA fields 1 to 20, while the HL7 2.5.1 RXA and NHapi's class go on with
            // field 21, the action code, and beyond. Here those give a Varies holding a
            // GenericPrimitive.
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V251.Datatype.LA2(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ID(m));
        }

        public global::NHapi.Model.V251.NM GiveSubIDCounter { get { return GetTypedField<global::NHapi.Model.V251.NM>(1, 0); } }
        public global::NHapi.Model.V251.NM AdministrationSubIDCounter { get { return GetTypedField<global::NHapi.Model.V251.NM>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.TS DateTimeStartOfAdministration { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(3, 0); } }
        public global::NHapi.Model.V251.Datatype.TS DateTimeEndOfAdministration { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(4, 0); } }
        public global::NHapi.Model.V251.Datatype.CE AdministeredCode { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(5, 0); } }
        public global::NHapi.Model.V251.NM AdministeredAmount { get { return GetTypedField<global::NHapi.Model.V251.NM>(6, 0); } }
        public global::NHapi.Model.V251.Datatype.CE AdministeredUnits { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(7, 0); } }
        public global::NHapi.Model.V251.Datatype.CE AdministeredDosageForm { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(8, 0); } }
        public global::NHapi.Model.V251.Datatype.CE GetAdministrationNotes(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(9, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetAdministrationNotes() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(9); }
        public int AdministrationNotesRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(9); } }
        public global::NHapi.Model.V251.Datatype.XCN GetAdministeringProvider(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(10, rep); }
        public global::NHapi.Model.V251.Datatype.XCN[] GetAdministeringProvider() { return GetTypedField<global::NHapi.Model.V251.Datatype.XCN>(10); }
        public int AdministeringProviderRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(10); } }
        public global::NHapi.Model.V251.Datatype.LA2 AdministeredAtLocation { get { return GetTypedField<global::NHapi.Model.V251.Datatype.LA2>(11, 0); } }
        public global::NHapi.Model.V251.ST AdministeredPerTimeUnit { get { return GetTypedField<global::NHapi.Model.V251.ST>(12, 0); } }
        public global::NHapi.Model.V251.NM AdministeredStrength { get { return GetTypedField<global::NHapi.Model.V251.NM>(13, 0); } }
        public global::NHapi.Model.V251.Datatype.CE AdministeredStrengthUnits { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(14, 0); } }
        public global::NHapi.Model.V251.ST GetSubstanceLotNumber(int rep) { return GetTypedField<global::NHapi.Model.V251.ST>(15, rep); }
        public global::NHapi.Model.V251.ST[] GetSubstanceLotNumber() { return GetTypedField<global::NHapi.Model.V251.ST>(15); }
        public int SubstanceLotNumberRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(15); } }
        public global::NHapi.Model.V251.Datatype.TS GetSubstanceExpirationDate(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(16, rep); }
        public global::NHapi.Model.V251.Datatype.TS[] GetSubstanceExpirationDate() { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(16); }
        public int SubstanceExpirationDateRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(16); } }
        public global::NHapi.Model.V251.Datatype.CE GetSubstanceManufacturerName(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(17, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetSubstanceManufacturerName() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(17); }
        public int SubstanceManufacturerNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(17); } }
        public global::NHapi.Model.V251.Datatype.CE GetSubstanceTreatmentRefusalReason(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(18, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetSubstanceTreatmentRefusalReason() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(18); }
        public int SubstanceTreatmentRefusalReasonRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(18); } }
        public global::NHapi.Model.V251.Datatype.CE GetIndication(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(19, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetIndication() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(19); }
        public int IndicationRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(19); } }
        public global::NHapi.Model.V251.ID CompletionStatus { get { return GetTypedField<global::NHapi.Model.V251.ID>(20, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class RXR : AbstractSegment
    {
        public RXR(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares RXR fields 1 and 2 only, while the HL7 2.5.1 RXR and NHapi's class have
            // more, starting with the administration device. Here later fields give a Varies.
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CWE(m));
        }

        public global::NHapi.Model.V251.Datatype.CE Route { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.CWE AdministrationSite { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CWE>(2, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class IN1 : AbstractSegment
    {
        public IN1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares IN1 fields 1 to 4 only, while the HL7 2.5.1 IN1 and NHapi's class have many
            // more, starting with the insurance company address. Here later fields give a Varies.
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CX(m));
            add(m => new global::NHapi.Model.V251.Datatype.XON(m));
        }

        public global::NHapi.Model.V251.SI SetIDIN1 { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.Datatype.CE InsurancePlanID { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(2, 0); } }
        public global::NHapi.Model.V251.Datatype.CX GetInsuranceCompanyID(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(3, rep); }
        public global::NHapi.Model.V251.Datatype.CX[] GetInsuranceCompanyID() { return GetTypedField<global::NHapi.Model.V251.Datatype.CX>(3); }
        public int InsuranceCompanyIDRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(3); } }
        public global::NHapi.Model.V251.Datatype.XON GetInsuranceCompanyName(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.XON>(4, rep); }
        public global::NHapi.Model.V251.Datatype.XON[] GetInsuranceCompanyName() { return GetTypedField<global::NHapi.Model.V251.Datatype.XON>(4); }
        public int InsuranceCompanyNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(4); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class TQ1 : AbstractSegment
    {
        public TQ1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares only TQ1-1, while the HL7 2.5.1 TQ1 and NHapi's class have more fields,
            // starting with quantity. Here later fields give a Varies holding a GenericPrimitive.
            add(m => new global::NHapi.Model.V251.SI(m));
        }

        public global::NHapi.Model.V251.SI SetIDTQ1 { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class CTD : AbstractSegment
    {
        public CTD(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares only CTD-1, while the HL7 2.5.1 CTD and NHapi's class have more fields,
            // such as contact name and address. Here later fields give a Varies.
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
        }

        public global::NHapi.Model.V251.Datatype.CE GetContactRole(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(1, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetContactRole() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(1); }
        public int ContactRoleRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(1); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class FT1 : AbstractSegment
    {
        public FT1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares FT1 fields 1 to 19, while the HL7 2.5.1 FT1 and NHapi's class go on with
            // field 20, performed by code, and beyond. Here those give a Varies.
            add(m => new global::NHapi.Model.V251.SI(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.Datatype.DR(m));
            add(m => new global::NHapi.Model.V251.Datatype.TS(m));
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.NM(m));
            add(m => new global::NHapi.Model.V251.Datatype.CP(m));
            add(m => new global::NHapi.Model.V251.Datatype.CP(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
            add(m => new global::NHapi.Model.V251.Datatype.CP(m));
            add(m => new global::NHapi.Model.V251.Datatype.PL(m));
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.IS(m));
            add(m => new global::NHapi.Model.V251.Datatype.CE(m));
        }

        public global::NHapi.Model.V251.SI SetIDFT1 { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
        public global::NHapi.Model.V251.ST TransactionID { get { return GetTypedField<global::NHapi.Model.V251.ST>(2, 0); } }
        public global::NHapi.Model.V251.ST TransactionBatchID { get { return GetTypedField<global::NHapi.Model.V251.ST>(3, 0); } }
        public global::NHapi.Model.V251.Datatype.DR TransactionDate { get { return GetTypedField<global::NHapi.Model.V251.Datatype.DR>(4, 0); } }
        public global::NHapi.Model.V251.Datatype.TS TransactionPostingDate { get { return GetTypedField<global::NHapi.Model.V251.Datatype.TS>(5, 0); } }
        public global::NHapi.Model.V251.IS TransactionType { get { return GetTypedField<global::NHapi.Model.V251.IS>(6, 0); } }
        public global::NHapi.Model.V251.Datatype.CE TransactionCode { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(7, 0); } }
        public global::NHapi.Model.V251.ST TransactionDescription { get { return GetTypedField<global::NHapi.Model.V251.ST>(8, 0); } }
        public global::NHapi.Model.V251.ST TransactionDescriptionAlt { get { return GetTypedField<global::NHapi.Model.V251.ST>(9, 0); } }
        public global::NHapi.Model.V251.NM TransactionQuantity { get { return GetTypedField<global::NHapi.Model.V251.NM>(10, 0); } }
        public global::NHapi.Model.V251.Datatype.CP TransactionAmountExtended { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CP>(11, 0); } }
        public global::NHapi.Model.V251.Datatype.CP TransactionAmountUnit { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CP>(12, 0); } }
        public global::NHapi.Model.V251.Datatype.CE DepartmentCode { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(13, 0); } }
        public global::NHapi.Model.V251.Datatype.CE InsurancePlanID { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(14, 0); } }
        public global::NHapi.Model.V251.Datatype.CP InsuranceAmount { get { return GetTypedField<global::NHapi.Model.V251.Datatype.CP>(15, 0); } }
        public global::NHapi.Model.V251.Datatype.PL AssignedPatientLocation { get { return GetTypedField<global::NHapi.Model.V251.Datatype.PL>(16, 0); } }
        public global::NHapi.Model.V251.IS FeeSchedule { get { return GetTypedField<global::NHapi.Model.V251.IS>(17, 0); } }
        public global::NHapi.Model.V251.IS PatientType { get { return GetTypedField<global::NHapi.Model.V251.IS>(18, 0); } }
        public global::NHapi.Model.V251.Datatype.CE GetDiagnosisCodeFT1(int rep) { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(19, rep); }
        public global::NHapi.Model.V251.Datatype.CE[] GetDiagnosisCodeFT1() { return GetTypedField<global::NHapi.Model.V251.Datatype.CE>(19); }
        public int DiagnosisCodeFT1RepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(19); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class CTI : AbstractSegment
    {
        public CTI(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares only CTI-1, while the HL7 2.5.1 CTI and NHapi's class also have the study
            // phase and scheduled time point. Here those give a Varies.
            add(m => new global::NHapi.Model.V251.Datatype.EI(m));
        }

        public global::NHapi.Model.V251.Datatype.EI SponsorStudyID { get { return GetTypedField<global::NHapi.Model.V251.Datatype.EI>(1, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class DSC : AbstractSegment
    {
        public DSC(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V251.ST(m));
            add(m => new global::NHapi.Model.V251.ID(m));
        }

        public global::NHapi.Model.V251.ST ContinuationPointer { get { return GetTypedField<global::NHapi.Model.V251.ST>(1, 0); } }
        public global::NHapi.Model.V251.ID ContinuationStyle { get { return GetTypedField<global::NHapi.Model.V251.ID>(2, 0); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class ORU_R01_VISIT : AbstractGroup
    {
        public ORU_R01_VISIT(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add("PV1", typeof(global::NHapi.Model.V251.Segment.PV1), true, false);
            add("PV2", typeof(global::NHapi.Model.V251.Segment.PV2), false, false);
        }

        public global::NHapi.Model.V251.Segment.PV1 PV1 { get { return GetStructure<global::NHapi.Model.V251.Segment.PV1>("PV1"); } }
        public global::NHapi.Model.V251.Segment.PV2 PV2 { get { return GetStructure<global::NHapi.Model.V251.Segment.PV2>("PV2"); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class ORU_R01_PATIENT : AbstractGroup
    {
        public ORU_R01_PATIENT(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add("PID", typeof(global::NHapi.Model.V251.Segment.PID), true, false);
            add("PD1", typeof(global::NHapi.Model.V251.Segment.PD1), false, false);
            add("NTE", typeof(global::NHapi.Model.V251.Segment.NTE), false, true);
            add("NK1", typeof(global::NHapi.Model.V251.Segment.NK1), false, true);
            add("VISIT", typeof(global::NHapi.Model.V251.Group.ORU_R01_VISIT), false, false);
        }

        public global::NHapi.Model.V251.Segment.PID PID { get { return GetStructure<global::NHapi.Model.V251.Segment.PID>("PID"); } }
        public global::NHapi.Model.V251.Segment.PD1 PD1 { get { return GetStructure<global::NHapi.Model.V251.Segment.PD1>("PD1"); } }
        public global::NHapi.Model.V251.Segment.NTE NTE { get { return GetStructure<global::NHapi.Model.V251.Segment.NTE>("NTE"); } }
        public global::NHapi.Model.V251.Segment.NTE GetNTE() { return GetStructure<global::NHapi.Model.V251.Segment.NTE>("NTE", 0); }
        public global::NHapi.Model.V251.Segment.NTE GetNTE(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.NTE>("NTE", rep); }
        public int NTERepetitionsUsed { get { return currentReps("NTE"); } }
        public global::NHapi.Model.V251.Segment.NK1 NK1 { get { return GetStructure<global::NHapi.Model.V251.Segment.NK1>("NK1"); } }
        public global::NHapi.Model.V251.Segment.NK1 GetNK1() { return GetStructure<global::NHapi.Model.V251.Segment.NK1>("NK1", 0); }
        public global::NHapi.Model.V251.Segment.NK1 GetNK1(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.NK1>("NK1", rep); }
        public int NK1RepetitionsUsed { get { return currentReps("NK1"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_VISIT VISIT { get { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_VISIT>("VISIT"); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class ORU_R01_TIMING_QTY : AbstractGroup
    {
        public ORU_R01_TIMING_QTY(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // This stub's group declares only TQ1. NHapi's ORU_R01_TIMING_QTY also declares an
            // optional repeating TQ2, so here a TQ2 segment has no place in this group.
            add("TQ1", typeof(global::NHapi.Model.V251.Segment.TQ1), true, false);
        }

        public global::NHapi.Model.V251.Segment.TQ1 TQ1 { get { return GetStructure<global::NHapi.Model.V251.Segment.TQ1>("TQ1"); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class ORU_R01_OBSERVATION : AbstractGroup
    {
        public ORU_R01_OBSERVATION(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add("OBX", typeof(global::NHapi.Model.V251.Segment.OBX), true, false);
            add("NTE", typeof(global::NHapi.Model.V251.Segment.NTE), false, true);
        }

        public global::NHapi.Model.V251.Segment.OBX OBX { get { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX"); } }
        public global::NHapi.Model.V251.Segment.NTE NTE { get { return GetStructure<global::NHapi.Model.V251.Segment.NTE>("NTE"); } }
        public global::NHapi.Model.V251.Segment.NTE GetNTE() { return GetStructure<global::NHapi.Model.V251.Segment.NTE>("NTE", 0); }
        public global::NHapi.Model.V251.Segment.NTE GetNTE(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.NTE>("NTE", rep); }
        public int NTERepetitionsUsed { get { return currentReps("NTE"); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class ORU_R01_SPECIMEN : AbstractGroup
    {
        public ORU_R01_SPECIMEN(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add("SPM", typeof(global::NHapi.Model.V251.Segment.SPM), true, false);
            add("OBX", typeof(global::NHapi.Model.V251.Segment.OBX), false, true);
        }

        public global::NHapi.Model.V251.Segment.SPM SPM { get { return GetStructure<global::NHapi.Model.V251.Segment.SPM>("SPM"); } }
        public global::NHapi.Model.V251.Segment.OBX OBX { get { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX"); } }
        public global::NHapi.Model.V251.Segment.OBX GetOBX() { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX", 0); }
        public global::NHapi.Model.V251.Segment.OBX GetOBX(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX", rep); }
        public int OBXRepetitionsUsed { get { return currentReps("OBX"); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class ORU_R01_ORDER_OBSERVATION : AbstractGroup
    {
        public ORU_R01_ORDER_OBSERVATION(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add("ORC", typeof(global::NHapi.Model.V251.Segment.ORC), false, false);
            add("OBR", typeof(global::NHapi.Model.V251.Segment.OBR), true, false);
            add("NTE", typeof(global::NHapi.Model.V251.Segment.NTE), false, true);
            add("TIMING_QTY", typeof(global::NHapi.Model.V251.Group.ORU_R01_TIMING_QTY), false, true);
            add("CTD", typeof(global::NHapi.Model.V251.Segment.CTD), false, false);
            add("OBSERVATION", typeof(global::NHapi.Model.V251.Group.ORU_R01_OBSERVATION), false, true);
            add("FT1", typeof(global::NHapi.Model.V251.Segment.FT1), false, true);
            add("CTI", typeof(global::NHapi.Model.V251.Segment.CTI), false, true);
            add("SPECIMEN", typeof(global::NHapi.Model.V251.Group.ORU_R01_SPECIMEN), false, true);
        }

        public global::NHapi.Model.V251.Segment.ORC ORC { get { return GetStructure<global::NHapi.Model.V251.Segment.ORC>("ORC"); } }
        public global::NHapi.Model.V251.Segment.OBR OBR { get { return GetStructure<global::NHapi.Model.V251.Segment.OBR>("OBR"); } }
        public global::NHapi.Model.V251.Segment.NTE NTE { get { return GetStructure<global::NHapi.Model.V251.Segment.NTE>("NTE"); } }
        public global::NHapi.Model.V251.Segment.NTE GetNTE() { return GetStructure<global::NHapi.Model.V251.Segment.NTE>("NTE", 0); }
        public global::NHapi.Model.V251.Segment.NTE GetNTE(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.NTE>("NTE", rep); }
        public int NTERepetitionsUsed { get { return currentReps("NTE"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_TIMING_QTY TIMING_QTY { get { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_TIMING_QTY>("TIMING_QTY"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_TIMING_QTY GetTIMING_QTY() { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_TIMING_QTY>("TIMING_QTY", 0); }
        public global::NHapi.Model.V251.Group.ORU_R01_TIMING_QTY GetTIMING_QTY(int rep) { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_TIMING_QTY>("TIMING_QTY", rep); }
        public int TIMING_QTYRepetitionsUsed { get { return currentReps("TIMING_QTY"); } }
        public global::NHapi.Model.V251.Segment.CTD CTD { get { return GetStructure<global::NHapi.Model.V251.Segment.CTD>("CTD"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_OBSERVATION OBSERVATION { get { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_OBSERVATION>("OBSERVATION"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_OBSERVATION GetOBSERVATION() { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_OBSERVATION>("OBSERVATION", 0); }
        public global::NHapi.Model.V251.Group.ORU_R01_OBSERVATION GetOBSERVATION(int rep) { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_OBSERVATION>("OBSERVATION", rep); }
        public int OBSERVATIONRepetitionsUsed { get { return currentReps("OBSERVATION"); } }
        public global::NHapi.Model.V251.Segment.FT1 FT1 { get { return GetStructure<global::NHapi.Model.V251.Segment.FT1>("FT1"); } }
        public global::NHapi.Model.V251.Segment.FT1 GetFT1() { return GetStructure<global::NHapi.Model.V251.Segment.FT1>("FT1", 0); }
        public global::NHapi.Model.V251.Segment.FT1 GetFT1(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.FT1>("FT1", rep); }
        public int FT1RepetitionsUsed { get { return currentReps("FT1"); } }
        public global::NHapi.Model.V251.Segment.CTI CTI { get { return GetStructure<global::NHapi.Model.V251.Segment.CTI>("CTI"); } }
        public global::NHapi.Model.V251.Segment.CTI GetCTI() { return GetStructure<global::NHapi.Model.V251.Segment.CTI>("CTI", 0); }
        public global::NHapi.Model.V251.Segment.CTI GetCTI(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.CTI>("CTI", rep); }
        public int CTIRepetitionsUsed { get { return currentReps("CTI"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_SPECIMEN SPECIMEN { get { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_SPECIMEN>("SPECIMEN"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_SPECIMEN GetSPECIMEN() { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_SPECIMEN>("SPECIMEN", 0); }
        public global::NHapi.Model.V251.Group.ORU_R01_SPECIMEN GetSPECIMEN(int rep) { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_SPECIMEN>("SPECIMEN", rep); }
        public int SPECIMENRepetitionsUsed { get { return currentReps("SPECIMEN"); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class ORU_R01_PATIENT_RESULT : AbstractGroup
    {
        public ORU_R01_PATIENT_RESULT(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add("PATIENT", typeof(global::NHapi.Model.V251.Group.ORU_R01_PATIENT), false, false);
            add("ORDER_OBSERVATION", typeof(global::NHapi.Model.V251.Group.ORU_R01_ORDER_OBSERVATION), true, true);
        }

        public global::NHapi.Model.V251.Group.ORU_R01_PATIENT PATIENT { get { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_PATIENT>("PATIENT"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_ORDER_OBSERVATION ORDER_OBSERVATION { get { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_ORDER_OBSERVATION>("ORDER_OBSERVATION"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_ORDER_OBSERVATION GetORDER_OBSERVATION() { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_ORDER_OBSERVATION>("ORDER_OBSERVATION", 0); }
        public global::NHapi.Model.V251.Group.ORU_R01_ORDER_OBSERVATION GetORDER_OBSERVATION(int rep) { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_ORDER_OBSERVATION>("ORDER_OBSERVATION", rep); }
        public int ORDER_OBSERVATIONRepetitionsUsed { get { return currentReps("ORDER_OBSERVATION"); } }
    }
}

namespace NHapi.Model.V251.Message
{
    public class ORU_R01 : AbstractMessage
    {
        public ORU_R01() : this(new DefaultModelClassFactory()) { }

        public ORU_R01(IModelClassFactory factory) : base(factory)
        {
            add("MSH", typeof(global::NHapi.Model.V251.Segment.MSH), true, false);
            add("SFT", typeof(global::NHapi.Model.V251.Segment.SFT), false, true);
            add("PATIENT_RESULT", typeof(global::NHapi.Model.V251.Group.ORU_R01_PATIENT_RESULT), true, true);
            add("DSC", typeof(global::NHapi.Model.V251.Segment.DSC), false, false);
        }

        public global::NHapi.Model.V251.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V251.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V251.Segment.SFT SFT { get { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT"); } }
        public global::NHapi.Model.V251.Segment.SFT GetSFT() { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", 0); }
        public global::NHapi.Model.V251.Segment.SFT GetSFT(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", rep); }
        public int SFTRepetitionsUsed { get { return currentReps("SFT"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_PATIENT_RESULT PATIENT_RESULT { get { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_PATIENT_RESULT>("PATIENT_RESULT"); } }
        public global::NHapi.Model.V251.Group.ORU_R01_PATIENT_RESULT GetPATIENT_RESULT() { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_PATIENT_RESULT>("PATIENT_RESULT", 0); }
        public global::NHapi.Model.V251.Group.ORU_R01_PATIENT_RESULT GetPATIENT_RESULT(int rep) { return GetStructure<global::NHapi.Model.V251.Group.ORU_R01_PATIENT_RESULT>("PATIENT_RESULT", rep); }
        public int PATIENT_RESULTRepetitionsUsed { get { return currentReps("PATIENT_RESULT"); } }
        public global::NHapi.Model.V251.Segment.DSC DSC { get { return GetStructure<global::NHapi.Model.V251.Segment.DSC>("DSC"); } }
    }
}

namespace NHapi.Model.V251.Message
{
    public class QBP_Q11 : AbstractMessage
    {
        public QBP_Q11() : this(new DefaultModelClassFactory()) { }

        public QBP_Q11(IModelClassFactory factory) : base(factory)
        {
            add("MSH", typeof(global::NHapi.Model.V251.Segment.MSH), true, false);
            add("SFT", typeof(global::NHapi.Model.V251.Segment.SFT), false, true);
            add("QPD", typeof(global::NHapi.Model.V251.Segment.QPD), true, false);
            add("RCP", typeof(global::NHapi.Model.V251.Segment.RCP), true, false);
            add("DSC", typeof(global::NHapi.Model.V251.Segment.DSC), false, false);
        }

        public global::NHapi.Model.V251.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V251.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V251.Segment.SFT SFT { get { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT"); } }
        public global::NHapi.Model.V251.Segment.SFT GetSFT() { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", 0); }
        public global::NHapi.Model.V251.Segment.SFT GetSFT(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", rep); }
        public int SFTRepetitionsUsed { get { return currentReps("SFT"); } }
        public global::NHapi.Model.V251.Segment.QPD QPD { get { return GetStructure<global::NHapi.Model.V251.Segment.QPD>("QPD"); } }
        public global::NHapi.Model.V251.Segment.RCP RCP { get { return GetStructure<global::NHapi.Model.V251.Segment.RCP>("RCP"); } }
        public global::NHapi.Model.V251.Segment.DSC DSC { get { return GetStructure<global::NHapi.Model.V251.Segment.DSC>("DSC"); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class RSP_K11_ROW_DEFINITION : AbstractGroup
    {
        public RSP_K11_ROW_DEFINITION(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add("RDF", typeof(global::NHapi.Model.V251.Segment.RDF), true, false);
            add("RDT", typeof(global::NHapi.Model.V251.Segment.RDT), false, true);
        }

        public global::NHapi.Model.V251.Segment.RDF RDF { get { return GetStructure<global::NHapi.Model.V251.Segment.RDF>("RDF"); } }
        public global::NHapi.Model.V251.Segment.RDT RDT { get { return GetStructure<global::NHapi.Model.V251.Segment.RDT>("RDT"); } }
        public global::NHapi.Model.V251.Segment.RDT GetRDT() { return GetStructure<global::NHapi.Model.V251.Segment.RDT>("RDT", 0); }
        public global::NHapi.Model.V251.Segment.RDT GetRDT(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.RDT>("RDT", rep); }
        public int RDTRepetitionsUsed { get { return currentReps("RDT"); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class RDF : AbstractSegment
    {
        public RDF(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares only RDF-1, while the HL7 2.5.1 RDF and NHapi's class also have the column
            // description as field 2. Here that field gives a Varies.
            add(m => new global::NHapi.Model.V251.NM(m));
        }

        public global::NHapi.Model.V251.NM NumberOfColumnsPerRow { get { return GetTypedField<global::NHapi.Model.V251.NM>(1, 0); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class RDT : AbstractSegment
    {
        public RDT(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new Varies(m));
        }

        public Varies ColumnValue { get { return GetTypedField<Varies>(1, 0); } }
    }
}

namespace NHapi.Model.V251.Message
{
    public class RSP_K11 : AbstractMessage
    {
        public RSP_K11() : this(new DefaultModelClassFactory()) { }

        public RSP_K11(IModelClassFactory factory) : base(factory)
        {
            add("MSH", typeof(global::NHapi.Model.V251.Segment.MSH), true, false);
            add("SFT", typeof(global::NHapi.Model.V251.Segment.SFT), false, true);
            add("MSA", typeof(global::NHapi.Model.V251.Segment.MSA), true, false);
            add("ERR", typeof(global::NHapi.Model.V251.Segment.ERR), false, false);
            add("QAK", typeof(global::NHapi.Model.V251.Segment.QAK), true, false);
            add("QPD", typeof(global::NHapi.Model.V251.Segment.QPD), true, false);
            add("ROW_DEFINITION", typeof(global::NHapi.Model.V251.Group.RSP_K11_ROW_DEFINITION), false, false);
            add("DSC", typeof(global::NHapi.Model.V251.Segment.DSC), false, false);
        }

        public global::NHapi.Model.V251.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V251.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V251.Segment.SFT SFT { get { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT"); } }
        public global::NHapi.Model.V251.Segment.SFT GetSFT() { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", 0); }
        public global::NHapi.Model.V251.Segment.SFT GetSFT(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", rep); }
        public int SFTRepetitionsUsed { get { return currentReps("SFT"); } }
        public global::NHapi.Model.V251.Segment.MSA MSA { get { return GetStructure<global::NHapi.Model.V251.Segment.MSA>("MSA"); } }
        public global::NHapi.Model.V251.Segment.ERR ERR { get { return GetStructure<global::NHapi.Model.V251.Segment.ERR>("ERR"); } }
        public global::NHapi.Model.V251.Segment.QAK QAK { get { return GetStructure<global::NHapi.Model.V251.Segment.QAK>("QAK"); } }
        public global::NHapi.Model.V251.Segment.QPD QPD { get { return GetStructure<global::NHapi.Model.V251.Segment.QPD>("QPD"); } }
        public global::NHapi.Model.V251.Group.RSP_K11_ROW_DEFINITION ROW_DEFINITION { get { return GetStructure<global::NHapi.Model.V251.Group.RSP_K11_ROW_DEFINITION>("ROW_DEFINITION"); } }
        public global::NHapi.Model.V251.Segment.DSC DSC { get { return GetStructure<global::NHapi.Model.V251.Segment.DSC>("DSC"); } }
    }
}

namespace NHapi.Model.V251.Message
{
    public class ACK : AbstractMessage
    {
        public ACK() : this(new DefaultModelClassFactory()) { }

        public ACK(IModelClassFactory factory) : base(factory)
        {
            add("MSH", typeof(global::NHapi.Model.V251.Segment.MSH), true, false);
            add("SFT", typeof(global::NHapi.Model.V251.Segment.SFT), false, true);
            add("MSA", typeof(global::NHapi.Model.V251.Segment.MSA), true, false);
            add("ERR", typeof(global::NHapi.Model.V251.Segment.ERR), false, true);
        }

        public global::NHapi.Model.V251.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V251.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V251.Segment.SFT SFT { get { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT"); } }
        public global::NHapi.Model.V251.Segment.SFT GetSFT() { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", 0); }
        public global::NHapi.Model.V251.Segment.SFT GetSFT(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", rep); }
        public int SFTRepetitionsUsed { get { return currentReps("SFT"); } }
        public global::NHapi.Model.V251.Segment.MSA MSA { get { return GetStructure<global::NHapi.Model.V251.Segment.MSA>("MSA"); } }
        public global::NHapi.Model.V251.Segment.ERR ERR { get { return GetStructure<global::NHapi.Model.V251.Segment.ERR>("ERR"); } }
        public global::NHapi.Model.V251.Segment.ERR GetERR() { return GetStructure<global::NHapi.Model.V251.Segment.ERR>("ERR", 0); }
        public global::NHapi.Model.V251.Segment.ERR GetERR(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.ERR>("ERR", rep); }
        public int ERRRepetitionsUsed { get { return currentReps("ERR"); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class ADT_A05_PROCEDURE : AbstractGroup
    {
        public ADT_A05_PROCEDURE(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // This stub's group declares only PR1. NHapi's ADT_A05_PROCEDURE also declares an
            // optional repeating ROL after it.
            add("PR1", typeof(global::NHapi.Model.V251.Segment.PR1), true, false);
        }

        public global::NHapi.Model.V251.Segment.PR1 PR1 { get { return GetStructure<global::NHapi.Model.V251.Segment.PR1>("PR1"); } }
    }
}

namespace NHapi.Model.V251.Segment
{
    public class PR1 : AbstractSegment
    {
        public PR1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares only PR1-1, while the HL7 2.5.1 PR1 and NHapi's class have many more
            // fields, starting with the procedure coding method. Here later fields give a Varies.
            add(m => new global::NHapi.Model.V251.SI(m));
        }

        public global::NHapi.Model.V251.SI SetIDPR1 { get { return GetTypedField<global::NHapi.Model.V251.SI>(1, 0); } }
    }
}

namespace NHapi.Model.V251.Group
{
    public class ADT_A05_INSURANCE : AbstractGroup
    {
        public ADT_A05_INSURANCE(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // This stub's group declares only IN1. NHapi's ADT_A05_INSURANCE also declares IN2,
            // IN3 and ROL after it.
            add("IN1", typeof(global::NHapi.Model.V251.Segment.IN1), true, false);
        }

        public global::NHapi.Model.V251.Segment.IN1 IN1 { get { return GetStructure<global::NHapi.Model.V251.Segment.IN1>("IN1"); } }
    }
}

namespace NHapi.Model.V251.Message
{
    public class ADT_A05 : AbstractMessage
    {
        public ADT_A05() : this(new DefaultModelClassFactory()) { }

        public ADT_A05(IModelClassFactory factory) : base(factory)
        {
            // NHapi's ADT_A05 also declares ROL, DB1, DRG, GT1, ACC, UB1 and UB2 among these
            // structures. With this stub's list, Place finds no child for those segment names.
            add("MSH", typeof(global::NHapi.Model.V251.Segment.MSH), true, false);
            add("SFT", typeof(global::NHapi.Model.V251.Segment.SFT), false, true);
            add("EVN", typeof(global::NHapi.Model.V251.Segment.EVN), true, false);
            add("PID", typeof(global::NHapi.Model.V251.Segment.PID), true, false);
            add("PD1", typeof(global::NHapi.Model.V251.Segment.PD1), false, false);
            add("NK1", typeof(global::NHapi.Model.V251.Segment.NK1), false, true);
            add("PV1", typeof(global::NHapi.Model.V251.Segment.PV1), true, false);
            add("PV2", typeof(global::NHapi.Model.V251.Segment.PV2), false, false);
            add("OBX", typeof(global::NHapi.Model.V251.Segment.OBX), false, true);
            add("AL1", typeof(global::NHapi.Model.V251.Segment.AL1), false, true);
            add("DG1", typeof(global::NHapi.Model.V251.Segment.DG1), false, true);
            add("PROCEDURE", typeof(global::NHapi.Model.V251.Group.ADT_A05_PROCEDURE), false, true);
            add("INSURANCE", typeof(global::NHapi.Model.V251.Group.ADT_A05_INSURANCE), false, true);
        }

        public global::NHapi.Model.V251.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V251.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V251.Segment.SFT SFT { get { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT"); } }
        public global::NHapi.Model.V251.Segment.SFT GetSFT() { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", 0); }
        public global::NHapi.Model.V251.Segment.SFT GetSFT(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", rep); }
        public int SFTRepetitionsUsed { get { return currentReps("SFT"); } }
        public global::NHapi.Model.V251.Segment.EVN EVN { get { return GetStructure<global::NHapi.Model.V251.Segment.EVN>("EVN"); } }
        public global::NHapi.Model.V251.Segment.PID PID { get { return GetStructure<global::NHapi.Model.V251.Segment.PID>("PID"); } }
        public global::NHapi.Model.V251.Segment.PD1 PD1 { get { return GetStructure<global::NHapi.Model.V251.Segment.PD1>("PD1"); } }
        public global::NHapi.Model.V251.Segment.NK1 NK1 { get { return GetStructure<global::NHapi.Model.V251.Segment.NK1>("NK1"); } }
        public global::NHapi.Model.V251.Segment.NK1 GetNK1() { return GetStructure<global::NHapi.Model.V251.Segment.NK1>("NK1", 0); }
        public global::NHapi.Model.V251.Segment.NK1 GetNK1(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.NK1>("NK1", rep); }
        public int NK1RepetitionsUsed { get { return currentReps("NK1"); } }
        public global::NHapi.Model.V251.Segment.PV1 PV1 { get { return GetStructure<global::NHapi.Model.V251.Segment.PV1>("PV1"); } }
        public global::NHapi.Model.V251.Segment.PV2 PV2 { get { return GetStructure<global::NHapi.Model.V251.Segment.PV2>("PV2"); } }
        public global::NHapi.Model.V251.Segment.OBX OBX { get { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX"); } }
        public global::NHapi.Model.V251.Segment.OBX GetOBX() { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX", 0); }
        public global::NHapi.Model.V251.Segment.OBX GetOBX(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX", rep); }
        public int OBXRepetitionsUsed { get { return currentReps("OBX"); } }
        public global::NHapi.Model.V251.Segment.AL1 AL1 { get { return GetStructure<global::NHapi.Model.V251.Segment.AL1>("AL1"); } }
        public global::NHapi.Model.V251.Segment.AL1 GetAL1() { return GetStructure<global::NHapi.Model.V251.Segment.AL1>("AL1", 0); }
        public global::NHapi.Model.V251.Segment.AL1 GetAL1(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.AL1>("AL1", rep); }
        public int AL1RepetitionsUsed { get { return currentReps("AL1"); } }
        public global::NHapi.Model.V251.Segment.DG1 DG1 { get { return GetStructure<global::NHapi.Model.V251.Segment.DG1>("DG1"); } }
        public global::NHapi.Model.V251.Segment.DG1 GetDG1() { return GetStructure<global::NHapi.Model.V251.Segment.DG1>("DG1", 0); }
        public global::NHapi.Model.V251.Segment.DG1 GetDG1(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.DG1>("DG1", rep); }
        public int DG1RepetitionsUsed { get { return currentReps("DG1"); } }
        public global::NHapi.Model.V251.Group.ADT_A05_PROCEDURE PROCEDURE { get { return GetStructure<global::NHapi.Model.V251.Group.ADT_A05_PROCEDURE>("PROCEDURE"); } }
        public global::NHapi.Model.V251.Group.ADT_A05_PROCEDURE GetPROCEDURE() { return GetStructure<global::NHapi.Model.V251.Group.ADT_A05_PROCEDURE>("PROCEDURE", 0); }
        public global::NHapi.Model.V251.Group.ADT_A05_PROCEDURE GetPROCEDURE(int rep) { return GetStructure<global::NHapi.Model.V251.Group.ADT_A05_PROCEDURE>("PROCEDURE", rep); }
        public int PROCEDURERepetitionsUsed { get { return currentReps("PROCEDURE"); } }
        public global::NHapi.Model.V251.Group.ADT_A05_INSURANCE INSURANCE { get { return GetStructure<global::NHapi.Model.V251.Group.ADT_A05_INSURANCE>("INSURANCE"); } }
        public global::NHapi.Model.V251.Group.ADT_A05_INSURANCE GetINSURANCE() { return GetStructure<global::NHapi.Model.V251.Group.ADT_A05_INSURANCE>("INSURANCE", 0); }
        public global::NHapi.Model.V251.Group.ADT_A05_INSURANCE GetINSURANCE(int rep) { return GetStructure<global::NHapi.Model.V251.Group.ADT_A05_INSURANCE>("INSURANCE", rep); }
        public int INSURANCERepetitionsUsed { get { return currentReps("INSURANCE"); } }
    }
}

namespace NHapi.Model.V251.Message
{
    public class ADT_A01 : AbstractMessage
    {
        public ADT_A01() : this(new DefaultModelClassFactory()) { }

        public ADT_A01(IModelClassFactory factory) : base(factory)
        {
            // NHapi's ADT_A01 also declares ROL, DB1, DRG, GT1, ACC, UB1 and UB2, and the
            // PROCEDURE and INSURANCE groups. This stub's list ends with DG1.
            add("MSH", typeof(global::NHapi.Model.V251.Segment.MSH), true, false);
            add("SFT", typeof(global::NHapi.Model.V251.Segment.SFT), false, true);
            add("EVN", typeof(global::NHapi.Model.V251.Segment.EVN), true, false);
            add("PID", typeof(global::NHapi.Model.V251.Segment.PID), true, false);
            add("PD1", typeof(global::NHapi.Model.V251.Segment.PD1), false, false);
            add("NK1", typeof(global::NHapi.Model.V251.Segment.NK1), false, true);
            add("PV1", typeof(global::NHapi.Model.V251.Segment.PV1), true, false);
            add("PV2", typeof(global::NHapi.Model.V251.Segment.PV2), false, false);
            add("OBX", typeof(global::NHapi.Model.V251.Segment.OBX), false, true);
            add("AL1", typeof(global::NHapi.Model.V251.Segment.AL1), false, true);
            add("DG1", typeof(global::NHapi.Model.V251.Segment.DG1), false, true);
        }

        public global::NHapi.Model.V251.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V251.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V251.Segment.SFT SFT { get { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT"); } }
        public global::NHapi.Model.V251.Segment.SFT GetSFT() { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", 0); }
        public global::NHapi.Model.V251.Segment.SFT GetSFT(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.SFT>("SFT", rep); }
        public int SFTRepetitionsUsed { get { return currentReps("SFT"); } }
        public global::NHapi.Model.V251.Segment.EVN EVN { get { return GetStructure<global::NHapi.Model.V251.Segment.EVN>("EVN"); } }
        public global::NHapi.Model.V251.Segment.PID PID { get { return GetStructure<global::NHapi.Model.V251.Segment.PID>("PID"); } }
        public global::NHapi.Model.V251.Segment.PD1 PD1 { get { return GetStructure<global::NHapi.Model.V251.Segment.PD1>("PD1"); } }
        public global::NHapi.Model.V251.Segment.NK1 NK1 { get { return GetStructure<global::NHapi.Model.V251.Segment.NK1>("NK1"); } }
        public global::NHapi.Model.V251.Segment.NK1 GetNK1() { return GetStructure<global::NHapi.Model.V251.Segment.NK1>("NK1", 0); }
        public global::NHapi.Model.V251.Segment.NK1 GetNK1(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.NK1>("NK1", rep); }
        public int NK1RepetitionsUsed { get { return currentReps("NK1"); } }
        public global::NHapi.Model.V251.Segment.PV1 PV1 { get { return GetStructure<global::NHapi.Model.V251.Segment.PV1>("PV1"); } }
        public global::NHapi.Model.V251.Segment.PV2 PV2 { get { return GetStructure<global::NHapi.Model.V251.Segment.PV2>("PV2"); } }
        public global::NHapi.Model.V251.Segment.OBX OBX { get { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX"); } }
        public global::NHapi.Model.V251.Segment.OBX GetOBX() { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX", 0); }
        public global::NHapi.Model.V251.Segment.OBX GetOBX(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.OBX>("OBX", rep); }
        public int OBXRepetitionsUsed { get { return currentReps("OBX"); } }
        public global::NHapi.Model.V251.Segment.AL1 AL1 { get { return GetStructure<global::NHapi.Model.V251.Segment.AL1>("AL1"); } }
        public global::NHapi.Model.V251.Segment.AL1 GetAL1() { return GetStructure<global::NHapi.Model.V251.Segment.AL1>("AL1", 0); }
        public global::NHapi.Model.V251.Segment.AL1 GetAL1(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.AL1>("AL1", rep); }
        public int AL1RepetitionsUsed { get { return currentReps("AL1"); } }
        public global::NHapi.Model.V251.Segment.DG1 DG1 { get { return GetStructure<global::NHapi.Model.V251.Segment.DG1>("DG1"); } }
        public global::NHapi.Model.V251.Segment.DG1 GetDG1() { return GetStructure<global::NHapi.Model.V251.Segment.DG1>("DG1", 0); }
        public global::NHapi.Model.V251.Segment.DG1 GetDG1(int rep) { return GetStructure<global::NHapi.Model.V251.Segment.DG1>("DG1", rep); }
        public int DG1RepetitionsUsed { get { return currentReps("DG1"); } }
    }
}

namespace NHapi.Model.V251.Message
{
    public class ADR_A19 : AbstractMessage
    {
        public ADR_A19() : this(new DefaultModelClassFactory()) { }

        public ADR_A19(IModelClassFactory factory) : base(factory)
        {
            // NHapi's ADR_A19 declares more structures after MSA, QRD among them. This stub's
            // message holds only MSH and MSA.
            add("MSH", typeof(global::NHapi.Model.V251.Segment.MSH), true, false);
            add("MSA", typeof(global::NHapi.Model.V251.Segment.MSA), true, false);
        }

        public global::NHapi.Model.V251.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V251.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V251.Segment.MSA MSA { get { return GetStructure<global::NHapi.Model.V251.Segment.MSA>("MSA"); } }
    }
}

namespace NHapi.Model.V231
{
    /// <summary>
    /// As with the 2.5.1 types, this stub declares the 2.3.1 primitives in NHapi.Model.V231, while
    /// NHapi declares them in NHapi.Model.V231.Datatype.
    /// </summary>
    public class ST : AbstractPrimitive
    {
        public ST(IMessage message) : base(message) { }
        public ST(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V231
{
    public class ID : AbstractPrimitive
    {
        public ID(IMessage message) : base(message) { }
        public ID(IMessage message, string description) : base(message) { }
        /// <summary>
        /// The table number is ignored in this stub; NHapi's ID keeps it in its Table property.
        /// </summary>
        public ID(IMessage message, int table) : base(message) { }
    }
}

namespace NHapi.Model.V231
{
    public class IS : AbstractPrimitive
    {
        public IS(IMessage message) : base(message) { }
        public IS(IMessage message, string description) : base(message) { }
        /// <summary>
        /// The table number is ignored in this stub; NHapi's IS keeps it in its Table property.
        /// </summary>
        public IS(IMessage message, int table) : base(message) { }
    }
}

namespace NHapi.Model.V231
{
    public class NM : AbstractPrimitive
    {
        public NM(IMessage message) : base(message) { }
        public NM(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V231
{
    public class SI : AbstractPrimitive
    {
        public SI(IMessage message) : base(message) { }
        public SI(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V231
{
    public class TX : AbstractPrimitive
    {
        public TX(IMessage message) : base(message) { }
        public TX(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class FT : AbstractPrimitive
    {
        public FT(IMessage message) : base(message) { }
        public FT(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V231
{
    public class DT : AbstractPrimitive
    {
        public DT(IMessage message) : base(message) { }
        public DT(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V231
{
    public class TM : AbstractPrimitive
    {
        public TM(IMessage message) : base(message) { }
        public TM(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V231
{
    /// <summary>A date/time value (yyyyMMddHHmmss[.SSSS][+/-ZZZZ]).</summary>
    public class TSComponentOne : AbstractPrimitive
    {
        public TSComponentOne(IMessage message) : base(message) { }
        public TSComponentOne(IMessage message, string description) : base(message) { }

        public void Set(DateTime value, string format) { Value = value.ToString(format, CultureInfo.InvariantCulture); }
        public void SetShortDate(DateTime value) { Set(value, "yyyyMMdd"); }
        public void SetLongDate(DateTime value) { Set(value, "yyyyMMddHHmm"); }
        public void SetLongDateWithSecond(DateTime value) { Set(value, "yyyyMMddHHmmss"); }

        private string digits
        {
            get
            {
                string v = Value ?? "";
                int cut = v.IndexOfAny(new[] { '+', '-' });
                if (cut >= 0) v = v.Substring(0, cut);
                return v;
            }
        }

        private int part(int start, int length, int missing)
        {
            string d = digits;
            if (d.Length < start + length) return missing;
            int r;
            if (!int.TryParse(d.Substring(start, length), NumberStyles.None, CultureInfo.InvariantCulture, out r)) throw new HL7Exception("not a date/time: " + Value);
            return r;
        }

        public int Year { get { return part(0, 4, 0); } }
        public int Month { get { return part(4, 2, 1); } }
        public int Day { get { return part(6, 2, 1); } }
        public int Hour { get { return part(8, 2, 0); } }
        public int Minute { get { return part(10, 2, 0); } }
        public int Second { get { return part(12, 2, 0); } }

        /// <summary>The offset from UTC as written (+HHMM, e.g. -0500 is -500); 0 when none is given.</summary>
        public int GMTOffset
        {
            get
            {
                string v = Value ?? "";
                int cut = v.IndexOfAny(new[] { '+', '-' });
                if (cut < 0) return 0;
                int r;
                if (!int.TryParse(v.Substring(cut), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r)) throw new HL7Exception("bad offset in " + Value);
                return r;
            }
        }

        public DateTime GetAsDate()
        {
            if (string.IsNullOrEmpty(Value)) throw new HL7Exception("no date/time value");
            if (digits.Length < 4) throw new HL7Exception("not a date/time: " + Value);
            return new DateTime(Year, Month, Day, Hour, Minute, Second);
        }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class HD : AbstractComposite
    {
        public HD(IMessage message) : base(message) { }
        public HD(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.IS(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ID(m),
                };
            }
        }

        public global::NHapi.Model.V231.IS NamespaceID { get { return Comp<global::NHapi.Model.V231.IS>(0); } }
        public global::NHapi.Model.V231.ST UniversalID { get { return Comp<global::NHapi.Model.V231.ST>(1); } }
        public global::NHapi.Model.V231.ID UniversalIDType { get { return Comp<global::NHapi.Model.V231.ID>(2); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class CE : AbstractComposite
    {
        public CE(IMessage message) : base(message) { }
        public CE(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ID(m),
                };
            }
        }

        public global::NHapi.Model.V231.ST Identifier { get { return Comp<global::NHapi.Model.V231.ST>(0); } }
        public global::NHapi.Model.V231.ST Text { get { return Comp<global::NHapi.Model.V231.ST>(1); } }
        public global::NHapi.Model.V231.ID NameOfCodingSystem { get { return Comp<global::NHapi.Model.V231.ID>(2); } }
        public global::NHapi.Model.V231.ST AlternateIdentifier { get { return Comp<global::NHapi.Model.V231.ST>(3); } }
        public global::NHapi.Model.V231.ST AlternateText { get { return Comp<global::NHapi.Model.V231.ST>(4); } }
        public global::NHapi.Model.V231.ID NameOfAlternateCodingSystem { get { return Comp<global::NHapi.Model.V231.ID>(5); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class FN : AbstractComposite
    {
        public FN(IMessage message) : base(message) { }
        public FN(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                };
            }
        }

        public global::NHapi.Model.V231.ST FamilyName { get { return Comp<global::NHapi.Model.V231.ST>(0); } }
        public global::NHapi.Model.V231.ST LastNamePrefix { get { return Comp<global::NHapi.Model.V231.ST>(1); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    /// <summary>
    /// Declares seven components, while the HL7 2.3.1 XPN and NHapi's class have eight, ending with
    /// the name representation code. Here AbstractType.Component gives null for index 7.
    /// </summary>
    public class XPN : AbstractComposite
    {
        public XPN(IMessage message) : base(message) { }
        public XPN(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.Datatype.FN(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ID(m),
                };
            }
        }

        public global::NHapi.Model.V231.Datatype.FN FamilyLastName { get { return Comp<global::NHapi.Model.V231.Datatype.FN>(0); } }
        public global::NHapi.Model.V231.ST GivenName { get { return Comp<global::NHapi.Model.V231.ST>(1); } }
        public global::NHapi.Model.V231.ST MiddleInitialOrName { get { return Comp<global::NHapi.Model.V231.ST>(2); } }
        public global::NHapi.Model.V231.ST SuffixEgJRorIII { get { return Comp<global::NHapi.Model.V231.ST>(3); } }
        public global::NHapi.Model.V231.ST PrefixEgDR { get { return Comp<global::NHapi.Model.V231.ST>(4); } }
        public global::NHapi.Model.V231.ID DegreeEgMD { get { return Comp<global::NHapi.Model.V231.ID>(5); } }
        public global::NHapi.Model.V231.ID NameTypeCode { get { return Comp<global::NHapi.Model.V231.ID>(6); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    /// <summary>
    /// Declares ten components, while the HL7 2.3.1 XCN and NHapi's class have fourteen, up to the
    /// assigning facility. Here AbstractType.Component gives null for indexes 10 to 13.
    /// </summary>
    public class XCN : AbstractComposite
    {
        public XCN(IMessage message) : base(message) { }
        public XCN(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.Datatype.FN(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.IS(m),
                    m => new global::NHapi.Model.V231.IS(m),
                    m => new global::NHapi.Model.V231.Datatype.HD(m),
                    m => new global::NHapi.Model.V231.ID(m),
                };
            }
        }

        public global::NHapi.Model.V231.ST IDNumber { get { return Comp<global::NHapi.Model.V231.ST>(0); } }
        public global::NHapi.Model.V231.Datatype.FN FamilyLastName { get { return Comp<global::NHapi.Model.V231.Datatype.FN>(1); } }
        public global::NHapi.Model.V231.ST GivenName { get { return Comp<global::NHapi.Model.V231.ST>(2); } }
        public global::NHapi.Model.V231.ST MiddleInitialOrName { get { return Comp<global::NHapi.Model.V231.ST>(3); } }
        public global::NHapi.Model.V231.ST SuffixEgJRorIII { get { return Comp<global::NHapi.Model.V231.ST>(4); } }
        public global::NHapi.Model.V231.ST PrefixEgDR { get { return Comp<global::NHapi.Model.V231.ST>(5); } }
        public global::NHapi.Model.V231.IS DegreeEgMD { get { return Comp<global::NHapi.Model.V231.IS>(6); } }
        public global::NHapi.Model.V231.IS SourceTable { get { return Comp<global::NHapi.Model.V231.IS>(7); } }
        public global::NHapi.Model.V231.Datatype.HD AssigningAuthority { get { return Comp<global::NHapi.Model.V231.Datatype.HD>(8); } }
        public global::NHapi.Model.V231.ID NameTypeCode { get { return Comp<global::NHapi.Model.V231.ID>(9); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    /// <summary>
    /// Declares nine components, while the HL7 2.3.1 XAD and NHapi's class have eleven, adding the
    /// census tract and the address representation code. Here AbstractType.Component gives null for
    /// indexes 9 and 10.
    /// </summary>
    public class XAD : AbstractComposite
    {
        public XAD(IMessage message) : base(message) { }
        public XAD(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.IS(m),
                };
            }
        }

        public global::NHapi.Model.V231.ST StreetAddress { get { return Comp<global::NHapi.Model.V231.ST>(0); } }
        public global::NHapi.Model.V231.ST OtherDesignation { get { return Comp<global::NHapi.Model.V231.ST>(1); } }
        public global::NHapi.Model.V231.ST City { get { return Comp<global::NHapi.Model.V231.ST>(2); } }
        public global::NHapi.Model.V231.ST StateOrProvince { get { return Comp<global::NHapi.Model.V231.ST>(3); } }
        public global::NHapi.Model.V231.ST ZipOrPostalCode { get { return Comp<global::NHapi.Model.V231.ST>(4); } }
        public global::NHapi.Model.V231.ID Country { get { return Comp<global::NHapi.Model.V231.ID>(5); } }
        public global::NHapi.Model.V231.ID AddressType { get { return Comp<global::NHapi.Model.V231.ID>(6); } }
        public global::NHapi.Model.V231.ST OtherGeographicDesignation { get { return Comp<global::NHapi.Model.V231.ST>(7); } }
        public global::NHapi.Model.V231.IS CountyParishCode { get { return Comp<global::NHapi.Model.V231.IS>(8); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class XTN : AbstractComposite
    {
        public XTN(IMessage message) : base(message) { }
        public XTN(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.NM(m),
                    m => new global::NHapi.Model.V231.NM(m),
                    m => new global::NHapi.Model.V231.NM(m),
                    m => new global::NHapi.Model.V231.NM(m),
                    m => new global::NHapi.Model.V231.ST(m),
                };
            }
        }

        public global::NHapi.Model.V231.ST Get9999999X99999CAnyText { get { return Comp<global::NHapi.Model.V231.ST>(0); } }
        public global::NHapi.Model.V231.ID TelecommunicationUseCode { get { return Comp<global::NHapi.Model.V231.ID>(1); } }
        public global::NHapi.Model.V231.ID TelecommunicationEquipmentType { get { return Comp<global::NHapi.Model.V231.ID>(2); } }
        public global::NHapi.Model.V231.ST EmailAddress { get { return Comp<global::NHapi.Model.V231.ST>(3); } }
        public global::NHapi.Model.V231.NM CountryCode { get { return Comp<global::NHapi.Model.V231.NM>(4); } }
        public global::NHapi.Model.V231.NM AreaCityCode { get { return Comp<global::NHapi.Model.V231.NM>(5); } }
        public global::NHapi.Model.V231.NM PhoneNumber { get { return Comp<global::NHapi.Model.V231.NM>(6); } }
        public global::NHapi.Model.V231.NM Extension { get { return Comp<global::NHapi.Model.V231.NM>(7); } }
        public global::NHapi.Model.V231.ST AnyText { get { return Comp<global::NHapi.Model.V231.ST>(8); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class CX : AbstractComposite
    {
        public CX(IMessage message) : base(message) { }
        public CX(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.Datatype.HD(m),
                    m => new global::NHapi.Model.V231.IS(m),
                    m => new global::NHapi.Model.V231.Datatype.HD(m),
                };
            }
        }

        public global::NHapi.Model.V231.ST ID { get { return Comp<global::NHapi.Model.V231.ST>(0); } }
        public global::NHapi.Model.V231.ST CheckDigit { get { return Comp<global::NHapi.Model.V231.ST>(1); } }
        public global::NHapi.Model.V231.ID CodeIdentifyingTheCheckDigitSchemeEmployed { get { return Comp<global::NHapi.Model.V231.ID>(2); } }
        public global::NHapi.Model.V231.Datatype.HD AssigningAuthority { get { return Comp<global::NHapi.Model.V231.Datatype.HD>(3); } }
        public global::NHapi.Model.V231.IS IdentifierTypeCode { get { return Comp<global::NHapi.Model.V231.IS>(4); } }
        public global::NHapi.Model.V231.Datatype.HD AssigningFacility { get { return Comp<global::NHapi.Model.V231.Datatype.HD>(5); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class TS : AbstractComposite
    {
        public TS(IMessage message) : base(message) { }
        public TS(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.TSComponentOne(m),
                    m => new global::NHapi.Model.V231.ST(m),
                };
            }
        }

        public global::NHapi.Model.V231.TSComponentOne TimeOfAnEvent { get { return Comp<global::NHapi.Model.V231.TSComponentOne>(0); } }
        public global::NHapi.Model.V231.ST DegreeOfPrecision { get { return Comp<global::NHapi.Model.V231.ST>(1); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class CM_MSG : AbstractComposite
    {
        public CM_MSG(IMessage message) : base(message) { }
        public CM_MSG(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ID(m),
                };
            }
        }

        public global::NHapi.Model.V231.ID MessageType { get { return Comp<global::NHapi.Model.V231.ID>(0); } }
        public global::NHapi.Model.V231.ID TriggerEvent { get { return Comp<global::NHapi.Model.V231.ID>(1); } }
        public global::NHapi.Model.V231.ID MessageStructure { get { return Comp<global::NHapi.Model.V231.ID>(2); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class PT : AbstractComposite
    {
        public PT(IMessage message) : base(message) { }
        public PT(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ID(m),
                };
            }
        }

        public global::NHapi.Model.V231.ID ProcessingID { get { return Comp<global::NHapi.Model.V231.ID>(0); } }
        public global::NHapi.Model.V231.ID ProcessingMode { get { return Comp<global::NHapi.Model.V231.ID>(1); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class VID : AbstractComposite
    {
        public VID(IMessage message) : base(message) { }
        public VID(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.Datatype.CE(m),
                    m => new global::NHapi.Model.V231.Datatype.CE(m),
                };
            }
        }

        public global::NHapi.Model.V231.ID VersionID { get { return Comp<global::NHapi.Model.V231.ID>(0); } }
        public global::NHapi.Model.V231.Datatype.CE InternationalizationCode { get { return Comp<global::NHapi.Model.V231.Datatype.CE>(1); } }
        public global::NHapi.Model.V231.Datatype.CE InternationalVersionID { get { return Comp<global::NHapi.Model.V231.Datatype.CE>(2); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    /// <summary>
    /// Declares five components, while the HL7 2.3.1 PL and NHapi's class have nine, adding person
    /// location type, building, floor and location description. Here AbstractType.Component gives
    /// null for indexes 5 to 8.
    /// </summary>
    public class PL : AbstractComposite
    {
        public PL(IMessage message) : base(message) { }
        public PL(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.IS(m),
                    m => new global::NHapi.Model.V231.IS(m),
                    m => new global::NHapi.Model.V231.IS(m),
                    m => new global::NHapi.Model.V231.Datatype.HD(m),
                    m => new global::NHapi.Model.V231.IS(m),
                };
            }
        }

        public global::NHapi.Model.V231.IS PointOfCare { get { return Comp<global::NHapi.Model.V231.IS>(0); } }
        public global::NHapi.Model.V231.IS Room { get { return Comp<global::NHapi.Model.V231.IS>(1); } }
        public global::NHapi.Model.V231.IS Bed { get { return Comp<global::NHapi.Model.V231.IS>(2); } }
        public global::NHapi.Model.V231.Datatype.HD Facility { get { return Comp<global::NHapi.Model.V231.Datatype.HD>(3); } }
        public global::NHapi.Model.V231.IS LocationStatus { get { return Comp<global::NHapi.Model.V231.IS>(4); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class MO : AbstractComposite
    {
        public MO(IMessage message) : base(message) { }
        public MO(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.NM(m),
                    m => new global::NHapi.Model.V231.ID(m),
                };
            }
        }

        public global::NHapi.Model.V231.NM Quantity { get { return Comp<global::NHapi.Model.V231.NM>(0); } }
        public global::NHapi.Model.V231.ID Denomination { get { return Comp<global::NHapi.Model.V231.ID>(1); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    /// <summary>
    /// Declares two components, while the HL7 2.3.1 CP and NHapi's class have six. Here
    /// AbstractType.Component gives null for indexes 2 to 5.
    /// </summary>
    public class CP : AbstractComposite
    {
        public CP(IMessage message) : base(message) { }
        public CP(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.Datatype.MO(m),
                    m => new global::NHapi.Model.V231.ID(m),
                };
            }
        }

        public global::NHapi.Model.V231.Datatype.MO Price { get { return Comp<global::NHapi.Model.V231.Datatype.MO>(0); } }
        public global::NHapi.Model.V231.ID PriceType { get { return Comp<global::NHapi.Model.V231.ID>(1); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class ED : AbstractComposite
    {
        public ED(IMessage message) : base(message) { }
        public ED(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.Datatype.HD(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ID(m),
                    m => new global::NHapi.Model.V231.ST(m),
                };
            }
        }

        public global::NHapi.Model.V231.Datatype.HD SourceApplication { get { return Comp<global::NHapi.Model.V231.Datatype.HD>(0); } }
        public global::NHapi.Model.V231.ID TypeOfData { get { return Comp<global::NHapi.Model.V231.ID>(1); } }
        public global::NHapi.Model.V231.ID DataSubtype { get { return Comp<global::NHapi.Model.V231.ID>(2); } }
        public global::NHapi.Model.V231.ID Encoding { get { return Comp<global::NHapi.Model.V231.ID>(3); } }
        public global::NHapi.Model.V231.ST Data { get { return Comp<global::NHapi.Model.V231.ST>(4); } }
    }
}

namespace NHapi.Model.V231.Datatype
{
    public class EI : AbstractComposite
    {
        public EI(IMessage message) : base(message) { }
        public EI(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.IS(m),
                    m => new global::NHapi.Model.V231.ST(m),
                    m => new global::NHapi.Model.V231.ID(m),
                };
            }
        }

        public global::NHapi.Model.V231.ST EntityIdentifier { get { return Comp<global::NHapi.Model.V231.ST>(0); } }
        public global::NHapi.Model.V231.IS NamespaceID { get { return Comp<global::NHapi.Model.V231.IS>(1); } }
        public global::NHapi.Model.V231.ST UniversalID { get { return Comp<global::NHapi.Model.V231.ST>(2); } }
        public global::NHapi.Model.V231.ID UniversalIDType { get { return Comp<global::NHapi.Model.V231.ID>(3); } }
    }
}

namespace NHapi.Model.V231.Segment
{
    public class MSH : AbstractSegment
    {
        public MSH(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.Datatype.HD(m));
            add(m => new global::NHapi.Model.V231.Datatype.HD(m));
            add(m => new global::NHapi.Model.V231.Datatype.HD(m));
            add(m => new global::NHapi.Model.V231.Datatype.HD(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.Datatype.CM_MSG(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.Datatype.PT(m));
            add(m => new global::NHapi.Model.V231.Datatype.VID(m));
            add(m => new global::NHapi.Model.V231.NM(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.ID(m));
        }

        public global::NHapi.Model.V231.ST FieldSeparator { get { return GetTypedField<global::NHapi.Model.V231.ST>(1, 0); } }
        public global::NHapi.Model.V231.ST EncodingCharacters { get { return GetTypedField<global::NHapi.Model.V231.ST>(2, 0); } }
        public global::NHapi.Model.V231.Datatype.HD SendingApplication { get { return GetTypedField<global::NHapi.Model.V231.Datatype.HD>(3, 0); } }
        public global::NHapi.Model.V231.Datatype.HD SendingFacility { get { return GetTypedField<global::NHapi.Model.V231.Datatype.HD>(4, 0); } }
        public global::NHapi.Model.V231.Datatype.HD ReceivingApplication { get { return GetTypedField<global::NHapi.Model.V231.Datatype.HD>(5, 0); } }
        public global::NHapi.Model.V231.Datatype.HD ReceivingFacility { get { return GetTypedField<global::NHapi.Model.V231.Datatype.HD>(6, 0); } }
        public global::NHapi.Model.V231.Datatype.TS DateTimeOfMessage { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(7, 0); } }
        public global::NHapi.Model.V231.ST Security { get { return GetTypedField<global::NHapi.Model.V231.ST>(8, 0); } }
        public global::NHapi.Model.V231.Datatype.CM_MSG MessageType { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CM_MSG>(9, 0); } }
        public global::NHapi.Model.V231.ST MessageControlID { get { return GetTypedField<global::NHapi.Model.V231.ST>(10, 0); } }
        public global::NHapi.Model.V231.Datatype.PT ProcessingID { get { return GetTypedField<global::NHapi.Model.V231.Datatype.PT>(11, 0); } }
        public global::NHapi.Model.V231.Datatype.VID VersionID { get { return GetTypedField<global::NHapi.Model.V231.Datatype.VID>(12, 0); } }
        public global::NHapi.Model.V231.NM SequenceNumber { get { return GetTypedField<global::NHapi.Model.V231.NM>(13, 0); } }
        public global::NHapi.Model.V231.ST ContinuationPointer { get { return GetTypedField<global::NHapi.Model.V231.ST>(14, 0); } }
        public global::NHapi.Model.V231.ID AcceptAcknowledgmentType { get { return GetTypedField<global::NHapi.Model.V231.ID>(15, 0); } }
        public global::NHapi.Model.V231.ID ApplicationAcknowledgmentType { get { return GetTypedField<global::NHapi.Model.V231.ID>(16, 0); } }
        public global::NHapi.Model.V231.ID CountryCode { get { return GetTypedField<global::NHapi.Model.V231.ID>(17, 0); } }
        public global::NHapi.Model.V231.ID GetCharacterSet(int rep) { return GetTypedField<global::NHapi.Model.V231.ID>(18, rep); }
        public global::NHapi.Model.V231.ID[] GetCharacterSet() { return GetTypedField<global::NHapi.Model.V231.ID>(18); }
        public int CharacterSetRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(18); } }
    }
}

namespace NHapi.Model.V231.Segment
{
    public class EVN : AbstractSegment
    {
        public EVN(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
        }

        public global::NHapi.Model.V231.ID EventTypeCode { get { return GetTypedField<global::NHapi.Model.V231.ID>(1, 0); } }
        public global::NHapi.Model.V231.Datatype.TS RecordedDateTime { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(2, 0); } }
        public global::NHapi.Model.V231.Datatype.TS DateTimePlannedEvent { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(3, 0); } }
        public global::NHapi.Model.V231.IS EventReasonCode { get { return GetTypedField<global::NHapi.Model.V231.IS>(4, 0); } }
        public global::NHapi.Model.V231.Datatype.XCN GetOperatorID(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(5, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetOperatorID() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(5); }
        public int OperatorIDRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
        public global::NHapi.Model.V231.Datatype.TS EventOccurred { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(6, 0); } }
    }
}

namespace NHapi.Model.V231.Segment
{
    public class PID : AbstractSegment
    {
        public PID(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares PID fields 1 to 27, while the HL7 2.3.1 PID and NHapi's class go on with
            // nationality, death date and death indicator. Here fields 28 to 30 give a Varies
            // holding a GenericPrimitive.
            add(m => new global::NHapi.Model.V231.SI(m));
            add(m => new global::NHapi.Model.V231.Datatype.CX(m));
            add(m => new global::NHapi.Model.V231.Datatype.CX(m));
            add(m => new global::NHapi.Model.V231.Datatype.CX(m));
            add(m => new global::NHapi.Model.V231.Datatype.XPN(m));
            add(m => new global::NHapi.Model.V231.Datatype.XPN(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.XPN(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.Datatype.XAD(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.XTN(m));
            add(m => new global::NHapi.Model.V231.Datatype.XTN(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.Datatype.CX(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.Datatype.CX(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.NM(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
        }

        public global::NHapi.Model.V231.SI SetIDPID { get { return GetTypedField<global::NHapi.Model.V231.SI>(1, 0); } }
        public global::NHapi.Model.V231.Datatype.CX PatientID { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(2, 0); } }
        public global::NHapi.Model.V231.Datatype.CX GetPatientIdentifierList(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(3, rep); }
        public global::NHapi.Model.V231.Datatype.CX[] GetPatientIdentifierList() { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(3); }
        public int PatientIdentifierListRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(3); } }
        public global::NHapi.Model.V231.Datatype.CX GetAlternatePatientIDPID(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(4, rep); }
        public global::NHapi.Model.V231.Datatype.CX[] GetAlternatePatientIDPID() { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(4); }
        public int AlternatePatientIDPIDRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(4); } }
        public global::NHapi.Model.V231.Datatype.XPN GetPatientName(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XPN>(5, rep); }
        public global::NHapi.Model.V231.Datatype.XPN[] GetPatientName() { return GetTypedField<global::NHapi.Model.V231.Datatype.XPN>(5); }
        public int PatientNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
        public global::NHapi.Model.V231.Datatype.XPN GetMotherSMaidenName(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XPN>(6, rep); }
        public global::NHapi.Model.V231.Datatype.XPN[] GetMotherSMaidenName() { return GetTypedField<global::NHapi.Model.V231.Datatype.XPN>(6); }
        public int MotherSMaidenNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(6); } }
        public global::NHapi.Model.V231.Datatype.TS DateTimeOfBirth { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(7, 0); } }
        public global::NHapi.Model.V231.IS Sex { get { return GetTypedField<global::NHapi.Model.V231.IS>(8, 0); } }
        public global::NHapi.Model.V231.Datatype.XPN GetPatientAlias(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XPN>(9, rep); }
        public global::NHapi.Model.V231.Datatype.XPN[] GetPatientAlias() { return GetTypedField<global::NHapi.Model.V231.Datatype.XPN>(9); }
        public int PatientAliasRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(9); } }
        public global::NHapi.Model.V231.Datatype.CE GetRace(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(10, rep); }
        public global::NHapi.Model.V231.Datatype.CE[] GetRace() { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(10); }
        public int RaceRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(10); } }
        public global::NHapi.Model.V231.Datatype.XAD GetPatientAddress(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XAD>(11, rep); }
        public global::NHapi.Model.V231.Datatype.XAD[] GetPatientAddress() { return GetTypedField<global::NHapi.Model.V231.Datatype.XAD>(11); }
        public int PatientAddressRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(11); } }
        public global::NHapi.Model.V231.IS CountyCode { get { return GetTypedField<global::NHapi.Model.V231.IS>(12, 0); } }
        public global::NHapi.Model.V231.Datatype.XTN GetPhoneNumberHome(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XTN>(13, rep); }
        public global::NHapi.Model.V231.Datatype.XTN[] GetPhoneNumberHome() { return GetTypedField<global::NHapi.Model.V231.Datatype.XTN>(13); }
        public int PhoneNumberHomeRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(13); } }
        public global::NHapi.Model.V231.Datatype.XTN GetPhoneNumberBusiness(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XTN>(14, rep); }
        public global::NHapi.Model.V231.Datatype.XTN[] GetPhoneNumberBusiness() { return GetTypedField<global::NHapi.Model.V231.Datatype.XTN>(14); }
        public int PhoneNumberBusinessRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(14); } }
        public global::NHapi.Model.V231.Datatype.CE PrimaryLanguage { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(15, 0); } }
        public global::NHapi.Model.V231.Datatype.CE MaritalStatus { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(16, 0); } }
        public global::NHapi.Model.V231.Datatype.CE Religion { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(17, 0); } }
        public global::NHapi.Model.V231.Datatype.CX PatientAccountNumber { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(18, 0); } }
        public global::NHapi.Model.V231.ST SSNNumberPatient { get { return GetTypedField<global::NHapi.Model.V231.ST>(19, 0); } }
        public global::NHapi.Model.V231.ST DriverSLicenseNumberPatient { get { return GetTypedField<global::NHapi.Model.V231.ST>(20, 0); } }
        public global::NHapi.Model.V231.Datatype.CX GetMotherSIdentifier(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(21, rep); }
        public global::NHapi.Model.V231.Datatype.CX[] GetMotherSIdentifier() { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(21); }
        public int MotherSIdentifierRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(21); } }
        public global::NHapi.Model.V231.Datatype.CE GetEthnicGroup(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(22, rep); }
        public global::NHapi.Model.V231.Datatype.CE[] GetEthnicGroup() { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(22); }
        public int EthnicGroupRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(22); } }
        public global::NHapi.Model.V231.ST BirthPlace { get { return GetTypedField<global::NHapi.Model.V231.ST>(23, 0); } }
        public global::NHapi.Model.V231.ID MultipleBirthIndicator { get { return GetTypedField<global::NHapi.Model.V231.ID>(24, 0); } }
        public global::NHapi.Model.V231.NM BirthOrder { get { return GetTypedField<global::NHapi.Model.V231.NM>(25, 0); } }
        public global::NHapi.Model.V231.Datatype.CE GetCitizenship(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(26, rep); }
        public global::NHapi.Model.V231.Datatype.CE[] GetCitizenship() { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(26); }
        public int CitizenshipRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(26); } }
        public global::NHapi.Model.V231.Datatype.CE VeteransMilitaryStatus { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(27, 0); } }
    }
}

namespace NHapi.Model.V231.Segment
{
    public class PV1 : AbstractSegment
    {
        public PV1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares PV1 fields 1 to 19, while the HL7 2.3.1 PV1 and NHapi's class go on from
            // the financial class. Here later fields give a Varies holding a GenericPrimitive.
            add(m => new global::NHapi.Model.V231.SI(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.PL(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.CX(m));
            add(m => new global::NHapi.Model.V231.Datatype.PL(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.PL(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.CX(m));
        }

        public global::NHapi.Model.V231.SI SetIDPV1 { get { return GetTypedField<global::NHapi.Model.V231.SI>(1, 0); } }
        public global::NHapi.Model.V231.IS PatientClass { get { return GetTypedField<global::NHapi.Model.V231.IS>(2, 0); } }
        public global::NHapi.Model.V231.Datatype.PL AssignedPatientLocation { get { return GetTypedField<global::NHapi.Model.V231.Datatype.PL>(3, 0); } }
        public global::NHapi.Model.V231.IS AdmissionType { get { return GetTypedField<global::NHapi.Model.V231.IS>(4, 0); } }
        public global::NHapi.Model.V231.Datatype.CX PreadmitNumber { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(5, 0); } }
        public global::NHapi.Model.V231.Datatype.PL PriorPatientLocation { get { return GetTypedField<global::NHapi.Model.V231.Datatype.PL>(6, 0); } }
        public global::NHapi.Model.V231.Datatype.XCN GetAttendingDoctor(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(7, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetAttendingDoctor() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(7); }
        public int AttendingDoctorRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(7); } }
        public global::NHapi.Model.V231.Datatype.XCN GetReferringDoctor(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(8, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetReferringDoctor() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(8); }
        public int ReferringDoctorRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(8); } }
        public global::NHapi.Model.V231.Datatype.XCN GetConsultingDoctor(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(9, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetConsultingDoctor() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(9); }
        public int ConsultingDoctorRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(9); } }
        public global::NHapi.Model.V231.IS HospitalService { get { return GetTypedField<global::NHapi.Model.V231.IS>(10, 0); } }
        public global::NHapi.Model.V231.Datatype.PL TemporaryLocation { get { return GetTypedField<global::NHapi.Model.V231.Datatype.PL>(11, 0); } }
        public global::NHapi.Model.V231.IS PreadmitTestIndicator { get { return GetTypedField<global::NHapi.Model.V231.IS>(12, 0); } }
        public global::NHapi.Model.V231.IS ReAdmissionIndicator { get { return GetTypedField<global::NHapi.Model.V231.IS>(13, 0); } }
        public global::NHapi.Model.V231.IS AdmitSource { get { return GetTypedField<global::NHapi.Model.V231.IS>(14, 0); } }
        public global::NHapi.Model.V231.IS GetAmbulatoryStatus(int rep) { return GetTypedField<global::NHapi.Model.V231.IS>(15, rep); }
        public global::NHapi.Model.V231.IS[] GetAmbulatoryStatus() { return GetTypedField<global::NHapi.Model.V231.IS>(15); }
        public int AmbulatoryStatusRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(15); } }
        public global::NHapi.Model.V231.IS VIPIndicator { get { return GetTypedField<global::NHapi.Model.V231.IS>(16, 0); } }
        public global::NHapi.Model.V231.Datatype.XCN GetAdmittingDoctor(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(17, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetAdmittingDoctor() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(17); }
        public int AdmittingDoctorRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(17); } }
        public global::NHapi.Model.V231.IS PatientType { get { return GetTypedField<global::NHapi.Model.V231.IS>(18, 0); } }
        public global::NHapi.Model.V231.Datatype.CX VisitNumber { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CX>(19, 0); } }
    }
}

namespace NHapi.Model.V231.Segment
{
    public class FT1 : AbstractSegment
    {
        public FT1(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares FT1 fields 1 to 25, while the HL7 2.3.1 FT1 and NHapi's class have more,
            // starting with the procedure code modifier. Here those give a Varies.
            add(m => new global::NHapi.Model.V231.SI(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.NM(m));
            add(m => new global::NHapi.Model.V231.Datatype.CP(m));
            add(m => new global::NHapi.Model.V231.Datatype.CP(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.Datatype.CP(m));
            add(m => new global::NHapi.Model.V231.Datatype.PL(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.CP(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
        }

        public global::NHapi.Model.V231.SI SetIDFT1 { get { return GetTypedField<global::NHapi.Model.V231.SI>(1, 0); } }
        public global::NHapi.Model.V231.ST TransactionID { get { return GetTypedField<global::NHapi.Model.V231.ST>(2, 0); } }
        public global::NHapi.Model.V231.ST TransactionBatchID { get { return GetTypedField<global::NHapi.Model.V231.ST>(3, 0); } }
        public global::NHapi.Model.V231.Datatype.TS TransactionDate { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(4, 0); } }
        public global::NHapi.Model.V231.Datatype.TS TransactionPostingDate { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(5, 0); } }
        public global::NHapi.Model.V231.IS TransactionType { get { return GetTypedField<global::NHapi.Model.V231.IS>(6, 0); } }
        public global::NHapi.Model.V231.Datatype.CE TransactionCode { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(7, 0); } }
        public global::NHapi.Model.V231.ST TransactionDescription { get { return GetTypedField<global::NHapi.Model.V231.ST>(8, 0); } }
        public global::NHapi.Model.V231.ST TransactionDescriptionAlt { get { return GetTypedField<global::NHapi.Model.V231.ST>(9, 0); } }
        public global::NHapi.Model.V231.NM TransactionQuantity { get { return GetTypedField<global::NHapi.Model.V231.NM>(10, 0); } }
        public global::NHapi.Model.V231.Datatype.CP TransactionAmountExtended { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CP>(11, 0); } }
        public global::NHapi.Model.V231.Datatype.CP TransactionAmountUnit { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CP>(12, 0); } }
        public global::NHapi.Model.V231.Datatype.CE DepartmentCode { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(13, 0); } }
        public global::NHapi.Model.V231.Datatype.CE InsurancePlanID { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(14, 0); } }
        public global::NHapi.Model.V231.Datatype.CP InsuranceAmount { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CP>(15, 0); } }
        public global::NHapi.Model.V231.Datatype.PL AssignedPatientLocation { get { return GetTypedField<global::NHapi.Model.V231.Datatype.PL>(16, 0); } }
        public global::NHapi.Model.V231.IS FeeSchedule { get { return GetTypedField<global::NHapi.Model.V231.IS>(17, 0); } }
        public global::NHapi.Model.V231.IS PatientType { get { return GetTypedField<global::NHapi.Model.V231.IS>(18, 0); } }
        public global::NHapi.Model.V231.Datatype.CE GetDiagnosisCodeFT1(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(19, rep); }
        public global::NHapi.Model.V231.Datatype.CE[] GetDiagnosisCodeFT1() { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(19); }
        public int DiagnosisCodeFT1RepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(19); } }
        public global::NHapi.Model.V231.Datatype.XCN GetPerformedByCode(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(20, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetPerformedByCode() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(20); }
        public int PerformedByCodeRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(20); } }
        public global::NHapi.Model.V231.Datatype.XCN GetOrderedByCode(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(21, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetOrderedByCode() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(21); }
        public int OrderedByCodeRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(21); } }
        public global::NHapi.Model.V231.Datatype.CP UnitCost { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CP>(22, 0); } }
        public global::NHapi.Model.V231.ST FillerOrderNumber { get { return GetTypedField<global::NHapi.Model.V231.ST>(23, 0); } }
        public global::NHapi.Model.V231.Datatype.XCN GetEnteredByCode(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(24, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetEnteredByCode() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(24); }
        public int EnteredByCodeRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(24); } }
        public global::NHapi.Model.V231.Datatype.CE ProcedureCode { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(25, 0); } }
    }
}

namespace NHapi.Model.V231.Segment
{
    public class MSA : AbstractSegment
    {
        public MSA(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.NM(m));
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
        }

        public global::NHapi.Model.V231.ID AcknowledgementCode { get { return GetTypedField<global::NHapi.Model.V231.ID>(1, 0); } }
        public global::NHapi.Model.V231.ST MessageControlID { get { return GetTypedField<global::NHapi.Model.V231.ST>(2, 0); } }
        public global::NHapi.Model.V231.ST TextMessage { get { return GetTypedField<global::NHapi.Model.V231.ST>(3, 0); } }
        public global::NHapi.Model.V231.NM ExpectedSequenceNumber { get { return GetTypedField<global::NHapi.Model.V231.NM>(4, 0); } }
        public global::NHapi.Model.V231.ID DelayedAcknowledgmentType { get { return GetTypedField<global::NHapi.Model.V231.ID>(5, 0); } }
        public global::NHapi.Model.V231.Datatype.CE ErrorCondition { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(6, 0); } }
    }
}

namespace NHapi.Model.V231.Segment
{
    public class ERR : AbstractSegment
    {
        public ERR(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // ERR-1 is declared as ST here; HL7 2.3.1 and NHapi type it as a composite of segment,
            // sequence, field position and code.
            add(m => new global::NHapi.Model.V231.ST(m));
        }

        public global::NHapi.Model.V231.ST GetErrorCodeAndLocation(int rep) { return GetTypedField<global::NHapi.Model.V231.ST>(1, rep); }
        public global::NHapi.Model.V231.ST[] GetErrorCodeAndLocation() { return GetTypedField<global::NHapi.Model.V231.ST>(1); }
        public int ErrorCodeAndLocationRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(1); } }
    }
}

namespace NHapi.Model.V231.Segment
{
    public class OBX : AbstractSegment
    {
        public OBX(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares OBX fields 1 to 11, while the HL7 2.3.1 OBX and NHapi's class go on to
            // field 17, the observation method. Here fields 12 to 17 give a Varies holding a
            // GenericPrimitive.
            add(m => new global::NHapi.Model.V231.SI(m));
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new Varies(m));
            add(m => new global::NHapi.Model.V231.Datatype.CE(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.NM(m));
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.ID(m));
        }

        public global::NHapi.Model.V231.SI SetIDOBX { get { return GetTypedField<global::NHapi.Model.V231.SI>(1, 0); } }
        public global::NHapi.Model.V231.ID ValueType { get { return GetTypedField<global::NHapi.Model.V231.ID>(2, 0); } }
        public global::NHapi.Model.V231.Datatype.CE ObservationIdentifier { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(3, 0); } }
        public global::NHapi.Model.V231.ST ObservationSubID { get { return GetTypedField<global::NHapi.Model.V231.ST>(4, 0); } }
        public Varies GetObservationValue(int rep) { return GetTypedField<Varies>(5, rep); }
        public Varies[] GetObservationValue() { return GetTypedField<Varies>(5); }
        public int ObservationValueRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
        public global::NHapi.Model.V231.Datatype.CE Units { get { return GetTypedField<global::NHapi.Model.V231.Datatype.CE>(6, 0); } }
        public global::NHapi.Model.V231.ST ReferencesRange { get { return GetTypedField<global::NHapi.Model.V231.ST>(7, 0); } }
        public global::NHapi.Model.V231.ID GetAbnormalFlags(int rep) { return GetTypedField<global::NHapi.Model.V231.ID>(8, rep); }
        public global::NHapi.Model.V231.ID[] GetAbnormalFlags() { return GetTypedField<global::NHapi.Model.V231.ID>(8); }
        public int AbnormalFlagsRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(8); } }
        public global::NHapi.Model.V231.NM Probability { get { return GetTypedField<global::NHapi.Model.V231.NM>(9, 0); } }
        public global::NHapi.Model.V231.ID GetNatureOfAbnormalTest(int rep) { return GetTypedField<global::NHapi.Model.V231.ID>(10, rep); }
        public global::NHapi.Model.V231.ID[] GetNatureOfAbnormalTest() { return GetTypedField<global::NHapi.Model.V231.ID>(10); }
        public int NatureOfAbnormalTestRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(10); } }
        public global::NHapi.Model.V231.ID ObservationResultStatus { get { return GetTypedField<global::NHapi.Model.V231.ID>(11, 0); } }
    }
}

namespace NHapi.Model.V231.Segment
{
    public class TXA : AbstractSegment
    {
        public TXA(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares TXA fields 1 to 17, while the HL7 2.3.1 TXA and NHapi's class have more,
            // starting with the document confidentiality status. Here those give a Varies.
            add(m => new global::NHapi.Model.V231.SI(m));
            add(m => new global::NHapi.Model.V231.IS(m));
            add(m => new global::NHapi.Model.V231.ID(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.Datatype.TS(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.XCN(m));
            add(m => new global::NHapi.Model.V231.Datatype.EI(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.Datatype.EI(m));
            add(m => new global::NHapi.Model.V231.Datatype.EI(m));
            add(m => new global::NHapi.Model.V231.ST(m));
            add(m => new global::NHapi.Model.V231.ID(m));
        }

        public global::NHapi.Model.V231.SI SetIDTXA { get { return GetTypedField<global::NHapi.Model.V231.SI>(1, 0); } }
        public global::NHapi.Model.V231.IS DocumentType { get { return GetTypedField<global::NHapi.Model.V231.IS>(2, 0); } }
        public global::NHapi.Model.V231.ID DocumentContentPresentation { get { return GetTypedField<global::NHapi.Model.V231.ID>(3, 0); } }
        public global::NHapi.Model.V231.Datatype.TS ActivityDateTime { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(4, 0); } }
        public global::NHapi.Model.V231.Datatype.XCN GetPrimaryActivityProviderCodeName(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(5, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetPrimaryActivityProviderCodeName() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(5); }
        public int PrimaryActivityProviderCodeNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
        public global::NHapi.Model.V231.Datatype.TS OriginationDateTime { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(6, 0); } }
        public global::NHapi.Model.V231.Datatype.TS TranscriptionDateTime { get { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(7, 0); } }
        public global::NHapi.Model.V231.Datatype.TS GetEditDateTime(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(8, rep); }
        public global::NHapi.Model.V231.Datatype.TS[] GetEditDateTime() { return GetTypedField<global::NHapi.Model.V231.Datatype.TS>(8); }
        public int EditDateTimeRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(8); } }
        public global::NHapi.Model.V231.Datatype.XCN GetOriginatorCodeName(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(9, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetOriginatorCodeName() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(9); }
        public int OriginatorCodeNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(9); } }
        public global::NHapi.Model.V231.Datatype.XCN GetAssignedDocumentAuthenticator(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(10, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetAssignedDocumentAuthenticator() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(10); }
        public int AssignedDocumentAuthenticatorRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(10); } }
        public global::NHapi.Model.V231.Datatype.XCN GetTranscriptionistCodeName(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(11, rep); }
        public global::NHapi.Model.V231.Datatype.XCN[] GetTranscriptionistCodeName() { return GetTypedField<global::NHapi.Model.V231.Datatype.XCN>(11); }
        public int TranscriptionistCodeNameRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(11); } }
        public global::NHapi.Model.V231.Datatype.EI UniqueDocumentNumber { get { return GetTypedField<global::NHapi.Model.V231.Datatype.EI>(12, 0); } }
        public global::NHapi.Model.V231.ST ParentDocumentNumber { get { return GetTypedField<global::NHapi.Model.V231.ST>(13, 0); } }
        public global::NHapi.Model.V231.Datatype.EI GetPlacerOrderNumber(int rep) { return GetTypedField<global::NHapi.Model.V231.Datatype.EI>(14, rep); }
        public global::NHapi.Model.V231.Datatype.EI[] GetPlacerOrderNumber() { return GetTypedField<global::NHapi.Model.V231.Datatype.EI>(14); }
        public int PlacerOrderNumberRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(14); } }
        public global::NHapi.Model.V231.Datatype.EI FillerOrderNumber { get { return GetTypedField<global::NHapi.Model.V231.Datatype.EI>(15, 0); } }
        public global::NHapi.Model.V231.ST UniqueDocumentFileName { get { return GetTypedField<global::NHapi.Model.V231.ST>(16, 0); } }
        public global::NHapi.Model.V231.ID DocumentCompletionStatus { get { return GetTypedField<global::NHapi.Model.V231.ID>(17, 0); } }
    }
}

namespace NHapi.Model.V231.Group
{
    public class DFT_P03_FINANCIAL : AbstractGroup
    {
        public DFT_P03_FINANCIAL(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            add("FT1", typeof(global::NHapi.Model.V231.Segment.FT1), true, false);
        }

        public global::NHapi.Model.V231.Segment.FT1 FT1 { get { return GetStructure<global::NHapi.Model.V231.Segment.FT1>("FT1"); } }
    }
}

namespace NHapi.Model.V231.Message
{
    public class DFT_P03 : AbstractMessage
    {
        public DFT_P03() : this(new DefaultModelClassFactory()) { }

        public DFT_P03(IModelClassFactory factory) : base(factory)
        {
            add("MSH", typeof(global::NHapi.Model.V231.Segment.MSH), true, false);
            add("EVN", typeof(global::NHapi.Model.V231.Segment.EVN), true, false);
            add("PID", typeof(global::NHapi.Model.V231.Segment.PID), true, false);
            add("PV1", typeof(global::NHapi.Model.V231.Segment.PV1), false, false);
            add("FINANCIAL", typeof(global::NHapi.Model.V231.Group.DFT_P03_FINANCIAL), false, true);
        }

        public global::NHapi.Model.V231.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V231.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V231.Segment.EVN EVN { get { return GetStructure<global::NHapi.Model.V231.Segment.EVN>("EVN"); } }
        public global::NHapi.Model.V231.Segment.PID PID { get { return GetStructure<global::NHapi.Model.V231.Segment.PID>("PID"); } }
        public global::NHapi.Model.V231.Segment.PV1 PV1 { get { return GetStructure<global::NHapi.Model.V231.Segment.PV1>("PV1"); } }
        public global::NHapi.Model.V231.Group.DFT_P03_FINANCIAL FINANCIAL { get { return GetStructure<global::NHapi.Model.V231.Group.DFT_P03_FINANCIAL>("FINANCIAL"); } }
        public global::NHapi.Model.V231.Group.DFT_P03_FINANCIAL GetFINANCIAL() { return GetStructure<global::NHapi.Model.V231.Group.DFT_P03_FINANCIAL>("FINANCIAL", 0); }
        public global::NHapi.Model.V231.Group.DFT_P03_FINANCIAL GetFINANCIAL(int rep) { return GetStructure<global::NHapi.Model.V231.Group.DFT_P03_FINANCIAL>("FINANCIAL", rep); }
        public int FINANCIALRepetitionsUsed { get { return currentReps("FINANCIAL"); } }
    }
}

namespace NHapi.Model.V231.Message
{
    public class ACK : AbstractMessage
    {
        public ACK() : this(new DefaultModelClassFactory()) { }

        public ACK(IModelClassFactory factory) : base(factory)
        {
            add("MSH", typeof(global::NHapi.Model.V231.Segment.MSH), true, false);
            add("MSA", typeof(global::NHapi.Model.V231.Segment.MSA), true, false);
            add("ERR", typeof(global::NHapi.Model.V231.Segment.ERR), false, false);
        }

        public global::NHapi.Model.V231.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V231.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V231.Segment.MSA MSA { get { return GetStructure<global::NHapi.Model.V231.Segment.MSA>("MSA"); } }
        public global::NHapi.Model.V231.Segment.ERR ERR { get { return GetStructure<global::NHapi.Model.V231.Segment.ERR>("ERR"); } }
    }
}

namespace NHapi.Model.V231.Message
{
    public class MDM_T02 : AbstractMessage
    {
        public MDM_T02() : this(new DefaultModelClassFactory()) { }

        public MDM_T02(IModelClassFactory factory) : base(factory)
        {
            add("MSH", typeof(global::NHapi.Model.V231.Segment.MSH), true, false);
            add("EVN", typeof(global::NHapi.Model.V231.Segment.EVN), true, false);
            add("PID", typeof(global::NHapi.Model.V231.Segment.PID), true, false);
            add("PV1", typeof(global::NHapi.Model.V231.Segment.PV1), true, false);
            add("TXA", typeof(global::NHapi.Model.V231.Segment.TXA), true, false);
            add("OBX", typeof(global::NHapi.Model.V231.Segment.OBX), true, true);
        }

        public global::NHapi.Model.V231.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V231.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V231.Segment.EVN EVN { get { return GetStructure<global::NHapi.Model.V231.Segment.EVN>("EVN"); } }
        public global::NHapi.Model.V231.Segment.PID PID { get { return GetStructure<global::NHapi.Model.V231.Segment.PID>("PID"); } }
        public global::NHapi.Model.V231.Segment.PV1 PV1 { get { return GetStructure<global::NHapi.Model.V231.Segment.PV1>("PV1"); } }
        public global::NHapi.Model.V231.Segment.TXA TXA { get { return GetStructure<global::NHapi.Model.V231.Segment.TXA>("TXA"); } }
        public global::NHapi.Model.V231.Segment.OBX OBX { get { return GetStructure<global::NHapi.Model.V231.Segment.OBX>("OBX"); } }
        public global::NHapi.Model.V231.Segment.OBX GetOBX() { return GetStructure<global::NHapi.Model.V231.Segment.OBX>("OBX", 0); }
        public global::NHapi.Model.V231.Segment.OBX GetOBX(int rep) { return GetStructure<global::NHapi.Model.V231.Segment.OBX>("OBX", rep); }
        public int OBXRepetitionsUsed { get { return currentReps("OBX"); } }
    }
}

namespace NHapi.Model.V23
{
    public class ST : AbstractPrimitive
    {
        public ST(IMessage message) : base(message) { }
        public ST(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V23
{
    public class ID : AbstractPrimitive
    {
        public ID(IMessage message) : base(message) { }
        public ID(IMessage message, string description) : base(message) { }
        public ID(IMessage message, int table) : base(message) { }
    }
}

namespace NHapi.Model.V23
{
    public class IS : AbstractPrimitive
    {
        public IS(IMessage message) : base(message) { }
        public IS(IMessage message, string description) : base(message) { }
        public IS(IMessage message, int table) : base(message) { }
    }
}

namespace NHapi.Model.V23
{
    public class NM : AbstractPrimitive
    {
        public NM(IMessage message) : base(message) { }
        public NM(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V23
{
    public class SI : AbstractPrimitive
    {
        public SI(IMessage message) : base(message) { }
        public SI(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V23
{
    public class TX : AbstractPrimitive
    {
        public TX(IMessage message) : base(message) { }
        public TX(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V23.Datatype
{
    public class FT : AbstractPrimitive
    {
        public FT(IMessage message) : base(message) { }
        public FT(IMessage message, string description) : base(message) { }
    }
}

namespace NHapi.Model.V23.Datatype
{
    public class HD : AbstractComposite
    {
        public HD(IMessage message) : base(message) { }
        public HD(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V23.IS(m),
                    m => new global::NHapi.Model.V23.ST(m),
                    m => new global::NHapi.Model.V23.ID(m),
                };
            }
        }

        public global::NHapi.Model.V23.IS NamespaceID { get { return Comp<global::NHapi.Model.V23.IS>(0); } }
        public global::NHapi.Model.V23.ST UniversalID { get { return Comp<global::NHapi.Model.V23.ST>(1); } }
        public global::NHapi.Model.V23.ID UniversalIDType { get { return Comp<global::NHapi.Model.V23.ID>(2); } }
    }
}

namespace NHapi.Model.V23.Datatype
{
    public class ED : AbstractComposite
    {
        public ED(IMessage message) : base(message) { }
        public ED(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V23.Datatype.HD(m),
                    m => new global::NHapi.Model.V23.ID(m),
                    m => new global::NHapi.Model.V23.ID(m),
                    m => new global::NHapi.Model.V23.ID(m),
                    m => new global::NHapi.Model.V23.ST(m),
                };
            }
        }

        public global::NHapi.Model.V23.Datatype.HD SourceApplication { get { return Comp<global::NHapi.Model.V23.Datatype.HD>(0); } }
        public global::NHapi.Model.V23.ID TypeOfData { get { return Comp<global::NHapi.Model.V23.ID>(1); } }
        public global::NHapi.Model.V23.ID DataSubtype { get { return Comp<global::NHapi.Model.V23.ID>(2); } }
        public global::NHapi.Model.V23.ID Encoding { get { return Comp<global::NHapi.Model.V23.ID>(3); } }
        public global::NHapi.Model.V23.ST Data2 { get { return Comp<global::NHapi.Model.V23.ST>(4); } }
    }
}

namespace NHapi.Model.V23.Datatype
{
    public class CE : AbstractComposite
    {
        public CE(IMessage message) : base(message) { }
        public CE(IMessage message, string description) : base(message) { }

        protected override Func<IMessage, IType>[] ComponentFactories
        {
            get
            {
                return new Func<IMessage, IType>[]
                {
                    m => new global::NHapi.Model.V23.ST(m),
                    m => new global::NHapi.Model.V23.ST(m),
                    m => new global::NHapi.Model.V23.ST(m),
                    m => new global::NHapi.Model.V23.ST(m),
                    m => new global::NHapi.Model.V23.ST(m),
                    m => new global::NHapi.Model.V23.ST(m),
                };
            }
        }

        public global::NHapi.Model.V23.ST Identifier { get { return Comp<global::NHapi.Model.V23.ST>(0); } }
        public global::NHapi.Model.V23.ST Text { get { return Comp<global::NHapi.Model.V23.ST>(1); } }
        public global::NHapi.Model.V23.ST NameOfCodingSystem { get { return Comp<global::NHapi.Model.V23.ST>(2); } }
        public global::NHapi.Model.V23.ST AlternateIdentifier { get { return Comp<global::NHapi.Model.V23.ST>(3); } }
        public global::NHapi.Model.V23.ST AlternateText { get { return Comp<global::NHapi.Model.V23.ST>(4); } }
        public global::NHapi.Model.V23.ST NameOfAlternateCodingSystem { get { return Comp<global::NHapi.Model.V23.ST>(5); } }
    }
}

namespace NHapi.Model.V23.Segment
{
    public class MSH : AbstractSegment
    {
        public MSH(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares MSH fields 1 to 3 only, while the HL7 2.3 MSH and NHapi's class go on with
            // the sending facility and more. Here GetField(4, 0) or higher gives a Varies holding
            // a GenericPrimitive.
            add(m => new global::NHapi.Model.V23.ST(m));
            add(m => new global::NHapi.Model.V23.ST(m));
            add(m => new global::NHapi.Model.V23.Datatype.HD(m));
        }

        public global::NHapi.Model.V23.ST FieldSeparator { get { return GetTypedField<global::NHapi.Model.V23.ST>(1, 0); } }
        public global::NHapi.Model.V23.ST EncodingCharacters { get { return GetTypedField<global::NHapi.Model.V23.ST>(2, 0); } }
        public global::NHapi.Model.V23.Datatype.HD SendingApplication { get { return GetTypedField<global::NHapi.Model.V23.Datatype.HD>(3, 0); } }
    }
}

namespace NHapi.Model.V23.Segment
{
    public class MSA : AbstractSegment
    {
        public MSA(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares MSA fields 1 to 3, while the HL7 2.3 MSA and NHapi's class go on to the
            // error condition in field 6. Here fields 4 to 6 give a Varies.
            add(m => new global::NHapi.Model.V23.ID(m));
            add(m => new global::NHapi.Model.V23.ST(m));
            add(m => new global::NHapi.Model.V23.ST(m));
        }

        public global::NHapi.Model.V23.ID AcknowledgementCode { get { return GetTypedField<global::NHapi.Model.V23.ID>(1, 0); } }
        public global::NHapi.Model.V23.ST MessageControlID { get { return GetTypedField<global::NHapi.Model.V23.ST>(2, 0); } }
        public global::NHapi.Model.V23.ST TextMessage { get { return GetTypedField<global::NHapi.Model.V23.ST>(3, 0); } }
    }
}

namespace NHapi.Model.V23.Message
{
    public class ACK : AbstractMessage
    {
        public ACK() : this(new DefaultModelClassFactory()) { }

        public ACK(IModelClassFactory factory) : base(factory)
        {
            // NHapi's 2.3 ACK also declares an optional ERR after MSA. This stub's message holds
            // only MSH and MSA.
            add("MSH", typeof(global::NHapi.Model.V23.Segment.MSH), true, false);
            add("MSA", typeof(global::NHapi.Model.V23.Segment.MSA), true, false);
        }

        public global::NHapi.Model.V23.Segment.MSH MSH { get { return GetStructure<global::NHapi.Model.V23.Segment.MSH>("MSH"); } }
        public global::NHapi.Model.V23.Segment.MSA MSA { get { return GetStructure<global::NHapi.Model.V23.Segment.MSA>("MSA"); } }
    }
}

namespace NHapi.Model.V23.Segment
{
    public class OBX : AbstractSegment
    {
        public OBX(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // Declares OBX fields 1 to 5, while the HL7 2.3 OBX and NHapi's class go on with
            // units, references range, abnormal flags and more. Here those give a Varies holding a
            // GenericPrimitive.
            add(m => new global::NHapi.Model.V23.SI(m));
            add(m => new global::NHapi.Model.V23.ID(m));
            add(m => new global::NHapi.Model.V23.Datatype.CE(m));
            add(m => new global::NHapi.Model.V23.ST(m));
            add(m => new Varies(m));
        }

        public global::NHapi.Model.V23.SI SetIDOBX { get { return GetTypedField<global::NHapi.Model.V23.SI>(1, 0); } }
        public global::NHapi.Model.V23.ID ValueType { get { return GetTypedField<global::NHapi.Model.V23.ID>(2, 0); } }
        public global::NHapi.Model.V23.Datatype.CE ObservationIdentifier { get { return GetTypedField<global::NHapi.Model.V23.Datatype.CE>(3, 0); } }
        public global::NHapi.Model.V23.ST ObservationSubID { get { return GetTypedField<global::NHapi.Model.V23.ST>(4, 0); } }
        public Varies GetObservationValue(int rep) { return GetTypedField<Varies>(5, rep); }
        public Varies[] GetObservationValue() { return GetTypedField<Varies>(5); }
        public int ObservationValueRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(5); } }
    }
}

namespace NHapi.Model.V23.Group
{
    public class ORU_R01_OBSERVATION : AbstractGroup
    {
        public ORU_R01_OBSERVATION(IGroup parent, IModelClassFactory factory) : base(parent, factory)
        {
            // This stub's group declares only OBX. NHapi's 2.3 ORU_R01_OBSERVATION also declares
            // an optional repeating NTE after it.
            add("OBX", typeof(global::NHapi.Model.V23.Segment.OBX), true, false);
        }

        public global::NHapi.Model.V23.Segment.OBX OBX { get { return GetStructure<global::NHapi.Model.V23.Segment.OBX>("OBX"); } }
    }
}
