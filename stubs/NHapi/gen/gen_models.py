# Writes ../Models.cs from models.txt (the model classes of the NHapi stand-in).
import os
import collections
spec=[l.rstrip('\n') for l in open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'models.txt')) if l.strip() and not l.startswith('#')]
by=collections.defaultdict(list)
for l in spec:
    parts=l.split('|')
    by[parts[0]].append(parts[1:])
ROOT_PRIM_EXCEPT={'FT'}
def ns_of(ver,kind,name):
    base='NHapi.Model.'+ver
    if kind in('P','DTM','TSC'): return base+('.Datatype' if name in ROOT_PRIM_EXCEPT else '')
    if kind=='C': return base+'.Datatype'
    if kind=='S': return base+'.Segment'
    if kind=='G': return base+'.Group'
    if kind=='M': return base+'.Message'
out=[]
out.append('// Stand-in for NHapi: the HL7 v2 model classes the code uses (generated from the field lists of the standard).')
out.append('using System;\nusing System.Globalization;\nusing NHapi.Base;\nusing NHapi.Base.Model;\n')
for ver,items in by.items():
    typens={}
    for it in items:
        kind=it[0]
        names=it[1].split(',') if kind=='P' else [it[1]]
        for n in names: typens[n]=ns_of(ver,kind,n)
    def full(t):
        if t=='Varies': return 'Varies'
        return 'global::'+typens[t]+'.'+t
    for it in items:
        kind=it[0]
        if kind=='P':
            for n in it[1].split(','):
                table='        public %s(IMessage message, int table) : base(message) { }\n'%n if n in('ID','IS') else ''
                out.append('namespace %s\n{\n    public class %s : AbstractPrimitive\n    {\n        public %s(IMessage message) : base(message) { }\n        public %s(IMessage message, string description) : base(message) { }\n%s    }\n}\n'%(ns_of(ver,'P',n),n,n,n,table))
        elif kind in('DTM','TSC'):
            n=it[1]
            out.append('''namespace %s
{
    /// <summary>A date/time value (yyyyMMddHHmmss[.SSSS][+/-ZZZZ]).</summary>
    public class %s : AbstractPrimitive
    {
        public %s(IMessage message) : base(message) { }
        public %s(IMessage message, string description) : base(message) { }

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
'''%(ns_of(ver,kind,n),n,n,n))
        elif kind=='C':
            n=it[1]; comps=[c.split(':') for c in it[2].split(',')]
            lines=['namespace %s\n{\n    public class %s : AbstractComposite\n    {'%(ns_of(ver,'C',n),n)]
            lines.append('        public %s(IMessage message) : base(message) { }\n        public %s(IMessage message, string description) : base(message) { }\n'%(n,n))
            lines.append('        protected override Func<IMessage, IType>[] ComponentFactories\n        {\n            get\n            {\n                return new Func<IMessage, IType>[]\n                {')
            for cn,ct in comps: lines.append('                    m => new %s(m),'%full(ct))
            lines.append('                };\n            }\n        }\n')
            for i,(cn,ct) in enumerate(comps):
                lines.append('        public %s %s { get { return Comp<%s>(%d); } }'%(full(ct),cn,full(ct),i))
            lines.append('    }\n}\n')
            out.append('\n'.join(lines))
        elif kind=='S':
            n=it[1]; fields=[c.split(':') for c in it[2].split(',')]
            lines=['namespace %s\n{\n    public class %s : AbstractSegment\n    {'%(ns_of(ver,'S',n),n)]
            lines.append('        public %s(IGroup parent, IModelClassFactory factory) : base(parent, factory)\n        {'%n)
            for fn,ft in fields:
                ft=ft.rstrip('*')
                lines.append('            add(m => new %s(m));'%full(ft))
            lines.append('        }\n')
            for i,(fn,ft) in enumerate(fields, start=1):
                rep=ft.endswith('*'); t=full(ft.rstrip('*'))
                if rep:
                    lines.append('        public %s Get%s(int rep) { return GetTypedField<%s>(%d, rep); }'%(t,fn,t,i))
                    lines.append('        public %s[] Get%s() { return GetTypedField<%s>(%d); }'%(t,fn,t,i))
                    lines.append('        public int %sRepetitionsUsed { get { return GetTotalFieldRepetitionsUsed(%d); } }'%(fn,i))
                else:
                    lines.append('        public %s %s { get { return GetTypedField<%s>(%d, 0); } }'%(t,fn,t,i))
            lines.append('    }\n}\n')
            out.append('\n'.join(lines))
        elif kind in('G','M'):
            n=it[1]; kids=[c.split(':') for c in it[2].split(',')]
            if kind=='G':
                lines=['namespace %s\n{\n    public class %s : AbstractGroup\n    {'%(ns_of(ver,'G',n),n)]
                lines.append('        public %s(IGroup parent, IModelClassFactory factory) : base(parent, factory)\n        {'%n)
            else:
                lines=['namespace %s\n{\n    public class %s : AbstractMessage\n    {'%(ns_of(ver,'M',n),n)]
                lines.append('        public %s() : this(new DefaultModelClassFactory()) { }\n'%n)
                lines.append('        public %s(IModelClassFactory factory) : base(factory)\n        {'%n)
            for kn,kt in kids:
                opt=kt.endswith('?'); kt2=kt.rstrip('?'); rep=kt2.endswith('*'); kt2=kt2.rstrip('*')
                lines.append('            add("%s", typeof(%s), %s, %s);'%(kn,full(kt2),'false' if opt else 'true','true' if rep else 'false'))
            lines.append('        }\n')
            for kn,kt in kids:
                kt2=kt.rstrip('?'); rep=kt2.endswith('*'); t=full(kt2.rstrip('*'))
                lines.append('        public %s %s { get { return GetStructure<%s>("%s"); } }'%(t,kn,t,kn))
                if rep:
                    lines.append('        public %s Get%s() { return GetStructure<%s>("%s", 0); }'%(t,kn,t,kn))
                    lines.append('        public %s Get%s(int rep) { return GetStructure<%s>("%s", rep); }'%(t,kn,t,kn))
                    lines.append('        public int %sRepetitionsUsed { get { return currentReps("%s"); } }'%(kn,kn))
            lines.append('    }\n}\n')
            out.append('\n'.join(lines))
open(os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'Models.cs'),'w').write('\n'.join(out))
