// Stand-in for NHapi: the model base classes (messages, groups, segments, data types).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NHapi.Base
{
    public class HL7Exception : Exception
    {
        public HL7Exception(string message) : base(message) { }
        public HL7Exception(string message, Exception inner) : base(message, inner) { }
    }
}

namespace NHapi.Base.Log
{
    /// <summary>Log levels; the stand-in writes no log.</summary>
    public enum LogLevel { Debug, Info, Warn, Error }
}

namespace NHapi.Base.Util
{
    /// <summary>Field access by path "SEG-field-component-subcomponent" (repetition 0, first segment found).</summary>
    public class Terser
    {
        private readonly NHapi.Base.Model.IMessage message;
        public Terser(NHapi.Base.Model.IMessage message) { this.message = message; }

        /// <summary>
        /// Unlike NHapi's Terser, this stub drops any "(n)" repetition index and reads repetition 0
        /// of the first segment of that name found anywhere in the message. All text before the
        /// first '-' is taken as the segment name, so a path that starts with group names finds
        /// nothing and gives null. When the path stops at a composite, this stub returns the first
        /// non-empty primitive inside it, where NHapi returns component 1, subcomponent 1.
        /// </summary>
        public string Get(string path)
        {
            string[] parts = path.Trim('/').Split('-');
            var seg = ((NHapi.Base.Model.AbstractGroup)message).FindSegment(parts[0].Split('(')[0]);
            if (seg == null) return null;
            int field = parts.Length > 1 ? int.Parse(parts[1].Split('(')[0]) : 1;
            if (seg.GetField(field).Length == 0) return null;
            NHapi.Base.Model.IType t = seg.GetField(field, 0);
            for (int i = 2; i < parts.Length && t != null; i++)
                t = NHapi.Base.Model.AbstractType.Component(t, int.Parse(parts[i]) - 1);
            return t == null ? null : NHapi.Base.Model.AbstractType.FirstValue(t);
        }
    }
}

namespace NHapi.Base.Model
{
    public interface IStructure
    {
        string GetStructureName();
        IMessage Message { get; }
    }

    public interface IType
    {
        string TypeName { get; }
        IMessage Message { get; }
    }

    public interface IPrimitive : IType
    {
        string Value { get; set; }
    }

    public interface IComposite : IType
    {
        IType[] Components { get; }
    }

    public interface ISegment : IStructure
    {
        IType[] GetField(int number);
        IType GetField(int number, int rep);
        int NumFields();
    }

    public interface IGroup : IStructure
    {
        string[] Names { get; }
        IStructure GetStructure(string name);
        IStructure GetStructure(string name, int rep);
        IStructure[] GetAll(string name);
    }

    public interface IMessage : IGroup
    {
        string Version { get; }
    }

    public abstract class AbstractType : IType
    {
        private readonly IMessage message;
        protected AbstractType(IMessage message) { this.message = message; }
        public IMessage Message { get { return message; } }
        public virtual string TypeName { get { return GetType().Name; } }

        /// <summary>The component at index (0-based) of a composite; a primitive answers only index 0.</summary>
        public static IType Component(IType t, int index)
        {
            if (t is Varies) t = ((Varies)t).Data;
            if (t is IComposite)
            {
                IType[] c = ((IComposite)t).Components;
                return index < c.Length ? c[index] : null;
            }
            return index == 0 ? t : null;
        }

        /// <summary>The first non-empty primitive value inside the type.</summary>
        public static string FirstValue(IType t)
        {
            if (t is Varies) t = ((Varies)t).Data;
            if (t is IPrimitive) return ((IPrimitive)t).Value;
            if (t is IComposite)
                foreach (IType c in ((IComposite)t).Components)
                {
                    string v = FirstValue(c);
                    if (!string.IsNullOrEmpty(v)) return v;
                }
            return null;
        }
    }

