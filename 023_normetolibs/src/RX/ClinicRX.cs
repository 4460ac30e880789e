/*
 * Defines two record classes, ContactLensRX and SpectacleRX, whose data is held as string
 * properties in OD_ and OS_ groups plus a few shared fields, with two enum type codes in
 * ContactLensRX. Each property setter stores its value and reports the property name through
 * INotifyPropertyChanged, except SpectacleRX.RxGroup. The constructors write the backing fields
 * directly, so no change events fire while an object is being built. Each class offers isEmpty to
 * test whether any entry has been made, Clone for a shallow copy, and a comparer that orders
 * records by their id string and is created once and then shared.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace normeto.libs.RX
{
    /// <summary>
    /// Mutable record with no parsing or validation: every value is kept exactly as given,
    /// including null, empty or non-numeric strings, and only the two enum properties are typed.
    /// </summary>
    public class ContactLensRX : INotifyPropertyChanged
    {
        /// <summary>
        /// Plain public fields. Unlike the properties, changing them raises no PropertyChanged
        /// event. isEmpty ignores them, and Clone copies them with everything else.
        /// </summary>
        public int? indexInt;
        public int? indexStr;

        /// <summary>
        /// Backing fields for the properties below. Writing a field directly, as the constructor
        /// does, stores the value without notifying listeners.
        /// </summary>
        private DateTime? date;
        private string rxGroup;
        private string id;
        private CLType1 type1;
        private CLType2 type2;
        private string od_Manufacturer;
        private string od_Series;
        private string od_Material;
        private string od_Base_Curve;
        private string od_Diameter;
        private string od_Sphere;
        private string od_Cylinder;
        private string od_Axis;
        private string od_Add;
        private string od_Seg_Height;
        private string od_Prism;
        private string od_BS;
        private string od_OZ;
        private string od_2nd_Curve;
        private string od_Peri_Curve;
        private string od_Peri_Width;
        private string od_Bevel_Curve;
        private string od_Bevel_Width;
        private string od_Cent_Thick;
        private string od_Blend;
        private string od_Tint;
        private string os_Manufacturer;
        private string os_Series;
        private string os_Material;
        private string os_Base_Curve;
        private string os_Diameter;
        private string os_Sphere;
        private string os_Cylinder;
        private string os_Axis;
        private string os_Add;
        private string os_Seg_Height;
        private string os_Prism;
        private string os_BS;
        private string os_OZ;
        private string os_2nd_Curve;
        private string os_Peri_Curve;
        private string os_Peri_Width;
        private string os_Bevel_Curve;
        private string os_Bevel_Width;
        private string os_Cent_Thick;
        private string os_DOT;
        private string os_Tint;
        private string notes;

        /// <summary>
        /// Starts as None (0) after the parameterless constructor. isEmpty counts any value below
        /// Disposable as unset.
        /// </summary>
        public CLType1 Type1 { get => type1; set { type1 = value; OnPropertyChanged(); } }

        public CLType2 Type2 { get => type2; set { type2 = value; OnPropertyChanged(); } }

        /// <summary>
        /// Each OD_ property is tagged with its matching MedComp.CLRXFields member. Its setter
        /// raises PropertyChanged on every assignment, even when the value is unchanged, so setting
        /// OD_Sphere to the same string twice raises two events.
        /// </summary>
        [FieldType(MedComp.CLRXFields.OD_Manufacturer)]
        public string OD_Manufacturer { get => od_Manufacturer; set { od_Manufacturer = value; OnPropertyChanged(); } }

        [FieldType(MedComp.CLRXFields.OD_Series)]
        public string OD_Series { get => od_Series; set { od_Series = value; OnPropertyChanged(); } }

        [FieldType(MedComp.CLRXFields.OD_Material)]
        public string OD_Material { get => od_Material; set { od_Material = value; OnPropertyChanged(); } }

        [FieldType(MedComp.CLRXFields.OD_Base_Curve)]
        public string OD_Base_Curve { get => od_Base_Curve; set { od_Base_Curve = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Diameter)]
        public string OD_Diameter { get => od_Diameter; set { od_Diameter = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Sphere)]
        public string OD_Sphere { get => od_Sphere; set { od_Sphere = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Cylinder)]
        public string OD_Cylinder { get => od_Cylinder; set { od_Cylinder = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Axis)]
        public string OD_Axis { get => od_Axis; set { od_Axis = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Add)]
        public string OD_Add { get => od_Add; set { od_Add = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Seg_Ht)]
        public string OD_Seg_Height { get => od_Seg_Height; set { od_Seg_Height = value; OnPropertyChanged(); } }

        [FieldType(MedComp.CLRXFields.OD_Prism)]
        public string OD_Prism { get => od_Prism; set { od_Prism = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_BS)]
        public string OD_BS { get => od_BS; set { od_BS = value; OnPropertyChanged(); } }

        [FieldType(MedComp.CLRXFields.OD_OZ)]
        public string OD_OZ { get => od_OZ; set { od_OZ = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_2nd_Curve)]
        public string OD_2nd_Curve { get => od_2nd_Curve; set { od_2nd_Curve = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Peri_Curve)]
        public string OD_Peri_Curve { get => od_Peri_Curve; set { od_Peri_Curve = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Peri_Width)]
        public string OD_Peri_Width { get => od_Peri_Width; set { od_Peri_Width = value; OnPropertyChanged(); } }

        [FieldType(MedComp.CLRXFields.OD_Bevel_Curve)]
        public string OD_Bevel_Curve { get => od_Bevel_Curve; set { od_Bevel_Curve = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Bevel_Width)]
        public string OD_Bevel_Width { get => od_Bevel_Width; set { od_Bevel_Width = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Cent_Thick)]
        public string OD_Cent_Thick { get => od_Cent_Thick; set { od_Cent_Thick = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OD_Blend)]
        public string OD_Blend { get => od_Blend; set { od_Blend = value; OnPropertyChanged(); } }

        [FieldType(MedComp.CLRXFields.OD_Tint)]
        public string OD_Tint { get => od_Tint; set { od_Tint = value; OnPropertyChanged(); } }


        /// <summary>
        /// The OS_ group mirrors the OD_ group one for one, except that it has OS_DOT where the OD_
        /// group has OD_Blend.
        /// </summary>
        [FieldType(MedComp.CLRXFields.OS_Manufacturer)]
        public string OS_Manufacturer { get => os_Manufacturer; set { os_Manufacturer = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Series)]
        public string OS_Series { get => os_Series; set { os_Series = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Material)]
        public string OS_Material { get => os_Material; set { os_Material = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Base_Curve)]
        public string OS_Base_Curve { get => os_Base_Curve; set { os_Base_Curve = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Diameter)]
        public string OS_Diameter { get => os_Diameter; set { os_Diameter = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Sphere)]
        public string OS_Sphere { get => os_Sphere; set { os_Sphere = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Cylinder)]
        public string OS_Cylinder { get => os_Cylinder; set { os_Cylinder = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Axis)]
        public string OS_Axis { get => os_Axis; set { os_Axis = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Add)]
        public string OS_Add { get => os_Add; set { os_Add = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Seg_Ht)]
        public string OS_Seg_Height { get => os_Seg_Height; set { os_Seg_Height = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Prism)]
        public string OS_Prism { get => os_Prism; set { os_Prism = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_BS)]
        public string OS_BS { get => os_BS; set { os_BS = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_OZ)]
        public string OS_OZ { get => os_OZ; set { os_OZ = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_2nd_Curve)]
        public string OS_2nd_Curve { get => os_2nd_Curve; set { os_2nd_Curve = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Peri_Curve)]
        public string OS_Peri_Curve { get => os_Peri_Curve; set { os_Peri_Curve = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Peri_Width)]
        public string OS_Peri_Width { get => os_Peri_Width; set { os_Peri_Width = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Bevel_Curve)]
        public string OS_Bevel_Curve { get => os_Bevel_Curve; set { os_Bevel_Curve = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Bevel_Width)]
        public string OS_Bevel_Width { get => os_Bevel_Width; set { os_Bevel_Width = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Cent_Thick)]
        public string OS_Cent_Thick { get => os_Cent_Thick; set { os_Cent_Thick = value; OnPropertyChanged(); } }

        [FieldType(MedComp.CLRXFields.OS_DOT)]
        public string OS_DOT { get => os_DOT; set { os_DOT = value; OnPropertyChanged(); } }
        
        [FieldType(MedComp.CLRXFields.OS_Tint)]
        public string OS_Tint { get => os_Tint; set { os_Tint = value; OnPropertyChanged(); } }

        /// <summary>
        /// isEmpty checks the notes field directly rather than this property, which gives the same
        /// value because the getter has no logic.
        /// </summary>
        [FieldType(MedComp.CLRXFields.Notes)]
        public string Notes { get => notes; set { notes = value; OnPropertyChanged(); } }

        /// <summary>
        /// The members have explicit values and None is 0, the default for a new object. isEmpty
        /// tests Type1 &lt; Disposable, so None counts as empty, and so would any negative value
        /// cast into the enum.
        /// </summary>
        public enum CLType1
        {
            None = 0,
            Disposable = 1,
            Soft = 2,
            Rigid = 3,
            Orth_K = 4
        }

        /// <summary>
        /// Same pattern as CLType1: None = 0 is the default, and isEmpty's Type2 &lt; Sphere test
        /// treats it as unset.
        /// </summary>
        public enum CLType2
        {
            None = 0,
            Sphere = 1,
            Toric = 2,
            Bifocal = 3,
            MultiFocal = 4,
            Multi_Toric = 5,
            Gas_Perm = 6
        }

        /// <summary>
        /// One comparer shared by all instances. It stays null until CompareId is first called.
        /// </summary>
        [NonSerialized]
        static IComparer<ContactLensRX> IdComparer;

        /// <summary>
        /// Holds the comparer type so it can be built by CompareId or used directly through
        /// CompareStatic without creating an instance.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareId : IComparer<ContactLensRX>
            {
                /// <summary>
                /// Instance entry point required by IComparer, so the comparer can be passed to
                /// sorts. It forwards to CompareStatic and adds no logic of its own.
                /// </summary>
                public int Compare(ContactLensRX a, ContactLensRX b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(ContactLensRX a,ContactLensRX b)
                {
                    // Reads the private id fields of both records and leaves the ordering entirely
                    // to the comparer that NORMETOString.CompareNormal() returns. A null a or b
                    // throws NullReferenceException here, while null id values are passed on as
                    // they are.
                    return NORMETOString.CompareNormal().Compare(a.id, b.id);
                }
            }
        }

        /// <summary>
        /// Leaves every string and Date null and both enums None, so a freshly built instance
        /// reports isEmpty as true.
        /// </summary>
        public ContactLensRX() { }
        /// <summary>
        /// Parameters are positional and follow the field order, so adding or reordering a field
        /// means updating every caller. Date, RxGroup, Id and the two index fields are not set here
        /// and stay at their defaults.
        /// </summary>
        public ContactLensRX(CLType1 type1, CLType2 type2, string od_Manufacturer, string od_Series, string od_Material, string od_Base_Curve, string od_Diameter, string od_Sphere, string od_Cylinder, string od_Axis, string od_Add, string od_Seg_Height, string od_Prism, string od_BS, string od_OZ, string od_2nd_Curve, string od_Peri_Curve, string od_Peri_Width, string od_Bevel_Curve, string od_Bevel_Width, string od_Cent_Thick, string od_Blend, string od_Tint, string os_Manufacturer, string os_Series, string os_Material, string os_Base_Curve, string os_Diameter, string os_Sphere, string os_Cylinder, string os_Axis, string os_Add, string os_Seg_Height, string os_Prism, string os_BS, string os_OZ, string os_2nd_Curve, string os_Peri_Curve, string os_Peri_Width, string os_Bevel_Curve, string os_Bevel_Width, string os_Cent_Thick, string os_Blend, string os_Tint, string notes)
        {
            this.type1 = type1;
            this.type2 = type2;
            this.od_Manufacturer = od_Manufacturer;
            this.od_Series = od_Series;
            this.od_Material = od_Material;
            this.od_Base_Curve = od_Base_Curve;
            this.od_Diameter = od_Diameter;
            this.od_Sphere = od_Sphere;
            this.od_Cylinder = od_Cylinder;
            this.od_Axis = od_Axis;
            this.od_Add = od_Add;
            this.od_Seg_Height = od_Seg_Height;
            this.od_Prism = od_Prism;
            this.od_BS = od_BS;
            this.od_OZ = od_OZ;
            this.od_2nd_Curve = od_2nd_Curve;
            this.od_Peri_Curve = od_Peri_Curve;
            this.od_Peri_Width = od_Peri_Width;
            this.od_Bevel_Curve = od_Bevel_Curve;
            this.od_Bevel_Width = od_Bevel_Width;
            this.od_Cent_Thick = od_Cent_Thick;
            this.od_Blend = od_Blend;
            this.od_Tint = od_Tint;
            this.os_Manufacturer = os_Manufacturer;
            this.os_Series = os_Series;
            this.os_Material = os_Material;
            this.os_Base_Curve = os_Base_Curve;
            this.os_Diameter = os_Diameter;
            this.os_Sphere = os_Sphere;
            this.os_Cylinder = os_Cylinder;
            this.os_Axis = os_Axis;
            this.os_Add = os_Add;
            this.os_Seg_Height = os_Seg_Height;
            this.os_Prism = os_Prism;
            this.os_BS = os_BS;
            this.os_OZ = os_OZ;
            this.os_2nd_Curve = os_2nd_Curve;
            this.os_Peri_Curve = os_Peri_Curve;
            this.os_Peri_Width = os_Peri_Width;
            this.os_Bevel_Curve = os_Bevel_Curve;
            this.os_Bevel_Width = os_Bevel_Width;
            this.os_Cent_Thick = os_Cent_Thick;
            // The argument named os_Blend is what ends up in the os_DOT field, so callers read it
            // back through OS_DOT.
            this.os_DOT = os_Blend;
            this.os_Tint = os_Tint;
            this.notes = notes;
        }

        /// <summary>
        /// Returns true only when both type codes are below their first non-None member and every
        /// OD_, OS_ and notes string is null or empty. Id, Date, RxGroup and the index fields are
        /// not checked, so a record carrying only an Id still counts as empty. A single space
        /// counts as content, and the &amp;&amp; chain stops at the first filled field.
        /// </summary>
        public bool isEmpty()
        {
            return (Type1 < CLType1.Disposable)
                && (Type2 < CLType2.Sphere)
                && string.IsNullOrEmpty(OD_Manufacturer)
                && string.IsNullOrEmpty(OD_Series)
                && string.IsNullOrEmpty(OD_Material)
                && string.IsNullOrEmpty(OD_Base_Curve)
                && string.IsNullOrEmpty(OD_Diameter)
                && string.IsNullOrEmpty(OD_Sphere)
                && string.IsNullOrEmpty(OD_Cylinder)
                && string.IsNullOrEmpty(OD_Axis)
                && string.IsNullOrEmpty(OD_Add)
                && string.IsNullOrEmpty(OD_Seg_Height)
                && string.IsNullOrEmpty(OD_Prism)
                && string.IsNullOrEmpty(OD_BS)
                && string.IsNullOrEmpty(OD_OZ)
                && string.IsNullOrEmpty(OD_2nd_Curve)
                && string.IsNullOrEmpty(OD_Peri_Curve)
                && string.IsNullOrEmpty(OD_Peri_Width)
                && string.IsNullOrEmpty(OD_Bevel_Curve)
                && string.IsNullOrEmpty(OD_Bevel_Width)
                && string.IsNullOrEmpty(OD_Cent_Thick)
                && string.IsNullOrEmpty(OD_Blend)
                && string.IsNullOrEmpty(OD_Tint)
                && string.IsNullOrEmpty(OS_Manufacturer)
                && string.IsNullOrEmpty(OS_Series)
                && string.IsNullOrEmpty(OS_Material)
                && string.IsNullOrEmpty(OS_Base_Curve)
                && string.IsNullOrEmpty(OS_Diameter)
                && string.IsNullOrEmpty(OS_Sphere)
                && string.IsNullOrEmpty(OS_Cylinder)
                && string.IsNullOrEmpty(OS_Axis)
                && string.IsNullOrEmpty(OS_Add)
                && string.IsNullOrEmpty(OS_Seg_Height)
                && string.IsNullOrEmpty(OS_Prism)
                && string.IsNullOrEmpty(OS_BS)
                && string.IsNullOrEmpty(OS_OZ)
                && string.IsNullOrEmpty(OS_2nd_Curve)
                && string.IsNullOrEmpty(OS_Peri_Curve)
                && string.IsNullOrEmpty(OS_Peri_Width)
                && string.IsNullOrEmpty(OS_Bevel_Curve)
                && string.IsNullOrEmpty(OS_Bevel_Width)
                && string.IsNullOrEmpty(OS_Cent_Thick)
                && string.IsNullOrEmpty(OS_DOT)
                && string.IsNullOrEmpty(OS_Tint)
                && string.IsNullOrEmpty(notes);
        }


        /// <summary>
        /// Listeners receive the property name as produced by OnPropertyChanged. With no
        /// subscribers, the null-conditional call does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills name with the calling property's name, so a setter such as
        /// OD_Tint raises "OD_Tint" without spelling it out. A new EventArgs is allocated on every
        /// call.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Nullable, so null means no date. It has no FieldType tag and is not part of isEmpty.
        /// </summary>
        public System.DateTime? Date { get => date; set { date = value; OnPropertyChanged(); } }

        public string RxGroup { get => rxGroup; set { rxGroup = value; OnPropertyChanged(); } }

        /// <summary>
        /// The only value the id comparer looks at. Changing it after a sort alters where this
        /// record would fall in that order.
        /// </summary>
        [FieldType(MedComp.CLRXFields.ID)]
        public string Id { get => id; set { id = value; OnPropertyChanged(); } }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Strings are immutable and the enums and DateTime?
        /// are value types, so later edits to the clone leave the original alone. The
        /// PropertyChanged delegate is copied too, so the clone's setters notify whoever was
        /// subscribed to the original at the moment of cloning.
        /// </summary>
        public ContactLensRX Clone()
        {
            return (ContactLensRX)this.MemberwiseClone();
        }

        /// <summary>
        /// Creates the shared comparer on the first call and returns that same instance on every
        /// later call.
        /// </summary>
        public static IComparer<ContactLensRX> CompareId()
        {
            if (IdComparer == null)
                IdComparer = new ComparerClasses.CompareId();
            return IdComparer;
        }
    }

    /// <summary>
    /// Mutable record with the same pattern as ContactLensRX: string-valued OD_ and OS_ properties
    /// with change notification, plus shared distance, near and notes fields. There are no type
    /// codes here.
    /// </summary>
    public class SpectacleRX : INotifyPropertyChanged
    {
        /// <summary>
        /// Plain public fields. Changing them raises no event, and isEmpty does not read them.
        /// </summary>
        public int? indexInt;
        public int? indexStr;

        /// <summary>
        /// The field os_Horiztonal_Prism, spelled as it stands, is the backing field for
        /// OS_Horizontal_Prism.
        /// </summary>
        private DateTime? date;
        private string rxGroup;
        private string id;
        private string od_MR;
        private string od_Sphere;
        private string od_Cylinder;
        private string od_Axis;
        private string od_Vertical_Prism;
        private string od_Horizontal_Prism;
        private string od_Add;
        private string od_Seg_Height;
        private string od_MPD;
        private string os_MR;
        private string os_Sphere;
        private string os_Cylinder;
        private string os_Axis;
        private string os_Vertical_Prism;
        private string os_Horiztonal_Prism;
        private string os_Add;
        private string os_Seg_Height;
        private string os_MPD;
        private string distancePD;
        private string nearPD;
        private string notes;

        /// <summary>
        /// Each property is tagged with a MedComp.SPFields member, and its setter raises
        /// PropertyChanged on every assignment.
        /// </summary>
        [FieldType(MedComp.SPFields.OD_MR)]
        public string OD_MR { get => od_MR; set { od_MR = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OD_SPH)]
        public string OD_Sphere { get => od_Sphere; set { od_Sphere = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OD_CYL)]
        public string OD_Cylinder { get => od_Cylinder; set { od_Cylinder = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OD_AXIS)]
        public string OD_Axis { get => od_Axis; set { od_Axis = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OD_VP)]
        public string OD_Vertical_Prism { get => od_Vertical_Prism; set { od_Vertical_Prism = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OD_HP)]
        public string OD_Horizontal_Prism { get => od_Horizontal_Prism; set { od_Horizontal_Prism = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OD_ADD)]
        public string OD_Add { get => od_Add; set { od_Add = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OD_SEG)]
        public string OD_Seg_Height { get => od_Seg_Height; set { od_Seg_Height = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OD_MPD)]
        public string OD_MPD { get => od_MPD; set { od_MPD = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OS_MR)]
        public string OS_MR { get => os_MR; set { os_MR = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OS_SPH)]
        public string OS_Sphere { get => os_Sphere; set { os_Sphere = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OS_CYL)]
        public string OS_Cylinder { get => os_Cylinder; set { os_Cylinder = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OS_AXIS)]
        public string OS_Axis { get => os_Axis; set { os_Axis = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OS_VP)]
        public string OS_Vertical_Prism { get => os_Vertical_Prism; set { os_Vertical_Prism = value; OnPropertyChanged(); } }

        /// <summary>
        /// Reads and writes os_Horiztonal_Prism, so any code that touches the field directly must
        /// use that spelling.
        /// </summary>
        [FieldType(MedComp.SPFields.OS_HP)]
        public string OS_Horizontal_Prism { get => os_Horiztonal_Prism; set { os_Horiztonal_Prism = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OS_ADD)]
        public string OS_Add { get => os_Add; set { os_Add = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OS_SEG)]
        public string OS_Seg_Height { get => os_Seg_Height; set { os_Seg_Height = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.OS_MPD)]
        public string OS_MPD { get => os_MPD; set { os_MPD = value; OnPropertyChanged(); } }

        /// <summary>
        /// DistancePD and NearPD are single values shared by the record rather than per OD_ or OS_
        /// group. Both count toward isEmpty.
        /// </summary>
        [FieldType(MedComp.SPFields.DPD)]
        public string DistancePD { get => distancePD; set { distancePD = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.NPD)]
        public string NearPD { get => nearPD; set { nearPD = value; OnPropertyChanged(); } }

        [FieldType(MedComp.SPFields.Notes)]
        public string Notes { get => notes; set { notes = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same mechanism as in ContactLensRX: the property name comes from CallerMemberName.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        public System.DateTime? Date { get => date; set { date = value; OnPropertyChanged(); } }

        /// <summary>
        /// This setter stores the value without calling OnPropertyChanged, so listeners are not
        /// told when only RxGroup changes.
        /// </summary>
        public string RxGroup { get => rxGroup; set { rxGroup = value; } }

        [FieldType(MedComp.SPFields.ID)]
        public string Id { get => id; set { id = value; OnPropertyChanged(); } }

        /// <summary>
        /// Leaves every field null, so isEmpty returns true.
        /// </summary>
        public SpectacleRX() { }
        /// <summary>
        /// od_VP and od_HP fill the vertical and horizontal prism fields, os_VP and os_HP fill the
        /// matching OS_ fields, and dpd and npd fill distancePD and nearPD. Date, RxGroup and Id
        /// are left unset.
        /// </summary>
        public SpectacleRX(string od_MR, string od_Sphere, string od_Cylinder, string od_Axis, string od_VP, string od_HP, string od_Add, string od_Seg_Height, string od_MPD, string os_MR, string os_Sphere, string os_Cylinder, string os_Axis, string os_VP, string os_HP, string os_Add, string os_Seg_Height, string os_MPD, string dpd, string npd, string notes)
        {
            this.od_MR = od_MR;
            this.od_Sphere = od_Sphere;
            this.od_Cylinder = od_Cylinder;
            this.od_Axis = od_Axis;
            this.od_Vertical_Prism = od_VP;
            this.od_Horizontal_Prism = od_HP;
            this.od_Add = od_Add;
            this.od_Seg_Height = od_Seg_Height;
            this.od_MPD = od_MPD;
            this.os_MR = os_MR;
            this.os_Sphere = os_Sphere;
            this.os_Cylinder = os_Cylinder;
            this.os_Axis = os_Axis;
            this.os_Vertical_Prism = os_VP;
            this.os_Horiztonal_Prism = os_HP;
            this.os_Add = os_Add;
            this.os_Seg_Height = os_Seg_Height;
            this.os_MPD = os_MPD;
            this.distancePD = dpd;
            this.nearPD = npd;
            this.notes = notes;
        }

        /// <summary>
        /// Same shallow copy as ContactLensRX.Clone, including the copied PropertyChanged
        /// subscribers.
        /// </summary>
        public SpectacleRX Clone()
        {
            return (SpectacleRX)this.MemberwiseClone();
        }

        /// <summary>
        /// Reads the backing fields directly and returns true only when all 21 data strings are
        /// null or empty. Id, Date, RxGroup and the index fields are ignored.
        /// </summary>
        public bool isEmpty()
        {
            return string.IsNullOrEmpty(od_MR)
                && string.IsNullOrEmpty(od_Sphere)
                && string.IsNullOrEmpty(od_Cylinder)
                && string.IsNullOrEmpty(od_Axis)
                && string.IsNullOrEmpty(od_Vertical_Prism)
                && string.IsNullOrEmpty(od_Horizontal_Prism)
                && string.IsNullOrEmpty(od_Add)
                && string.IsNullOrEmpty(od_Seg_Height)
                && string.IsNullOrEmpty(od_MPD)
                && string.IsNullOrEmpty(os_MR)
                && string.IsNullOrEmpty(os_Sphere)
                && string.IsNullOrEmpty(os_Cylinder)
                && string.IsNullOrEmpty(os_Axis)
                && string.IsNullOrEmpty(os_Vertical_Prism)
                && string.IsNullOrEmpty(os_Horiztonal_Prism)
                && string.IsNullOrEmpty(os_Add)
                && string.IsNullOrEmpty(os_Seg_Height)
                && string.IsNullOrEmpty(os_MPD)
                && string.IsNullOrEmpty(distancePD)
                && string.IsNullOrEmpty(nearPD)
                && string.IsNullOrEmpty(notes);
        }

        /// <summary>
        /// Shared by all SpectacleRX instances and null until CompareId creates it.
        /// </summary>
        [NonSerialized]
        static IComparer<SpectacleRX> IdComparer;

        /// <summary>
        /// Lazily creates the shared comparer on the first call and returns that same instance
        /// afterwards.
        /// </summary>
        public static IComparer<SpectacleRX> CompareId()
        {
            if (IdComparer == null)
                IdComparer = new ComparerClasses.CompareId();
            return IdComparer;
        }

        public class ComparerClasses
        {
            public class CompareId : IComparer<SpectacleRX>
            {
                public int Compare(SpectacleRX a, SpectacleRX b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares the private id fields through NORMETOString.CompareNormal(). A null
                /// record argument throws NullReferenceException, while null ids are handed on to
                /// that comparer unchanged.
                /// </summary>
                public static int CompareStatic(SpectacleRX a, SpectacleRX b)
                {
                    return NORMETOString.CompareNormal().Compare(a.id, b.id);
                }
            }
        }
    }
}