    public abstract class AbstractPrimitive : AbstractType, IPrimitive
    {
        protected AbstractPrimitive(IMessage message) : base(message) { }
        /// <summary>
        /// The description is dropped in this stub; NHapi passes it on to AbstractType, which keeps
        /// it in its Description property.
        /// </summary>
        protected AbstractPrimitive(IMessage message, string description) : base(message) { }
        /// <summary>
        /// Setting Value runs no check in this stub. NHapi's AbstractPrimitive tests the new value
        /// against the primitive rules of the message's validation context and throws
        /// DataTypeException when a rule fails.
        /// </summary>
        public virtual string Value { get; set; }
        public override string ToString() { return Value; }
    }

    public class GenericPrimitive : AbstractPrimitive
    {
        public GenericPrimitive(IMessage message) : base(message) { }
        public GenericPrimitive(IMessage message, string description) : base(message) { }
    }

    public abstract class AbstractComposite : AbstractType, IComposite
    {
        private IType[] components;
        protected AbstractComposite(IMessage message) : base(message) { }
        protected AbstractComposite(IMessage message, string description) : base(message) { }

        /// <summary>The component types, in order.</summary>
        protected abstract Func<IMessage, IType>[] ComponentFactories { get; }

        public IType[] Components
        {
            get
            {
                if (components == null)
                    components = ComponentFactories.Select(f => f(Message)).ToArray();
                return components;
            }
        }

        public IType this[int index] { get { return Components[index]; } }

        protected T Comp<T>(int index) where T : IType
        {
            return (T)Components[index];
        }
    }

    /// <summary>A composite whose components are all primitives, as many as the data holds.</summary>
    public class GenericComposite : AbstractType, IComposite
    {
        private readonly List<IType> components = new List<IType>();
        public GenericComposite(IMessage message) : base(message) { }
        public GenericComposite(IMessage message, string description) : base(message) { }

        public IType[] Components { get { return components.ToArray(); } }

        public IType this[int index]
        {
            get
            {
                while (components.Count <= index) components.Add(new GenericPrimitive(Message));
                return components[index];
            }
        }
    }

    /// <summary>A field whose type is chosen at run time (OBX-5, MSH-22...): Data holds the actual type.</summary>
    public class Varies : IType
    {
        private readonly IMessage message;
        public Varies(IMessage message) { this.message = message; Data = new GenericPrimitive(message); }
        public Varies(IMessage message, string description) : this(message) { }
        public IType Data { get; set; }
        public IMessage Message { get { return message; } }
        public string TypeName { get { return Data == null ? "Varies" : Data.TypeName; } }
    }

    public abstract class AbstractSegment : ISegment
    {
        private readonly IGroup parent;
        private readonly IMessage message;
        private readonly List<Func<IMessage, IType>> factories = new List<Func<IMessage, IType>>();
        private readonly List<List<IType>> fields = new List<List<IType>>();

        protected AbstractSegment(IGroup parent, IModelClassFactory factory)
        {
            this.parent = parent;
            this.message = parent as IMessage ?? (parent == null ? null : parent.Message);
        }

        public IMessage Message { get { return message; } }
        public IGroup ParentStructure { get { return parent; } }

        public virtual string GetStructureName() { return GetType().Name; }

        /// <summary>Declares the next field (1-based order of calls) with the type it holds.</summary>
        protected void add(Func<IMessage, IType> factory)
        {
            factories.Add(factory);
        }

        public int NumFields() { return Math.Max(factories.Count, fields.Count); }

        private List<IType> reps(int number)
        {
            if (number < 1) throw new HL7Exception("field number " + number + " is out of range");
            while (fields.Count < number) fields.Add(new List<IType>());
            return fields[number - 1];
        }

        private IType create(int number)
        {
            if (number <= factories.Count) return factories[number - 1](message);
            return new Varies(message);
        }

        public IType[] GetField(int number)
        {
            if (number < 1) throw new HL7Exception("field number " + number + " is out of range");
            return number <= fields.Count ? fields[number - 1].ToArray() : new IType[0];
        }

        /// <summary>The repetition rep (0-based) of the field; asking for the next one adds it.</summary>
        public IType GetField(int number, int rep)
        {
            List<IType> list = reps(number);
            // NHapi's AbstractSegment also throws when rep reaches the maximum repetitions
            // declared for the field. This stub's add records no such limit, so any field can
            // repeat without bound.
            if (rep > list.Count) throw new HL7Exception("repetition " + rep + " of field " + number + " can not be reached: only " + list.Count + " are used");
            if (rep == list.Count) list.Add(create(number));
            return list[rep];
        }

        public int GetTotalFieldRepetitionsUsed(int number)
        {
            return number <= fields.Count ? fields[number - 1].Count : 0;
        }

        protected T GetTypedField<T>(int number, int rep) where T : IType
        {
            return (T)GetField(number, rep);
        }

        protected T[] GetTypedField<T>(int number) where T : IType
        {
            return GetField(number).Cast<T>().ToArray();
        }

        /// <summary>Used by the parser: a new repetition of the field, of its declared type.</summary>
        internal IType AddRepetition(int number)
        {
            List<IType> list = reps(number);
            IType t = create(number);
            list.Add(t);
            return t;
        }
    }

    /// <summary>Creates model classes; the stand-in needs no configuration.</summary>
    public interface IModelClassFactory { }

    /// <summary>
    /// Empty in this stub. NHapi's DefaultModelClassFactory finds the message, group, segment and
    /// type classes by HL7 version and name.
    /// </summary>
    public class DefaultModelClassFactory : IModelClassFactory { }

    public abstract class AbstractGroup : IGroup
    {
        private class Child
        {
            public string Name;
            public Type Type;
            public bool Required;
            public bool Repeating;
            public List<IStructure> Items = new List<IStructure>();
        }

        private readonly IGroup parent;
        private readonly List<Child> children = new List<Child>();

        protected AbstractGroup(IGroup parent, IModelClassFactory factory)
        {
            // The factory is ignored here, and create builds each child by reflection with a new
            // DefaultModelClassFactory. NHapi's AbstractGroup keeps the factory it is given and
            // builds its children through it.
            this.parent = parent;
        }

        public virtual IMessage Message { get { return this as IMessage ?? (parent == null ? null : parent.Message); } }
        public IGroup ParentStructure { get { return parent; } }
        public virtual string GetStructureName() { return GetType().Name; }

        /// <summary>Declares the next child segment or group, in message order, under its structure name.</summary>
        protected void add(string name, Type type, bool required, bool repeating)
        {
            children.Add(new Child { Name = name, Type = type, Required = required, Repeating = repeating });
        }

        public string[] Names { get { return children.Select(c => c.Name).ToArray(); } }

        private Child child(string name)
        {
            Child c = children.FirstOrDefault(x => x.Name == name);
            if (c == null) throw new HL7Exception(name + " does not exist in the group " + GetType().Name);
            return c;
        }

        private IStructure create(Child c)
        {
            return (IStructure)Activator.CreateInstance(c.Type, new object[] { this, new DefaultModelClassFactory() });
        }

        public IStructure GetStructure(string name) { return GetStructure(name, 0); }

        /// <summary>The repetition rep (0-based); asking for the next one adds it.</summary>
        public IStructure GetStructure(string name, int rep)
        {
            Child c = child(name);
            if (rep > c.Items.Count) throw new HL7Exception("repetition " + rep + " of " + name + " can not be reached: only " + c.Items.Count + " are used");
            if (rep > 0 && !c.Repeating) throw new HL7Exception(name + " does not repeat");
            if (rep == c.Items.Count) c.Items.Add(create(c));
            return c.Items[rep];
        }

        public IStructure[] GetAll(string name) { return child(name).Items.ToArray(); }

        public int currentReps(string name) { return child(name).Items.Count; }

        protected T GetStructure<T>(string name, int rep) where T : IStructure { return (T)GetStructure(name, rep); }

        protected T GetStructure<T>(string name) where T : IStructure { return (T)GetStructure(name, 0); }

        /// <summary>The children in order with the structures used, for encoding.</summary>
        internal IEnumerable<IStructure> UsedStructures()
        {
            foreach (Child c in children)
            {
                if (c.Items.Count == 0 && c.Required && typeof(AbstractSegment).IsAssignableFrom(c.Type))
                    continue; // an untouched required segment is written only when it holds data
                foreach (IStructure s in c.Items) yield return s;
            }
        }

        internal AbstractSegment FindSegment(string name)
        {
            foreach (Child c in children)
                foreach (IStructure s in c.Items)
                {
                    if (s is AbstractSegment && s.GetStructureName() == name) return (AbstractSegment)s;
                    if (s is AbstractGroup)
                    {
                        AbstractSegment found = ((AbstractGroup)s).FindSegment(name);
                        if (found != null) return found;
                    }
                }
            return null;
        }

        /// <summary>
        /// Puts a parsed segment in the first place at or after the cursor that takes a segment of
        /// that name, descending into groups; true when placed.
        /// </summary>
        internal bool Place(string segName, ref int cursor, Func<AbstractSegment, AbstractSegment> fill, bool mayStartNew)
        {
            for (int i = cursor; i < children.Count; i++)
            {
                Child c = children[i];
                bool isSeg = typeof(AbstractSegment).IsAssignableFrom(c.Type);
                if (isSeg)
                {
                    if (c.Type.Name != segName) continue;
                    if (c.Items.Count > 0 && !c.Repeating && i == cursor) { continue; }
                    if (c.Items.Count > 0 && !c.Repeating) continue;
                    AbstractSegment seg = (AbstractSegment)create(c);
                    c.Items.Add(seg);
                    fill(seg);
                    cursor = i;
                    return true;
                }
                // a group: first try the open repetition, then a new one when it may repeat
                if (c.Items.Count > 0)
                {
                    AbstractGroup g = (AbstractGroup)c.Items[c.Items.Count - 1];
                    int gc = g.cursorValue;
                    if (g.Place(segName, ref gc, fill, false)) { g.cursorValue = gc; cursor = i; return true; }
                }
                if (c.Items.Count == 0 || c.Repeating)
                {
                    AbstractGroup probe = (AbstractGroup)create(c);
                    if (probe.StartsWith(segName))
                    {
                        c.Items.Add(probe);
                        int gc = 0;
                        probe.Place(segName, ref gc, fill, true);
                        probe.cursorValue = gc;
                        cursor = i;
                        return true;
                    }
                }
            }
            return false;
        }

        private int cursorValue;

        /// <summary>True when the group's first segment (past optional leading children) can be segName.</summary>
        internal bool StartsWith(string segName)
        {
            foreach (Child c in children)
            {
                if (typeof(AbstractSegment).IsAssignableFrom(c.Type))
                {
                    if (c.Type.Name == segName) return true;
                }
                else if (((AbstractGroup)create(c)).StartsWith(segName)) return true;
                if (c.Required) return false;
            }
            return false;
        }
    }

    public abstract class AbstractMessage : AbstractGroup, IMessage
    {
        protected AbstractMessage(IModelClassFactory factory) : base(null, factory) { }
        public override IMessage Message { get { return this; } }

        /// <summary>The HL7 version of the model class, from its namespace (V251 is "2.5.1").</summary>
        public virtual string Version
        {
            get
            {
                string ns = GetType().Namespace ?? "";
                foreach (string part in ns.Split('.'))
                    if (part.Length > 1 && part[0] == 'V' && part.Skip(1).All(char.IsDigit))
                        return string.Join(".", part.Substring(1).Select(ch => ch.ToString()));
                return null;
            }
        }
    }

    public class GenericSegment : AbstractSegment
    {
        private readonly string name;
        public GenericSegment(IGroup parent, string name) : base(parent, null) { this.name = name; }
        public override string GetStructureName() { return name; }
    }
}
