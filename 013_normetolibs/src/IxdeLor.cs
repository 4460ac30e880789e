/*
 * Builds a reflection tree over any object and pairs two such trees, a Pre and a Post, node by
 * node to find what differs between them. ObjectReflection wraps an object and expands its
 * instance fields into ObjectField entries (System, enum and array types) and into child
 * ObjectReflections (everything else); ObjectField in turn expands collections and XML-looking
 * strings. The nested Group classes take a Pre and a Post node, match their children by name or by
 * a greedy best-score search, and set valueChange on added, removed or differing entries. Every
 * level keeps name-sorted copies of its child lists, which the getFromPath lookups search, and
 * parent links, which getPathList and getPathString walk back up. setupObjRefl builds a paired
 * tree in one call, and ObjectReflectionTreeModel exposes a single tree to an Aga tree control.
 */
#region NameSpaces
	
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
	using System.Text;
	
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.XPath;

using Aga.Controls.Tree;
using ElteVel;

using normeto.opti.utilities;

	#endregion
	#region Namespace
namespace normeto.libs {
		#endregion
    
    /// <summary>
    /// Holds two static property readers and the nested node, group, tree model, enum and interface
    /// types; apart from the lazily created comparers of the nested classes it keeps no state.
    /// </summary>
    public class IxdeLor
    {

        #region GetPropValue

        /// <summary>
        /// Reads a public property by exact, case-sensitive name through Type.GetProperty and
        /// returns its boxed value. A null source, an empty name or a missing property give null.
        /// Any exception from the lookup or the getter is caught and also turns into null; examples
        /// are an ambiguous match or an indexed property read without arguments. A null result
        /// therefore cannot tell a missing property from a property whose value is null.
        /// </summary>
        public static object GetPropValue(object src, string propName)
        {

            try
            {
                if ((src == null) || string.IsNullOrEmpty(propName)) return null;

                var type = src.GetType();
                if (type == null) return null;

                var prop = type.GetProperty(propName);
                if (prop == null) return null;

                return prop.GetValue(src, null);
            }
            catch (Exception exc)
            {

            }

            return null;
        }

        //===========================================================

        public static T GetPropValue<T>(object src, string propName)
        {
            // Typed variant with the same lookup. It returns default(T) on every failure, and also
            // when the value is null or is not of type T. The test uses the runtime type of the
            // boxed value and applies no conversion. An int property holding 5 therefore yields 0
            // when read with T = long, and yields 5 with T = int or T = object.
            try
            {
                if ((src == null) || string.IsNullOrEmpty(propName)) return default(T);

                var type = src.GetType();
                if (type == null) return default(T);

                var prop = type.GetProperty(propName);
                if (prop == null) return default(T);

                object objRet = prop.GetValue(src, null);
                if (objRet == null) return default(T);

                // A boxed value passes only if its runtime type is T, derives from it or
                // implements it; numeric widening and user conversions are never applied.
                if ((objRet is T) == false) return default(T);

                return (T) objRet;
            }
            catch (Exception exc)
            {

            }

            return default(T);
        }

        #endregion

        #region Classes

        //#####################################################################
        [Serializable]
        public class ObjectReflection
        {
            /// <summary>
            /// At most one parent link is set, depending on the constructor. parentObjField is set
            /// when this node is an element of a collection held by an ObjectField, and
            /// parentObjRefl when it is a field of another object. Both stay null at the root.
            /// </summary>
            public ObjectField parentObjField = null;
            public ObjectReflection parentObjRefl = null;
            /// <summary>
            /// The field this object was read from. It is null at the root and for collection
            /// elements, which have no field of their own.
            /// </summary>
            public FieldInfo fieldInfo = null;
            /// <summary>
            /// Field name for field children. It is null for the root and for collection elements,
            /// in which case Name falls back to the runtime type name.
            /// </summary>
            public string description = null;
            public object obj = null;
            /// <summary>
            /// Position in the owning collection, set only for collection elements. Name appends it
            /// only when it is zero or more.
            /// </summary>
            public int? index = null;
            /// <summary>
            /// Built from description, or from the runtime type name when description is empty,
            /// followed by the index in brackets. A field named Item gives "Item"; the third
            /// element of a list of Foo objects has no description and index 2, giving "Foo [2]".
            /// With neither description nor obj the result is empty and no index is added. The
            /// sorted child lists and the getFromPath lookups all compare this value.
            /// </summary>
            public string Name
            {
                get
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();

                    if (string.IsNullOrEmpty(description) == false) sb.Append(description);
                    else if (this.obj != null) sb.Append(this.obj.GetType().Name);
                    else return string.Empty;

                    if (index.HasValue && (index.Value >= 0)) sb.Append(" [").Append(index.Value.ToString()).Append("]");

                    return sb.ToString();
                }
            }

            /// <summary>
            /// Always empty. An object node shows no value of its own, only its children.
            /// </summary>
            public string Value
            {
                get
                {
                    return string.Empty;
                }
            }
            
            /// <summary>
            /// Children in the order getFieldInfoList returns the fields, those of the most derived
            /// type first. The DescSorted lists hold the same node instances ordered by Name.
            /// generateObjectFieldList adds each child to both lists, so they have to stay in step.
            /// </summary>
            public List<ObjectField> subObjFieldList = null;
            public List<ObjectField> subObjFieldListDescSorted = null;
            public List<ObjectReflection> subObjReflList = null;
            public List<ObjectReflection> subObjReflListDescSorted = null;
            
            /// <summary>
            /// Passed on unchanged to every child node built from this one.
            /// </summary>
            public ElteVel.UISettings uiSettings = null;

            #region SortByDescription

            [NonSerialized]
            private static IComparer<ObjectReflection> DescComparer;
            public class ComparerClasses
            {
                public class CompareDesc : IComparer<ObjectReflection>
                {
                    public int Compare(ObjectReflection a, ObjectReflection b)
                    {
                        return CompareStatic(a, b);
                    }

                    public static int CompareStatic(ObjectReflection a, ObjectReflection b)
                    {
                        // Name is read from both arguments, so neither may be null. A probe built
                        // in getFromPath has only description set, so its Name is exactly the path
                        // segment being searched.
                        int val = NORMETOString.CompareNormal().Compare(a.Name, b.Name);
                        return val;
                    }
                }
            }

            /// <summary>
            /// A single shared comparer, created on first use. It orders by Name through
            /// NORMETOString.CompareNormal. The DescSorted lists and the lookups in getFromPath
            /// both depend on this ordering.
            /// </summary>
            public static IComparer<ObjectReflection> CompareDesc()
            {
                if (DescComparer == null) DescComparer = new ComparerClasses.CompareDesc();
                return DescComparer;
            }

            #endregion
            
            #region ctor

            /// <summary>
            /// Parameterless form; it builds no children. getFromPath and the Group lookups use it
            /// to make search probes that carry only a description.
            /// </summary>
            public ObjectReflection()
            {
            }

            //===========================================================

            public ObjectReflection(FieldInfo fieldInfo, string description, object obj,
                    ElteVel.UISettings uiSettings, out bool success)
                : this((ObjectField)null, fieldInfo, description, obj, uiSettings, out success)
            {
            }

            //===========================================================

            public ObjectReflection(ObjectField parentObjField, FieldInfo fieldInfo, string description, object obj,
                    ElteVel.UISettings uiSettings, out bool success) 
                : this(parentObjField, fieldInfo, description, obj, null, uiSettings, out success)
            {
            }

            //===========================================================

            public ObjectReflection(ObjectField parentObjField, FieldInfo fieldInfo, string description, object obj,
                    int? index, ElteVel.UISettings uiSettings, out bool success)
            {
                // On a null object the constructor stops with success false and every field left
                // at its default. Callers check success and drop the node, which is how fields
                // holding null disappear from the tree.
                success = false;
                if (obj == null) return;
                success = true;
                
                this.parentObjField = parentObjField;
                this.fieldInfo = fieldInfo;
                this.description = description;
                this.obj = obj;
                this.index = index;
                this.uiSettings = uiSettings;

                // Children are generated last, after every field is assigned, because the child
                // nodes read obj and uiSettings from here and keep this node as their parent.
                this.generateObjectFieldList();
            }

            //===========================================================

            public ObjectReflection(IxdeLor.ObjectReflection parentObjRefl, FieldInfo fieldInfo, string description, object obj,
                    ElteVel.UISettings uiSettings, out bool success)
            {
                // Same null check as the constructor above, but this one links the node to a
                // parent ObjectReflection and leaves index null. generateObjectFieldList uses this
                // form for fields that are not simple types.
                success = false;
                if (obj == null) return;
                success = true;

                this.parentObjRefl = parentObjRefl;
                this.fieldInfo = fieldInfo;
                this.description = description;
                this.obj = obj;
                this.uiSettings = uiSettings;

                this.generateObjectFieldList();
            }

            #endregion

            #region functions

            public override string ToString()
            {
                return this.Name;
            }

            //===========================================================

            public bool dataIsOfType(Type type)
            {
                // Checks for an exact runtime type match. A node holding a subclass of the given
                // type returns false, and so does a node without an object.
                if (this.obj == null) return false;
                return this.obj.GetType().Equals(type);
            }

            /// <summary>
            /// Get all FieldInfo objects in the tree, including any parent classes of the object's Type.
            /// </summary>
            public static List<FieldInfo> getFieldInfoList(object obj)
            {
                // A null object yields null. Fields of the most derived type come first, then
                // those of each base type in turn.
                if (obj == null) return null;
                List<FieldInfo> list = null;
                getFieldInfoList2(obj.GetType(), ref list);
                return list;
            }

            //===========================================================

            public static void getFieldInfoList2(Type type, ref List<FieldInfo> list)
            {
                if ((type == null) || type.Equals(typeof(System.Object))) return;      // Object happens since all objects descend from object class.
                // Type.GetFields with NonPublic does not return private fields declared in a base
                // class. Walking up through BaseType is what brings those fields in: for a type
                // deriving from A, the list holds its own fields and then A's.
                ValneVo.AddRange<FieldInfo>(ref list, type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));
                if (type.BaseType == null) return;
					getFieldInfoList2(type.BaseType, ref list);
            }

            //===========================================================

            public void generateObjectFieldList()
            {
                this.subObjFieldList = null;
                this.subObjReflList = null;

                // The fields come from the runtime type of obj. A field declared as a base type
                // therefore still shows every field of the object it actually holds.
                List<FieldInfo> fieldInfoList = getFieldInfoList(this.obj);

					#region ignoreFieldNameList Init

					I_ObjectReflection objReflect_ForParent = null;
				List<string> ignoreFieldNameList = null;

            // An object implementing I_ObjectReflection can hide its fields by name and can adjust
            // the finished node at the end. Both hooks are read from the inspected object itself,
            // not from its parent.
            if((this.obj is I_ObjectReflection))
            {
                objReflect_ForParent = (I_ObjectReflection)this.obj;
                ignoreFieldNameList = objReflect_ForParent.getIgnoreFieldNameList();
            }

            #endregion

            if (ValneVo.NotNullOrEmpty(fieldInfoList))
                {
                    for (int i = 0; i < fieldInfoList.Count; i++)
                    {
                        var fieldInfo = fieldInfoList[i];

						#region ignoreFieldNameList Check

						// Field names on the owner's ignore list are skipped. Names are compared
						// with NORMETOString.CompareNormal.
						if (objReflect_ForParent != null && ValneVo.NotNullOrEmpty(ignoreFieldNameList))
						{
							string foundStr = ValneVo.SearchList_GetFirstMatching(fieldInfo.Name, ignoreFieldNameList, NORMETOString.CompareNormal());
							if (foundStr != null) continue;
						}
							#endregion

							// A field becomes an ObjectField entry when its declared type's full
							// name starts with "System.", or the type is an enum or array, unless
							// it is plain object; every other field becomes a nested
							// ObjectReflection. An int, a string, a List<Foo> or a Foo[] therefore
							// stay ObjectField entries, and their lists and arrays expand inside
							// ObjectField.generateSub. A Foo field or an object field recurses
							// into the value it holds.
							if ((fieldInfo.FieldType.FullName.StartsWith("System.")
                            || ((fieldInfo.FieldType.BaseType != null) && (fieldInfo.FieldType.BaseType.Equals(typeof(System.Enum)) 
                            || fieldInfo.FieldType.BaseType.Equals(typeof(System.Array)))))
                            && !fieldInfo.FieldType.Name.Equals("Object"))
                        {
                            // Byte arrays are left out entirely and appear in neither child list.
                            if (fieldInfo.FieldType.Name.Equals("Byte[]")) continue;

                            // This is the constructor that takes an ObjectReflection parent. With
                            // that parent set, cleanAllStringValuesForXmlSerialization can later
                            // write a string back into this object's field.
                            ObjectField objField = new ObjectField(this, fieldInfo,
                        fieldInfo.Name, fieldInfo.GetValue(this.obj), null, this.uiSettings);

                            ValneVo.Add<ObjectField>(ref this.subObjFieldList, objField);
                            // The sorted copy is kept in order on every insert by
                            // ObjectField.CompareDesc, which is also the comparer getFromPath
                            // searches with.
                            ValneVo.InsertIntoSortedList<ObjectField>(ref this.subObjFieldListDescSorted, objField, ObjectField.CompareDesc());
                        }

                        else
                        {
                            bool success = false;
                            ObjectReflection objRefl = new ObjectReflection(this, fieldInfo, fieldInfo.Name, fieldInfo.GetValue(this.obj), this.uiSettings, out success);
                            // A null field value makes the constructor report failure, so that
                            // field is skipped rather than shown as an empty node.
                            if (!success) continue;

                            ValneVo.Add<ObjectReflection>(ref this.subObjReflList, objRefl);
                            ValneVo.InsertIntoSortedList<ObjectReflection>(ref this.subObjReflListDescSorted, objRefl, ObjectReflection.CompareDesc());
                        }
                    }
                }
                
                // Called only after every child is in place, so the inspected object sees the
                // complete node and may change it.
                if(objReflect_ForParent != null) objReflect_ForParent.correctObjectReflection(this);
            }

            //===========================================================

            public object getFromPath(List<string> pathList)
            {
            // Resolves a list of names, one per level, starting below this node. The first segment
            // is taken off the list that was passed in, so the caller's list shrinks as the walk
            // descends and the rest goes to the matched child. With ["Settings", "Port"], this
            // node looks for Settings among its field entries and then among its child objects,
            // and asks that child for Port. An empty list, an empty first entry or a name that is
            // not found returns null.
            if (ValneVo.NotNullOrEmpty(pathList) == false || string.IsNullOrEmpty(pathList[0])) return null;

            string pathVal = pathList[0];
            ValneVo.RemoveAt<string>(pathList, 0);

            // A bare ObjectField with only description set serves as the search key, because
            // CompareDesc compares nothing but Name.
            ObjectField objFieldFind = new ObjectField();

            objFieldFind = new ObjectField();
            objFieldFind.description = pathVal;

            ObjectField objFieldFound = ValneVo.SearchList_GetFirstMatching(objFieldFind, this.subObjFieldListDescSorted, ObjectField.CompareDesc());

            if (objFieldFound != null)
            {
                // When this was the last segment, the matched entry itself is returned. Otherwise
                // the walk continues in ObjectField.getFromPath, which searches only that entry's
                // child objects and XML entries.
                if (pathList.Count < 1) return objFieldFound;
                else return objFieldFound.getFromPath(pathList);
            }
            else
            {
                // Field entries are tried before child objects. If a base type and a derived type
                // declare fields of the same name, the first match in the sorted list wins.
                ObjectReflection objRelfFind = new ObjectReflection();
                objRelfFind.description = pathVal;

                ObjectReflection objRelfFound = ValneVo.SearchList_GetFirstMatching(objRelfFind, this.subObjReflListDescSorted, ObjectReflection.CompareDesc());
                if (objRelfFound != null)
                {
                    if (pathList.Count < 1) return objRelfFound;
                    else return objRelfFound.getFromPath(pathList);
                }
                else return null;
            }
        }

            //===========================================================

            /// <summary>
            /// Remove all chars not allowed in XML serialization on all string fields.
            /// </summary>
            public void cleanAllStringValuesForXmlSerialization()
            {
                #region Remove all not-allowed chars from ObjectField value strings.

                // An object node holds no string of its own, so this only passes the call on to
                // every field entry and child object; the write-back happens in ObjectField.
                if (ValneVo.NotNullOrEmpty(this.subObjFieldList))
                {
                    foreach (ObjectField objField in subObjFieldList) objField.cleanAllStringValuesForXmlSerialization();
                }

                if (ValneVo.NotNullOrEmpty(this.subObjReflList))
                {
                    foreach (ObjectReflection objRelf in subObjReflList) objRelf.cleanAllStringValuesForXmlSerialization();
                }

                #endregion
            }

            #endregion

            //#################################################################
            // Group Class ####################################################

            public class Group
            {
                /// <summary>
                /// At most one parent link is set. parentObjFieldGroup is set when this pair is an
                /// element of a matched collection, and parentObjReflGroup when it is a field pair
                /// of matched objects.
                /// </summary>
                public IxdeLor.ObjectField.Group parentObjFieldGroup = null;
                public IxdeLor.ObjectReflection.Group parentObjReflGroup = null;

                /// <summary>
                /// Pre and Post nodes of the pair. Either may be null when the object exists on one
                /// side only, but never both, because the constructors refuse that case.
                /// </summary>
                public IxdeLor.ObjectReflection objReflPre = null;
                public IxdeLor.ObjectReflection objReflPost = null;

                /// <summary>
                /// Set only when the parent pair had both sides and this pair has exactly one,
                /// which means the object was added or removed between Pre and Post.
                /// </summary>
                public bool valueChange = false;

                public List<ObjectField.Group> subObjFieldGroupList = null;
                public List<ObjectField.Group> subObjFieldGroupListDescSorted = null;

                public List<ObjectReflection.Group> subObjReflGroupList = null;
                public List<ObjectReflection.Group> subObjReflGroupListDescSorted = null;

                #region SortByDescription

                [NonSerialized]
                private static IComparer<ObjectReflection.Group> DescComparer;
                public class ComparerClasses
                {
                    public class CompareDesc : IComparer<ObjectReflection.Group>
                    {
                        public int Compare(ObjectReflection.Group a, ObjectReflection.Group b)
                        {
                            return CompareStatic(a, b);
                        }

                        public static int CompareStatic(ObjectReflection.Group a, ObjectReflection.Group b)
                        {
                            // A group is named by its Pre node, or by its Post node when Pre is
                            // missing, so pairs for additions still sort and match by name. The
                            // pair of nodes is then handed to ObjectReflection.CompareDesc, which
                            // compares their Name values.
                            var objReflPre = a.objReflPre != null ? a.objReflPre : a.objReflPost;
                            var objReflPost = b.objReflPre != null ? b.objReflPre : b.objReflPost;

                            return ObjectReflection.CompareDesc().Compare(objReflPre, objReflPost);
                        }
                    }
                }

                public static IComparer<ObjectReflection.Group> CompareDesc()
                {
                    if (DescComparer == null) DescComparer = new ObjectReflection.Group.ComparerClasses.CompareDesc();
                    return DescComparer;
                }

                #endregion
                
                #region ctor

                /// <summary>
                /// Parameterless form used for the search probes built in getFromPath; it generates
                /// nothing.
                /// </summary>
                public Group()
                {

                }

                //===========================================================

                public Group(IxdeLor.ObjectReflection objReflPre, IxdeLor.ObjectReflection objReflPost, out bool success)
                    : this((IxdeLor.ObjectField.Group)null, objReflPre, objReflPost, out success)
                {
                }

                //===========================================================

                public Group(IxdeLor.ObjectField.Group parentObjFieldGroup, IxdeLor.ObjectReflection objReflPre, IxdeLor.ObjectReflection objReflPost, out bool success)
                {
                    // A pair with both sides null is refused with success false. Otherwise the
                    // pair is kept, even if only one side exists.
                    success = false;
                    if ((objReflPre == null) && (objReflPost == null)) return;
                    success = true;

                    this.parentObjFieldGroup = parentObjFieldGroup;

                    this.objReflPre = objReflPre;
                    this.objReflPost = objReflPost;

                    // Called after the parent link is set, because generateSub reads the parent
                    // pair to decide valueChange.
                    this.generateSub();
                }

                //===========================================================

                public Group(IxdeLor.ObjectReflection.Group parentObjReflGroup, IxdeLor.ObjectReflection objReflPre, IxdeLor.ObjectReflection objReflPost, out bool success)
                {
                    success = false;
                    if ((objReflPre == null) && (objReflPost == null)) return;
                    success = true;

                    this.parentObjReflGroup = parentObjReflGroup;

                    this.objReflPre = objReflPre;
                    this.objReflPost = objReflPost;

                    this.generateSub();
                }

                #endregion

                #region functions

                /// <summary>
                /// True if either side holds an object of exactly this type.
                /// </summary>
                public bool dataIsOfType(Type type)
                {
                    if ((this.objReflPre != null) && (this.objReflPre.dataIsOfType(type))) return true;
                    if ((this.objReflPost != null) && (this.objReflPost.dataIsOfType(type))) return true;
                    return false;
                }

                //===========================================================

                public string getName()
                {
                    // Prefers the Pre name. The constructors guarantee that Post is present
                    // whenever Pre is absent.
                    if (objReflPre != null) return objReflPre.Name;
                    else return objReflPost.Name;
                }

                //===========================================================

                public void generateSub()
                {
                    // Pairs the children of the two sides. When both sides have children, each
                    // Post child is matched by Name to a Pre child. When only one side has
                    // children, each child is paired with null. After that valueChange is set and
                    // sorted copies of the pair lists are built for getFromPath.
                    this.subObjFieldGroupList = null;

                    if (objReflPre != null && (ValneVo.NotNullOrEmpty(this.objReflPre.subObjFieldList)
                        || ValneVo.NotNullOrEmpty(this.objReflPre.subObjReflList))
                        && objReflPost != null && (ValneVo.NotNullOrEmpty(this.objReflPost.subObjFieldList)
                        || ValneVo.NotNullOrEmpty(this.objReflPost.subObjReflList)))
                    {
                        // Get list of fields from each objReflPre and objReflPost, and compare na get a list of matches together.

						#region Sub Fields

						List<ObjectField> subObjFieldListDescSorted_Pre = ValneVo.getNewList(this.objReflPre.subObjFieldList);
                        // A name-sorted working list of the Pre fields, so each Post field can be
                        // looked up by Name with the same comparer.
                        ValneVo.Sort(ref subObjFieldListDescSorted_Pre, ObjectField.CompareDesc());

						if (ValneVo.NotNullOrEmpty(this.objReflPost.subObjFieldList))
                        {
                            // The loop runs over Post fields only. A Post field with no Pre
                            // namesake gets a pair with a null Pre side, while a Pre field whose
                            // name is absent on the Post side gets no pair in this branch.
                            foreach (ObjectField objFieldPost in this.objReflPost.subObjFieldList)
                            {
                                ObjectField objFieldPreForPost = ValneVo.SearchList_GetFirstMatching(objFieldPost, subObjFieldListDescSorted_Pre, ObjectField.CompareDesc());

                                bool success = false;
                                ObjectField.Group objGroup = new ObjectField.Group(this, objFieldPreForPost, objFieldPost, out success);
                                if (!success) continue;


                                ValneVo.Add<ObjectField.Group>(ref this.subObjFieldGroupList, objGroup);
                            }
                        }


                        #endregion
                        
						#region Sub ObjectReflections

						
						// Child objects are matched the same way, by Name against a sorted list of
						// the Pre child objects.
						List<ObjectReflection> subObjReflListDescSorted_Pre = ValneVo.getNewList(this.objReflPre.subObjReflList);
                        ValneVo.Sort(ref subObjReflListDescSorted_Pre, ObjectReflection.CompareDesc());

						if (ValneVo.NotNullOrEmpty(this.objReflPost.subObjReflList))
                        {
                            foreach (ObjectReflection objReflPost in this.objReflPost.subObjReflList)
                            {
                                ObjectReflection objReflPreForPost = ValneVo.SearchList_GetFirstMatching(objReflPost, subObjReflListDescSorted_Pre, ObjectReflection.CompareDesc());

                                bool success = false;
                                ObjectReflection.Group objGroup = new ObjectReflection.Group(this, objReflPreForPost, objReflPost, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectReflection.Group>(ref this.subObjReflGroupList, objGroup);
                            }
                        }


                        #endregion
                    }

					// One or the other only has fields, so just add them to existing list, with null on the other.	
					else if (this.objReflPre != null && (ValneVo.NotNullOrEmpty(this.objReflPre.subObjFieldList)
                        || ValneVo.NotNullOrEmpty(this.objReflPre.subObjReflList)))
                    {
                        // Only the Pre side has children, so each of them is paired with null on
                        // the Post side. The child pair can then report a removal if this pair has
                        // both sides.
                        if (ValneVo.NotNullOrEmpty(this.objReflPre.subObjFieldList))
                        {
                            foreach (ObjectField objFieldPre in this.objReflPre.subObjFieldList)
                            {
                                ObjectField objFieldPost = null;

                                bool success = false;
                                ObjectField.Group objGroup = new ObjectField.Group(this, objFieldPre, objFieldPost, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectField.Group>(ref this.subObjFieldGroupList, objGroup);
                            }
                        }

                        if (ValneVo.NotNullOrEmpty(this.objReflPre.subObjReflList))
                        {
                            foreach (ObjectReflection objReflPre in this.objReflPre.subObjReflList)
                            {
                                ObjectReflection objReflPostDum = null;

                                bool success = false;
                                IxdeLor.ObjectReflection.Group objGroup = new ObjectReflection.Group(this, objReflPre, objReflPostDum, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectReflection.Group>(ref this.subObjReflGroupList, objGroup);
                            }
                        }
                    }

					// Other objPost attributes, refl on pre was null.
					else if (this.objReflPost != null && (ValneVo.NotNullOrEmpty(this.objReflPost.subObjFieldList)
                        || ValneVo.NotNullOrEmpty(this.objReflPost.subObjReflList)))
                    {
                        // Mirror of the branch above, for the case where only the Post side has
                        // children.
                        if (ValneVo.NotNullOrEmpty(this.objReflPost.subObjFieldList))
                        {
                            foreach (ObjectField objFieldPost in this.objReflPost.subObjFieldList)
                            {
                                ObjectField objFieldPre = null;

                                bool success = false;
                                ObjectField.Group objGroup = new ObjectField.Group(this, objFieldPre, objFieldPost, out success);
                                if (!success) continue;


                                ValneVo.Add<ObjectField.Group>(ref this.subObjFieldGroupList, objGroup);
                            }
                        }

                        if (ValneVo.NotNullOrEmpty(this.objReflPost.subObjReflList))
                        {
                            foreach (ObjectReflection objReflPost in this.objReflPost.subObjReflList)
                            {
                                ObjectReflection objReflPreDum = null;

                                bool success = false;
                                IxdeLor.ObjectReflection.Group objGroup = new ObjectReflection.Group(this, objReflPreDum, objReflPost, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectReflection.Group>(ref this.subObjReflGroupList, objGroup);
                            }
                        }
                    }

                    // valueChange is decided only under a parent pair that had both sides; there,
                    // a pair with exactly one side is an addition or a removal. Under a one-sided
                    // parent it stays false.
                    if ((this.parentObjFieldGroup != null && this.parentObjFieldGroup.objFieldPre != null
                        && this.parentObjFieldGroup.objFieldPost != null)
                        || (this.parentObjReflGroup != null && this.parentObjReflGroup.objReflPre != null
                        && this.parentObjReflGroup.objReflPost != null))

                        this.valueChange = ((objReflPre != null && objReflPost == null) 
                            || (objReflPre == null && objReflPost != null));

                    // Sorted lists.
                    this.subObjReflGroupListDescSorted = ValneVo.getNewList<ObjectReflection.Group>(this.subObjReflGroupList);
                    // Sorted copies are made from the insertion-order lists with the same
                    // comparers that getFromPath searches with.
                    ValneVo.Sort(ref this.subObjReflGroupListDescSorted, CompareDesc());
                    
					this.subObjFieldGroupListDescSorted = ValneVo.getNewList<ObjectField.Group>(this.subObjFieldGroupList);
                    ValneVo.Sort(ref this.subObjFieldGroupListDescSorted, ObjectField.Group.CompareDesc());
                }

                //===========================================================

                /// <summary>
                /// Returns the count of matching subs, or null if at least one of the
                /// pre or post is empty (so can't compare)
                /// </summary>
                public int? getMatchingSubCount()
                {
                    // Post and pre had to have data to compare.
                    if (this.objReflPre == null || this.objReflPost == null) return null;

                    // Sums the scores of the field pairs below; child object pairs are not added
                    // in. A pair with no field pairs scores 0. ObjectField.Group uses this score
                    // to decide which Pre and Post collection elements belong together.
                    if (ValneVo.NotNullOrEmpty(this.subObjFieldGroupList) == false) return 0;

                    int count = 0;
                    foreach (ObjectField.Group objGroup in this.subObjFieldGroupList)
                    {
                        int? subCount = objGroup.getMatchingSubCount();
                        // One-sided field pairs report null and add nothing.
                        if (subCount == null) continue;
                        count += subCount.Value;
                    }

                    return count;
                }
                
                //===========================================================

                public List<object> getPathList(DataVersionType dataVersionType,
                        List<object> objList)
                {
					// Collects the chosen side's node from this pair and from each ancestor pair,
					// inserting at the front each time, so the result runs from the root down to
					// this pair. For a child object under the root, Post gives [root Post node,
					// child Post node].
					if (dataVersionType == DataVersionType.Pre) ValneVo.Insert<object>(ref objList, this.objReflPre, 0);
                    else if (dataVersionType == DataVersionType.Post) ValneVo.Insert<object>(ref objList, this.objReflPost, 0);

                    if (this.parentObjFieldGroup == null && this.parentObjReflGroup == null) return objList;
                    else if (parentObjFieldGroup != null) return parentObjFieldGroup.getPathList(dataVersionType, objList);
                    else return parentObjReflGroup.getPathList(dataVersionType, objList);
                }

                //===========================================================

                /// <summary>
                ///  First Call, start = false (to get the values), first = true. Initialize the pathSb before Start.
                /// </summary>
                public string getPathString(DataVersionType dataVersionType, bool start, bool first, ref System.Text.StringBuilder pathSb)
                {
                    // Builds the chosen side's names from the root down, joined by hyphens, by
                    // prepending one name per level while walking up. The level called with start
                    // = true adds nothing, and the first level that does add a name gets no
                    // trailing hyphen. With root R, child C and leaf L: calling on L with start
                    // false and first true gives "L", then "C-L", then "R-C-L". Calling on L with
                    // start true gives "R-C".
                    if (pathSb == null) pathSb = new StringBuilder();
                    if (start == false)
                    {

                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        bool append = false;

                        if (dataVersionType == DataVersionType.Pre)
                        {
                            // Name is read from the chosen side with no null check, so every level
                            // that adds a name needs that side to be present.
                            sb.Append(this.objReflPre.Name);
                            append = true;
                        }

                        else if (dataVersionType == DataVersionType.Post)
                        {
                            sb.Append(this.objReflPost.Name);
                            append = true;
                        }

                        if (first == false && append == true) sb.Append("-");
                        pathSb.Insert(0, sb.ToString());
                    }


                    // The parent receives start as its first flag. That is how the level right
                    // after a start = true call knows to add no hyphen.
                    if (this.parentObjFieldGroup != null) return parentObjFieldGroup.getPathString(dataVersionType, false, start, ref pathSb);
                    else if (this.parentObjReflGroup != null) return parentObjReflGroup.getPathString(dataVersionType, false, start, ref pathSb);
                    else return pathSb.ToString();
                }

                //===========================================================

                public object getFromPath(List<string> pathList)
                {
                    // Walks a name path through matched pairs, taking one segment off the caller's
                    // list per level, as ObjectReflection.getFromPath does. The probe carries the
                    // segment as its Pre side's description. Because the group comparers fall back
                    // from Pre to Post, a pair present only on the Post side is still found by its
                    // Post name.
                    if (ValneVo.NotNullOrEmpty(pathList) == false || string.IsNullOrEmpty(pathList[0])) return null;

                    string pathVal = pathList[0];
                    ValneVo.RemoveAt<string>(pathList, 0);

                    ObjectField.Group objFieldGroup_Find = new ObjectField.Group();

                    objFieldGroup_Find = new ObjectField.Group();
                    objFieldGroup_Find.objFieldPre = new ObjectField();
                    objFieldGroup_Find.objFieldPre.description = pathVal;

                    // Field pairs are searched before child object pairs, and an end-of-path match
                    // returns the pair itself rather than a node.
                    ObjectField.Group objFieldGroupFound = ValneVo.SearchList_GetFirstMatching(objFieldGroup_Find, this.subObjFieldGroupListDescSorted, ObjectField.Group.CompareDesc());

                    if (objFieldGroupFound != null)
                    {
                        if (pathList.Count < 1) return objFieldGroupFound;
                        else return objFieldGroupFound.getFromPath(pathList);
                    }
                    else
                    {
                        ObjectReflection.Group objReflGroupFind = new ObjectReflection.Group();

                        objReflGroupFind = new ObjectReflection.Group();
                        objReflGroupFind.objReflPre = new ObjectReflection();
                        objReflGroupFind.objReflPre.description = pathVal;

                        ObjectReflection.Group objRelfGroupFound = ValneVo.SearchList_GetFirstMatching(objReflGroupFind, this.subObjReflGroupListDescSorted, CompareDesc());
                        if (objRelfGroupFound != null)
                        {
                            if (pathList.Count < 1) return objRelfGroupFound;
                            else return objRelfGroupFound.getFromPath(pathList);
                        }
                        else return null;
                    }
                }

                //===========================================================

                public ObjectReflection getObjReflForDataVersionType(DataVersionType dataVersionType)
                {
                    // Any value other than Pre selects the Post side.
                    if (dataVersionType == DataVersionType.Pre) return this.objReflPre;
                    else return this.objReflPost;
                }

                //===========================================================

                public static ObjectReflection.Group setupObjRefl(object preDataObj, object postDataObj, ElteVel.UISettings uiSettings, ThreadWrapper bwWrap)
                {
                    // Wraps each side in an ObjectReflection and pairs the two in one Group, which
                    // builds the whole paired tree at once. If both inputs are null the result is
                    // null. If only one is null, that side of the returned pair is null and
                    // everything below it is one-sided.
                    if (preDataObj == null && postDataObj == null) return null;

					// Objects implementing I_IxdeLor_SetDataObj get setDataObj called before any
					// field is read, so the reflection walk sees whatever state that call leaves
					// behind.
					if (preDataObj != null && (preDataObj is I_IxdeLor_SetDataObj)) (preDataObj as I_IxdeLor_SetDataObj).setDataObj();
					if (postDataObj != null && (postDataObj is I_IxdeLor_SetDataObj)) (postDataObj as I_IxdeLor_SetDataObj).setDataObj();

					bool success = false;
                    // No description is given, so each root node is named after its runtime type.
                    ObjectReflection objRelfPre = new ObjectReflection(null, null, preDataObj, uiSettings, out success);
                    if (!success) objRelfPre = null;

                    ObjectReflection objRelfPost = new ObjectReflection(null, null, postDataObj, uiSettings, out success);
                    if (!success) objRelfPost = null;

                    // At least one side is non-null by this point, so this constructor succeeds
                    // and its success flag needs no check.
                    return new ObjectReflection.Group(objRelfPre, objRelfPost, out success);
                }

                #endregion
            }
        }
        //#######################################################################

        #region ObjectReflectionTree

        public class ObjectReflectionTreeModel : Aga.Controls.Tree.ITreeModel
        {
            /// <summary>
            /// Root of the single tree shown. A null root makes GetChildren return null for every
            /// path.
            /// </summary>
            public IxdeLor.ObjectReflection rootObjRefl = null;

            #region ctor

            public ObjectReflectionTreeModel(IxdeLor.ObjectReflection rootObjRefl)
            {
                this.rootObjRefl = rootObjRefl;
                preventWarnings();
            }

            private static bool preventWarningsBool = false;
            /// <summary>
            /// Sets all four events to null. The block that raises them runs only when the static
            /// flag is true; the flag is private and nothing in this class sets it to true.
            /// </summary>
            private void preventWarnings()
            {
                NodesChanged = null;
                NodesInserted = null;
                NodesRemoved = null;
                StructureChanged = null;

                if (preventWarningsBool)
                {
                    NodesChanged(null, null);
                    NodesInserted(null, null);
                    NodesRemoved(null, null);
                    StructureChanged(null, null);
                }
            }

            #endregion

            /// <summary>
            /// Answers the tree control by node type. An empty path yields the root alone. An
            /// ObjectReflection yields its field entries followed by its child objects. An
            /// ObjectField yields its field entries and child objects when it has any, and its
            /// parsed XML entries otherwise. An XmlPatternAndValue yields its subList. Any other
            /// node type, or a null last node, yields null.
            /// </summary>
            public System.Collections.IEnumerable GetChildren(TreePath treePath)
            {
                if (rootObjRefl == null) return null;

                List<object> list = null;

                if (treePath.IsEmpty())
                {
                    ValneVo.Add<object>(ref list, this.rootObjRefl);
                }

                else
                {
                    if (treePath.LastNode == null) return null;

                    if (treePath.LastNode is IxdeLor.ObjectReflection)
                    {
                        IxdeLor.ObjectReflection objRelf = (IxdeLor.ObjectReflection)treePath.LastNode;

                        List<object> list2 = null;

                        // Field entries come first and child objects after them, each in insertion
                        // order rather than in name-sorted order.
                        ValneVo.AddRange<object>(ref list2, (List<object>)ValneVo.convertListToListOfObject(objRelf.subObjFieldList));
                        ValneVo.AddRange<object>(ref list2, (List<object>)ValneVo.convertListToListOfObject(objRelf.subObjReflList));

                        return list2;
                    }

                    else if (treePath.LastNode is IxdeLor.ObjectField)
                    {
                        IxdeLor.ObjectField objField = (IxdeLor.ObjectField)treePath.LastNode;
                        if (ValneVo.NotNullOrEmpty(objField.subObjFieldList) || ValneVo.NotNullOrEmpty(objField.subObjReflList))
                        {
                            List<object> list2 = null;
                            ValneVo.AddRange<object>(ref list2, (List<object>)ValneVo.convertListToListOfObject(objField.subObjFieldList));
                            ValneVo.AddRange<object>(ref list2, (List<object>)ValneVo.convertListToListOfObject(objField.subObjReflList));
                            return list2;
                        }

                        else if (ValneVo.NotNullOrEmpty(objField.subXmlPattValList))
                        {
                            // XML entries are offered only when the field has no other children.
                            return (List<object>)ValneVo.convertListToListOfObject(objField.subXmlPattValList);
                        }

                        else return null;
                    }

                    else if (treePath.LastNode is XmlPatternAndValue)
                    {
                        XmlPatternAndValue xmlPattVal = (XmlPatternAndValue)treePath.LastNode;

                        List<object> list2 = null;
                        ValneVo.AddRange<object>(ref list2, (List<object>)ValneVo.convertListToListOfObject(xmlPattVal.subList));

                        return list2;
                    }
                }

                return list;
            }

            public bool IsLeaf(TreePath treePath)
            {
                // Every node except the root itself is reported as a leaf. The test is a reference
                // comparison against rootObjRefl.
                return (treePath.LastNode != (object)this.rootObjRefl);
            }

            /// <summary>
            /// Required by ITreeModel. Outside the guarded block in preventWarnings, this class
            /// never raises these events.
            /// </summary>
            public event EventHandler<TreeModelEventArgs> NodesChanged;

            public event EventHandler<TreeModelEventArgs> NodesInserted;

            public event EventHandler<TreeModelEventArgs> NodesRemoved;

            public event EventHandler<TreePathEventArgs> StructureChanged;
        }

        #endregion

        //#####################################################################
        [Serializable]
        public class ObjectField 
        {
            /// <summary>
            /// At most one parent is set. parentObjRefl is set when this entry is a field of an
            /// object, and parentObjField when it is an element of a collection held by another
            /// ObjectField. Name and the XML write-back both depend on which one it is.
            /// </summary>
            public IxdeLor.ObjectField parentObjField = null;
            public IxdeLor.ObjectReflection parentObjRefl = null;

            /// <summary>
            /// Null for collection elements; generateSub then takes the type from the value
            /// instead.
            /// </summary>
            public FieldInfo fieldInfo = null;
            public string description = null;
            /// <summary>
            /// The raw field or element value. For string pairs under matched objects,
            /// ObjectField.Group may replace a null here with an empty string.
            /// </summary>
            public object value = null;
            /// <summary>
            /// Display text that takes the place of value in getValue. generateSub sets it to
            /// "Collection", "Collection (Empty)" or an enum description.
            /// </summary>
            public string valueStr = null;
            public int? index = null;
            /// <summary>
            /// Set by generateSub for arrays, List`1 and ArrayList types, and read by
            /// ObjectField.Group.isCollection.
            /// </summary>
            private bool isCollection = false;

            /// <summary>
            /// Returns the description when one is set. Otherwise it returns the one-based position
            /// of this entry in its parent ObjectField's subObjFieldList, found by reference. An
            /// entry at list position 0 is shown as "[1]", unlike ObjectReflection.Name, which
            /// shows the zero-based index. The position can differ from index, because skipped
            /// items and object items are not in that list. An entry with neither description nor
            /// such a parent has a null name.
            /// </summary>
            public string Name
            {
                get
                {
                    if (string.IsNullOrEmpty(this.description) == false) return this.description;

                    int? index = null;
                    if (this.parentObjField != null && ValneVo.ContainsReference<ObjectField>(this.parentObjField.subObjFieldList, this, out index)) return "[" + (index.Value + 1).ToString() + "]";
                    return null;
                }
            }

            /// <summary>
            /// Display text with line breaks removed, cut to 50 characters followed by "...".
            /// </summary>
            public string Value
            {
                get
                {
                    return this.getValue(true, 50);
                }
            }

            public List<ObjectField> subObjFieldList = null;
            public List<ObjectField> subObjFieldListDescSorted = null;
            public List<ObjectReflection> subObjReflList = null;
            public List<ObjectReflection> subObjReflListDescSorted = null;
            public List<XmlPatternAndValue> subXmlPattValList = null;
            public List<XmlPatternAndValue> subXmlPattValListPattSorted = null;

            public ElteVel.UISettings uiSettings = null;

            #region SortByDescription ComparerClasses

            [NonSerialized]
            private static IComparer<ObjectField> DescComparer;
            public class ComparerClasses
            {
                public class CompareDesc : IComparer<ObjectField>
                {
                    public int Compare(ObjectField a, ObjectField b)
                    {
                        return CompareStatic(a, b);
                    }

                    public static int CompareStatic(ObjectField a, ObjectField b)
                    {
                        // Compares Name values, so the "[n]" names of unnamed collection elements
                        // also sort and match by position.
                        int val = NORMETOString.CompareNormal().Compare(a.Name, b.Name);
                        return val;
                    }
                }
            }

            public static IComparer<ObjectField> CompareDesc()
            {
                if (DescComparer == null) DescComparer = new ComparerClasses.CompareDesc();
                return DescComparer;
            }

            #endregion

            #region ctor

            /// <summary>
            /// Parameterless form used for the search probes in getFromPath, which carry only a
            /// description.
            /// </summary>
            public ObjectField()
            {
            }

            //===========================================================

            public ObjectField(IxdeLor.ObjectField parentObjField, FieldInfo fieldInfo,
                string description, object value, int? index, ElteVel.UISettings uiSettings)
            {
                this.parentObjField = parentObjField;
                this.fieldInfo = fieldInfo;
                this.description = description;
                this.value = value;
                this.index = index;
                this.uiSettings = uiSettings;

                // Children are generated after all fields are set, because generateSub reads
                // fieldInfo, value and the parent links.
                this.generateSub();
            }

            public ObjectField(IxdeLor.ObjectReflection parentObjReflection, FieldInfo fieldInfo,
                string description, object value, int? index, ElteVel.UISettings uiSettings)
            {
                this.parentObjRefl = parentObjReflection;
                this.fieldInfo = fieldInfo;
                this.description = description;
                this.value = value;
                this.index = index;
                this.uiSettings = uiSettings;

                this.generateSub();
            }

            #endregion

            #region functions
            public override string ToString()
            {
                return this.Name;
            }

            //===========================================================

            public string getValue(bool removeEndOfLines, int? lengthLimit)
            {
                // valueStr, when set, takes priority over value; with neither, the result is
                // empty. Otherwise value.ToString is used, optionally with carriage returns and
                // line feeds removed, and then cut to lengthLimit characters with "..." appended.
                // For "ab\r\ncd" with limit 3, the steps give "abcd" and then "abc...", six
                // characters long.
                if (value == null && string.IsNullOrEmpty(valueStr)) return string.Empty;
                else if (string.IsNullOrEmpty(this.valueStr) == false) return this.valueStr;

                // value cannot be null here: a null value with empty valueStr returned empty
                // above, and a non-empty valueStr returned itself.
                string val = this.value.ToString();

                if (removeEndOfLines == true)
                {
                    val = val.Replace("\r", string.Empty);
                    val = val.Replace("\n", string.Empty);
                }

                // The limit counts characters before the ellipsis, so the returned text can be up
                // to three characters longer than lengthLimit.
                if(lengthLimit.HasValue == true && val.Length > lengthLimit.Value)
                {
                    val = val.Substring(0, lengthLimit.Value);
                    val += "...";
                }    

                return val;
            }

            //===========================================================

            public void generateSub()
            {
                // Expands this entry. A collection becomes child entries, one per element; an enum
                // gets its description as display text; and a string that looks like XML is parsed
                // into XmlPatternAndValue entries.
                this.subObjFieldList = null;
                this.subObjReflList = null;

                List<object> objInCollection = null;

                // Which type... from the FieldInfo from parent, or the actual obj if null?
                Type type = null;
                // The declared field type takes priority over the value's type. A field declared
                // as IList<Foo> is therefore not seen as a collection, because its type name is
                // IList`1. Collection elements have no fieldInfo and use their runtime type.
                if (this.fieldInfo != null) type = this.fieldInfo.FieldType;
                else if (this.value != null) type = this.value.GetType();

                if (type != null)
                {
					#region Collection Check

					// Collections are recognised by type name only: any array, List`1 or
					// ArrayList. A Dictionary or HashSet is not expanded.
					if (type.Name.EndsWith("[]") || type.Name.Equals("List`1") || type.Name.Equals("ArrayList"))
					{
						this.isCollection = true;
						this.valueStr = "Collection";

						objInCollection = ListUtil.convertListToListOfObject<object>((System.Collections.IEnumerable)this.value);
						// The display text becomes "Collection (Empty)" when the conversion yields
						// no items.
						if (ValneVo.NotNullOrEmpty(objInCollection) == false) this.valueStr += " (Empty)";
					}

					#endregion
					else if (type.BaseType.Equals(typeof(System.Enum)) && this.value != null)
					{
						// Enum values show their description from MeldeVo.GetEnumDescription
						// instead of ToString.
						this.valueStr = MeldeVo.GetEnumDescription((System.Enum)this.value);
					}
				}

					

				# region objInCollection Add
				if (ValneVo.NotNullOrEmpty(objInCollection))
                {
                    for(int p = 0; p < objInCollection.Count; p++)
                    {
                        object objIn = objInCollection[p];
                        Type typeIn = objIn.GetType();

                        // Each element is classified by its runtime type, using the same rule as
                        // fields in generateObjectFieldList, except that arrays whose type lies
                        // outside System are not kept as simple entries here. Its position p
                        // becomes index, which ObjectReflection.Name shows in brackets.
                        if ((typeIn.FullName.StartsWith("System.") 
                            || typeIn.BaseType.Equals(typeof(System.Enum)))
                            && !typeIn.Name.Equals("Object"))
                        {
                            // Byte arrays inside a collection are skipped too. p still advances,
                            // so later elements keep their original positions in index.
                            if (typeIn.Name.Equals("Byte[]")) continue;

                            ObjectField objField = new ObjectField(this, null, null, objIn, p, this.uiSettings);

                            ValneVo.Add<ObjectField>(ref this.subObjFieldList, objField);
                            ValneVo.InsertIntoSortedList<ObjectField>(ref this.subObjFieldListDescSorted, objField, ObjectField.CompareDesc());
                        }

                        else
                        {
                            bool success = false;
                            // Elements that are not simple types become ObjectReflection children,
                            // linked back to this entry through parentObjField.
                            ObjectReflection objRefl = new ObjectReflection(this, null, null, objIn, p, this.uiSettings, out success);
                            if (!success) continue;

                            ValneVo.Add<ObjectReflection>(ref this.subObjReflList, objRefl);
                            ValneVo.InsertIntoSortedList<ObjectReflection>(ref this.subObjReflListDescSorted, objRefl, ObjectReflection.CompareDesc());
                        }
                    }
                }
                #endregion

                #region XML Subs

                bool dontGenerateSubForXmlField = false;

                // The owning object can turn off XML parsing for all of its fields through
                // I_ObjectReflection.dontGenerateSubForXmlField. Only a direct field consults it;
                // a collection element has no parentObjRefl.
                if (this.parentObjRefl != null && this.parentObjRefl.obj != null && this.parentObjRefl.obj is I_ObjectReflection)
                {
                    I_ObjectReflection objReflect_ForParent = (I_ObjectReflection)this.parentObjRefl.obj;
                    dontGenerateSubForXmlField = objReflect_ForParent.dontGenerateSubForXmlField();
                }

                if (dontGenerateSubForXmlField == false)
                {
                    // A string counts as XML when it starts with "<" and contains both ">" and
                    // "</". "<a>1</a>" is parsed, while "<br>" and " <a>1</a>" (which has a
                    // leading space) are not.
                    if (this.value != null && this.value is string
                        && string.Equals((string)value, string.Empty) == false
                        && ((string)this.value).StartsWith("<") && ((string)this.value).Contains(">") && ((string)this.value).Contains("</"))
                    {
                        this.subXmlPattValList = XmlPatternAndValue.getXmlPatternAndValueList((string)value, false);

                        #region Create Sorted List

                        this.subXmlPattValListPattSorted = ValneVo.getNewList<XmlPatternAndValue>(this.subXmlPattValList);
                        // The pattern-sorted copy is what getFromPath searches with
                        // ComparePattern.
                        ValneVo.Sort(ref this.subXmlPattValListPattSorted, XmlPatternAndValue.ComparePattern());

                        #endregion
                    }
                }


                #endregion
            }

            //===========================================================

            public object getFromPath(List<string> pathList)
            {
                // Takes one segment off the caller's list and looks for it among this entry's
                // child objects, then among its XML entries by pattern; simple child entries are
                // not searched. An XML match ends the walk: it is returned only when it was the
                // last segment, and any further segment gives null.
                if (ValneVo.NotNullOrEmpty(pathList) == false || string.IsNullOrEmpty(pathList[0])) return null;

                string pathVal = pathList[0];
                ValneVo.RemoveAt<string>(pathList, 0);

                ObjectReflection objRelfFind = new ObjectReflection();
                objRelfFind.description = pathVal;

                ObjectReflection objRelfFound = ValneVo.SearchList_GetFirstMatching(objRelfFind, this.subObjReflListDescSorted, ObjectReflection.CompareDesc());
                if (objRelfFound != null)
                {
                    if (pathList.Count < 1) return objRelfFound;
                    else return objRelfFound.getFromPath(pathList);
                }

                else
                {
                    XmlPatternAndValue objXmlPattValFind = new XmlPatternAndValue();
                    objXmlPattValFind.pattern = pathVal;

                    XmlPatternAndValue objXmlPattValFound = ValneVo.SearchList_GetFirstMatching(objXmlPattValFind, this.subXmlPattValListPattSorted, XmlPatternAndValue.ComparePattern());

                    if (objXmlPattValFound != null)
                    {
                        if (pathList.Count < 1) return objXmlPattValFound;
                        else return null;
                    }

                    else return null;
                }
            }

            //===========================================================

            /// <summary>
            /// Remove all chars not allowed in XML serialization on this, and all subs.
            /// </summary>
            public void cleanAllStringValuesForXmlSerialization()
            {
                #region Remove all not-allowed chars from ObjectField of string data.

                try // We don't want to snap everything on exceptions.
                {
                    // A string value is processed only where the result can be written back. That
                    // means a field of an object (parentObjRefl set), or an element of a string[]
                    // or List<string> that is itself a field of an object, with index inside the
                    // collection's bounds.
                    if (this.value != null && this.value is string
                        && (this.parentObjRefl != null || (this.index.HasValue && this.index.Value >= 0
                                && this.parentObjField != null && this.parentObjField.fieldInfo != null
                                && this.parentObjField.value != null && this.parentObjField.parentObjRefl != null
                                && this.parentObjField.parentObjRefl.obj != null
                            && ((this.parentObjField.value is string[]) && (this.index.Value < ((string[])this.parentObjField.value).Length)
                                    || (this.parentObjField.value is List<string> && (this.index.Value < ((List<string>)this.parentObjField.value).Count))))
                                )
                        )
                    {
                        string valueOrig = (string)this.value;
                        // BRIBERO.Utilities.cleanValue produces the new text. Nothing is written
                        // when it returns a string equal to the original.
                        string valuePost = BRIBERO.Utilities.cleanValue(valueOrig, true);

                        if (string.Equals(valueOrig, valuePost) == false)
                        {
                            // A direct field is written into the owning object with
                            // FieldInfo.SetValue.
                            if (this.parentObjRefl != null) fieldInfo.SetValue(this.parentObjRefl.obj, valuePost);

                            else
                            {
                                // For a collection element, the element is replaced in place and
                                // the collection is then stored again in the field of the object
                                // that owns it. Entry index 2 of a string[] field Tags sets
                                // Tags[2] and then reassigns Tags on the owner.
                                if (this.parentObjField.value is string[])
                                {
                                    string[] arr = (string[])this.parentObjField.value;
                                    arr[this.index.Value] = valuePost;
                                    this.parentObjField.fieldInfo.SetValue(this.parentObjField.parentObjRefl.obj, arr);
                                }

                                else
                                {
                                    List<string> list = (List<string>)this.parentObjField.value;
                                    list[this.index.Value] = valuePost;
                                    this.parentObjField.fieldInfo.SetValue(this.parentObjField.parentObjRefl.obj, list);
                                }
                            }
                        }
                    }
                }

                catch (Exception exc)
                {

                }

                #endregion

                #region Recursively go through Fields and ObjectReflections

                // The try block above covers only this entry, so the walk into all children
                // continues even if that step threw.
                if (ValneVo.NotNullOrEmpty(this.subObjFieldList))
                {
                    foreach (ObjectField objField in subObjFieldList) objField.cleanAllStringValuesForXmlSerialization();
                }

                if (ValneVo.NotNullOrEmpty(this.subObjReflList))
                {
                    foreach (ObjectReflection objRelf in subObjReflList) objRelf.cleanAllStringValuesForXmlSerialization();
                }

                #endregion
            }

            #endregion

            //#################################################################
            // Group Class ####################################################

            public class Group
            {
                public IxdeLor.ObjectReflection.Group parentObjReflGroup = null;
                public IxdeLor.ObjectField.Group parentObjFieldGroup = null;

                /// <summary>
                /// Pre and Post entries of the pair. One may be null for an entry present on one
                /// side only, but never both.
                /// </summary>
                public IxdeLor.ObjectField objFieldPre = null;
                public IxdeLor.ObjectField objFieldPost = null;

                /// <summary>
                /// Set by generateSub only for pairs with no child pairs and no XML pairs, and only
                /// for types that are not collections.
                /// </summary>
                public bool valueChange = false;

                /// <summary>
                /// Pairs of simple child entries and of child objects, built from the children of
                /// the two entries. objReflGroupListDescSorted holds the sorted copy of the child
                /// object pairs that getFromPath searches.
                /// </summary>
                public List<ObjectField.Group> objFieldGroupList = null;
                public List<ObjectReflection.Group> objReflGroupList = null;
                public List<ObjectReflection.Group> objReflGroupListDescSorted = null;

                /// <summary>
                /// Pairs of parsed XML entries, built by XmlPatternAndValue.Group.getList when
                /// neither side has child entries or child objects.
                /// </summary>
                public List<XmlPatternAndValue.Group> xmlPattValGroupList = null;
                public List<XmlPatternAndValue.Group> xmlPattValGroupListPattSorted = null;

                #region SortByDescription

                [NonSerialized]
                private static IComparer<ObjectField.Group> DescComparer;
                public class ComparerClasses
                {
                    public class CompareDesc : IComparer<ObjectField.Group>
                    {
                        public int Compare(ObjectField.Group a, ObjectField.Group b)
                        {
                            return CompareStatic(a, b);
                        }

                        public static int CompareStatic(ObjectField.Group a, ObjectField.Group b)
                        {
                            // Same Pre-then-Post fallback as in ObjectReflection.Group, comparing
                            // by ObjectField.Name.
                            var objFieldPre = a.objFieldPre != null ? a.objFieldPre : a.objFieldPost;
                            var objFieldPost = b.objFieldPre != null ? b.objFieldPre : b.objFieldPost;

                            return ObjectField.CompareDesc().Compare(objFieldPre, objFieldPost);
                        }
                    }
                }

                public static IComparer<ObjectField.Group> CompareDesc()
                {
                    if (DescComparer == null) DescComparer = new ObjectField.Group.ComparerClasses.CompareDesc();
                    return DescComparer;
                }

            #endregion

                #region ctor

                public Group()
                {

                }

                //===========================================================

                public Group(IxdeLor.ObjectReflection.Group parentObjReflGroup, IxdeLor.ObjectField objFieldPre, IxdeLor.ObjectField objFieldPost, out bool success)
                {
                    // A pair with both sides null is refused with success false. The parent link
                    // is set before generateSub because the value comparison there depends on the
                    // parent pair.
                    success = false;
                    if ((objFieldPre == null) && (objFieldPost == null)) return;
                    success = true;

                    this.parentObjReflGroup = parentObjReflGroup;

                    this.objFieldPre = objFieldPre;
                    this.objFieldPost = objFieldPost;

                    this.generateSub();
                }

                //===========================================================

                public Group(IxdeLor.ObjectField.Group parentObjFieldGroup, IxdeLor.ObjectField objFieldPre, IxdeLor.ObjectField objFieldPost, out bool success)
                {
                    success = false;
                    if ((objFieldPre == null) && (objFieldPost == null)) return;
                    success = true;

                    this.parentObjFieldGroup = parentObjFieldGroup;

                    this.objFieldPre = objFieldPre;
                    this.objFieldPost = objFieldPost;

                    this.generateSub();
                }

                #endregion

                #region functions

                /// <summary>
                /// True when either side was recognised as a collection by ObjectField.generateSub.
                /// </summary>
                public bool isCollection()
                {
                    if (this.objFieldPre != null && this.objFieldPre.isCollection == true) return true;
                    if (this.objFieldPost != null && this.objFieldPost.isCollection == true) return true;
                    return false;
                }
                //===========================================================

                public void generateSub()
                {
                    // If at least one side has children, pairs child objects and then child
                    // entries; otherwise pairs the XML entries. Then, for pairs with nothing below
                    // them, it compares the raw values to set valueChange. Finally it builds the
                    // sorted copies.
                    if (((this.objFieldPre != null && (ValneVo.NotNullOrEmpty(this.objFieldPre.subObjFieldList)
                        || ValneVo.NotNullOrEmpty(this.objFieldPre.subObjReflList))) ||
                        (this.objFieldPost != null && (ValneVo.NotNullOrEmpty(this.objFieldPost.subObjFieldList)
                        || ValneVo.NotNullOrEmpty(this.objFieldPost.subObjReflList))))
                    )
                    {
                        // When both sides have child objects, as with two lists of the same class,
                        // elements are paired by content rather than by name. Their names come
                        // only from type and position, so a name lookup would pair them by
                        // position alone.
                        if (objFieldPre != null && ValneVo.NotNullOrEmpty(objFieldPre.subObjReflList)
                            && objFieldPost != null && ValneVo.NotNullOrEmpty(objFieldPost.subObjReflList))
                        {
                            List<int> subObjRelfPairUsedIndexListPre = null;
                            List<int> subObjRelfPairUsedIndexListPost = null;

                            // Loop through subObjReflList of Pre. For each, loop through the subObjReflList of Post, and find
                            // the best match and add to the objGroup.

                            ObjectReflection objReflPreForPost = null;

                            // For each Pre element p, every unused Post element q is tried as a
                            // throwaway pair and scored with getMatchingSubCount. A positive score
                            // better than the best so far is taken, unless some other unused Pre
                            // element scores strictly higher against the same q; then q is left
                            // for that element. With scores A-X 1, A-Y 3 and B-Y 5, A takes X,
                            // passing over Y because B scores 5 on it, and B then takes Y.
                            for (int p = 0; p < this.objFieldPre.subObjReflList.Count; p++)
                            {
                                bool success = false;
                                ObjectReflection objReflPre = this.objFieldPre.subObjReflList[p];

                                objReflPreForPost = null;
                                int? highestCountSub = null;
                                int? bestIndex = null;

                                for (int q = 0; q < this.objFieldPost.subObjReflList.Count; q++)
                                {
                                    if (ValneVo.Contains(subObjRelfPairUsedIndexListPost, q)) continue;
                                    ObjectReflection objReflPost = this.objFieldPost.subObjReflList[q];

                                    // These trial pairs have no parent, so their own valueChange
                                    // is never set; they are used only for scoring. Each one
                                    // builds a full subtree, so the work grows quickly with the
                                    // size of the two lists.
                                    ObjectReflection.Group objGroup = new ObjectReflection.Group(objReflPre, objReflPost, out success);
                                    if (!success) continue;

                                    // A pair of two Foo elements whose matched field pairs include
                                    // two equal simple fields scores 2, through
                                    // ObjectReflection.Group.getMatchingSubCount.
                                    int? countSub = objGroup.getMatchingSubCount();
                                    if (countSub == null) continue;

                                    // We found a group that curr has the most matches.
                                    if (countSub > 0 && (highestCountSub == null || (highestCountSub != null && countSub > highestCountSub)))
                                    {
                                        // Check if another pre relf has a better match on this post relf; if so skip it.
                                        int? higherPreCountFound = null;
                                        for (int i = 0; i < this.objFieldPre.subObjReflList.Count; i++)
                                        {
                                            if (i != p && !ValneVo.Contains(subObjRelfPairUsedIndexListPre, i))
                                            {
                                                ObjectReflection objReflPre2 = this.objFieldPre.subObjReflList[i];

                                                ObjectReflection.Group objGroup2 = new ObjectReflection.Group(objReflPre2, objReflPost, out success);
                                                if (!success) continue;

                                                int? countSub2 = objGroup2.getMatchingSubCount();
                                                if (countSub2 == null) continue;

                                                // We found a group that curr has the most matches.
                                                if (countSub2 > 0 && (higherPreCountFound == null || (higherPreCountFound != null && countSub2 > higherPreCountFound))) higherPreCountFound = countSub2;
                                            }
                                        }

                                        // Ties keep the current Pre element: q is given up only
                                        // when another element scores strictly higher on it.
                                        if (higherPreCountFound != null && higherPreCountFound.Value > countSub) continue;

                                        highestCountSub = countSub;
                                        bestIndex = q;
                                    }
                                }

                                // Fallback when no Post element scored above zero. It takes the
                                // first unused Post element that no other unused Pre element
                                // scores above zero against. If every remaining Post element is
                                // claimed that way, bestIndex stays null and this Pre element is
                                // paired with null.
                                if (highestCountSub == null)
                                {
                                    bestIndex = null;
                                    for (int q = 0; q < this.objFieldPost.subObjReflList.Count; q++)
                                    {
                                        if (ValneVo.Contains(subObjRelfPairUsedIndexListPost, q)) continue;
                                        ObjectReflection objReflPost = this.objFieldPost.subObjReflList[q];

                                        // Find the first one from Post that has no no matching on Pre.
                                        bool foundMatch = false;
                                        for (int i = 0; i < this.objFieldPre.subObjReflList.Count; i++)
                                        {
                                            if (i != p && !ValneVo.Contains(subObjRelfPairUsedIndexListPre, i))
                                            {
                                                // We have to iterate each one.
                                                ObjectReflection objReflPre2 = this.objFieldPre.subObjReflList[i];

                                                ObjectReflection.Group objGroup = new ObjectReflection.Group(objReflPre2, objReflPost, out success);
                                                if (!success) continue;

                                                int? countSub = objGroup.getMatchingSubCount();
                                                if (countSub == null || countSub == 0) continue;

                                                // We found a group that curr has the most matches.
                                                if (countSub > 0)
                                                {
                                                    foundMatch = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (foundMatch == false)
                                        {
                                            bestIndex = q;
                                            break;
                                        }
                                    }
                                }

                                if (bestIndex != null) objReflPreForPost = this.objFieldPost.subObjReflList[bestIndex.Value];

                                success = false;
                                ObjectReflection.Group objGroupBest = new ObjectReflection.Group(this, objReflPre, objReflPreForPost, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectReflection.Group>(ref this.objReflGroupList, objGroupBest);
                                // Recording the used indexes on both sides keeps each element in
                                // at most one pair. The Pre record also stops later rounds from
                                // counting p as a rival.
                                ValneVo.Add<int>(ref subObjRelfPairUsedIndexListPre, p);
                                if (bestIndex != null) ValneVo.Add<int>(ref subObjRelfPairUsedIndexListPost, bestIndex.Value);
                            }

                            // Post elements still unpaired after every Pre element is handled
                            // become Post-only pairs, that is, additions.
                            for (int p = 0; p < this.objFieldPost.subObjReflList.Count; p++)
                            {
                                // Don't double up.
                                if (ValneVo.Contains(subObjRelfPairUsedIndexListPost, p)) continue;

                                ObjectReflection objReflPost = this.objFieldPost.subObjReflList[p];

                                bool success = false;
                                ObjectReflection.Group objGroup = new ObjectReflection.Group(this, null, objReflPost, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectReflection.Group>(ref this.objReflGroupList, objGroup);
                            }
                        }

                        else if (this.objFieldPre != null && ValneVo.NotNullOrEmpty(this.objFieldPre.subObjReflList))
                        {
                            // Only one side has child objects, so each of them is paired with null
                            // on the other side.
                            foreach (ObjectReflection objReflPre in this.objFieldPre.subObjReflList)
                            {
                                ObjectReflection objReflPostDum = null;

                                bool success = false;
                                IxdeLor.ObjectReflection.Group objGroup = new ObjectReflection.Group(this, objReflPre, objReflPostDum, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectReflection.Group>(ref this.objReflGroupList, objGroup);
                            }
                        }

                        else if (this.objFieldPost != null && ValneVo.NotNullOrEmpty(this.objFieldPost.subObjReflList))
                        {
                            foreach (ObjectReflection objReflPost in this.objFieldPost.subObjReflList)
                            {
                                ObjectReflection objReflPreDum = null;

                                bool success = false;
                                IxdeLor.ObjectReflection.Group objGroup = new ObjectReflection.Group(this, objReflPreDum, objReflPost, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectReflection.Group>(ref this.objReflGroupList, objGroup);
                            }
                        }

                        // Simple child entries, such as the items of a list of strings, are paired
                        // with the same greedy scoring, where equal values score 1. Pre ["a", "b"]
                        // against Post ["b", "a"]: "a" scores 0 on Post 0 and 1 on Post 1, so it
                        // takes Post 1, and "b" then takes Post 0. Both pairs are equal, so the
                        // reordering is not flagged.
                        if (objFieldPre != null && ValneVo.NotNullOrEmpty(objFieldPre.subObjFieldList)
                            && objFieldPost != null && ValneVo.NotNullOrEmpty(objFieldPost.subObjFieldList))
                        {
                            List<int> subObjRelfPairUsedIndexListPre = null;
                            List<int> subObjRelfPairUsedIndexListPost = null;

                            // Loop through subObjFieldList_Pre. For each, loop through the subObjFieldList_Post, and find
                            // the best match and add to the objGroup.

                            ObjectField objFieldPostForPre = null;

                            for (int p = 0; p < this.objFieldPre.subObjFieldList.Count; p++)
                            {
                                bool success = false;
                                ObjectField objFieldPre = this.objFieldPre.subObjFieldList[p];

                                objFieldPostForPre = null;
                                int? highestCountSub = null;
                                int? bestIndex = null;

                                for (int q = 0; q < this.objFieldPost.subObjFieldList.Count; q++)
                                {
                                    if (ValneVo.Contains(subObjRelfPairUsedIndexListPost, q)) continue;
                                    ObjectField objFieldPost = this.objFieldPost.subObjFieldList[q];

                                    ObjectField.Group objGroup = new ObjectField.Group(this, objFieldPre, objFieldPost, out success);
                                    if (!success) continue;

                                    int? countSub = objGroup.getMatchingSubCount();
                                    if (countSub == null) continue;

                                    // We found a group that curr has the most matches.
                                    if (countSub > 0 && (highestCountSub == null || (highestCountSub != null && countSub > highestCountSub)))
                                    {
                                        // Check if another pre field has a better match on this post field; if so skip it.
                                        int? higherPreCountFound = null;
                                        for (int i = 0; i < this.objFieldPre.subObjFieldList.Count; i++)
                                        {
                                            if (i != p && !ValneVo.Contains(subObjRelfPairUsedIndexListPre, i))
                                            {
                                                ObjectField objFieldPre2 = this.objFieldPre.subObjFieldList[i];

                                                // The trial pairs here get this group as their
                                                // parent, unlike the object trials above. That
                                                // affects only their own valueChange, and they are
                                                // discarded after scoring.
                                                ObjectField.Group objGroup2 = new ObjectField.Group(this, objFieldPre2, objFieldPost, out success);
                                                if (!success) continue;

                                                int? countSub2 = objGroup2.getMatchingSubCount();
                                                if (countSub2 == null) continue;

                                                // We found a group that curr has the most matches.
                                                if (countSub2 > 0 && (higherPreCountFound == null || (higherPreCountFound != null && countSub2 > higherPreCountFound))) higherPreCountFound = countSub2;
                                            }
                                        }

                                        if (higherPreCountFound != null && higherPreCountFound.Value > countSub) continue;

                                        highestCountSub = countSub;
                                        bestIndex = q;
                                    }
                                }

                                if (highestCountSub == null)
                                {
                                    bestIndex = null;
                                    for (int q = 0; q < this.objFieldPost.subObjFieldList.Count; q++)
                                    {
                                        if (ValneVo.Contains(subObjRelfPairUsedIndexListPost, q)) continue;
                                        ObjectField objFieldPost = this.objFieldPost.subObjFieldList[q];

                                        // Find the first one from Post that has no no matching on Pre.
                                        bool foundMatch = false;
                                        for (int i = 0; i < this.objFieldPre.subObjFieldList.Count; i++)
                                        {
                                            if (i != p && !ValneVo.Contains(subObjRelfPairUsedIndexListPre, i))
                                            {
                                                // We have to iterate each one.
                                                ObjectField objFieldPre2 = this.objFieldPre.subObjFieldList[i];

                                                ObjectField.Group objGroup = new ObjectField.Group(this, objFieldPre2, objFieldPost, out success);
                                                if (!success) continue;

                                                int? countSub = objGroup.getMatchingSubCount();
                                                if (countSub == null || countSub == 0) continue;

                                                // We found a group that curr has the most matches.
                                                if (countSub > 0)
                                                {
                                                    foundMatch = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (foundMatch == false)
                                        {
                                            bestIndex = q;
                                            break;
                                        }
                                    }
                                }

                                if (bestIndex != null) objFieldPostForPre = this.objFieldPost.subObjFieldList[bestIndex.Value];

                                success = false;
                                ObjectField.Group objGroupBest = new ObjectField.Group(this, objFieldPre, objFieldPostForPre, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectField.Group>(ref this.objFieldGroupList, objGroupBest);
                                ValneVo.Add<int>(ref subObjRelfPairUsedIndexListPre, p);
                                if (bestIndex != null) ValneVo.Add<int>(ref subObjRelfPairUsedIndexListPost, bestIndex.Value);
                            }

                            for (int p = 0; p < this.objFieldPost.subObjFieldList.Count; p++)
                            {
                                // Don't double up.
                                if (ValneVo.Contains(subObjRelfPairUsedIndexListPost, p)) continue;

                                ObjectField objFieldPost = this.objFieldPost.subObjFieldList[p];

                                bool success = false;
                                ObjectField.Group objGroup = new ObjectField.Group(this, null, objFieldPost, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectField.Group>(ref this.objFieldGroupList, objGroup);
                            }
                        }

                        else if (this.objFieldPre != null && ValneVo.NotNullOrEmpty(this.objFieldPre.subObjFieldList))
                        {
                            foreach (ObjectField objFieldPre in this.objFieldPre.subObjFieldList)
                            {
                                ObjectField objFieldPostDum = null;

                                bool success = false;
                                ObjectField.Group objGroup = new ObjectField.Group(this, objFieldPre, objFieldPostDum, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectField.Group>(ref this.objFieldGroupList, objGroup);
                            }
                        }

                        else if (objFieldPost != null && ValneVo.NotNullOrEmpty(this.objFieldPost.subObjFieldList))
                        {
                            foreach (ObjectField objFieldPost in this.objFieldPost.subObjFieldList)
                            {
                                ObjectField objFieldPreDum = null;

                                bool success = false;
                                ObjectField.Group objGroup = new ObjectField.Group(this, objFieldPreDum, objFieldPost, out success);
                                if (!success) continue;

                                ValneVo.Add<ObjectField.Group>(ref this.objFieldGroupList, objGroup);
                            }
                        }
                    }

					else // No sub for either, so check values. 
					{
						// Neither side has children, so the XML entries of the two sides, either
						// of which may be null, are paired by XmlPatternAndValue.Group.getList.
						List<XmlPatternAndValue> subXmlPattValList_Pre = null;
						if (objFieldPre != null) subXmlPattValList_Pre = objFieldPre.subXmlPattValList;

						List<XmlPatternAndValue> subXmlPattValList_Post = null;
						if (objFieldPost != null) subXmlPattValList_Post = objFieldPost.subXmlPattValList;

						this.xmlPattValGroupList = XmlPatternAndValue.Group.getList(this, null, subXmlPattValList_Pre, subXmlPattValList_Post);
					}

					// Values are compared only for a leaf pair, one with no child object pairs, no
					// child entry pairs and no XML pairs. A string that parsed as XML is therefore
					// left to its XML pairs.
					if (  ((this.objFieldPre != null) || (this.objFieldPost != null))
                        && ((ValneVo.NotNullOrEmpty(this.objFieldGroupList) == false) && (ValneVo.NotNullOrEmpty(this.objReflGroupList) == false))
                        && (ValneVo.NotNullOrEmpty(this.xmlPattValGroupList) == false))
                    {
                        // Don't try compare for lists/arrays, rely on subs to do it.
                        bool isCollection = false;
                        // The collection test repeats the one in ObjectField.generateSub, taking
                        // the Pre side when present. Two lists, even two empty ones, are therefore
                        // never compared as whole values.
                        if (this.objFieldPre != null)
                        {
                            Type type = null;

                            if(this.objFieldPre.fieldInfo != null) type = this.objFieldPre.fieldInfo.FieldType;
                            else if (this.objFieldPre.value != null) type = this.objFieldPre.value.GetType();

                            if (type != null) isCollection = (type.Name.EndsWith("[]") || type.Name.Equals("List`1") || type.Name.Equals("ArrayList"));
                        }

                        else if (this.objFieldPost != null)
                        {
                            Type type = null;

                            if (this.objFieldPost.fieldInfo != null) type = this.objFieldPost.fieldInfo.FieldType;
                            else if (this.objFieldPost.value != null) type = this.objFieldPost.value.GetType();

                            if (type != null) isCollection = (type.Name.EndsWith("[]") || type.Name.Equals("List`1") || type.Name.Equals("ArrayList"));
                        }

                        if (isCollection == false)
                        {
                            // Under a matched object pair, when either value is a string, a null
                            // on the other side is first replaced by an empty string, written into
                            // the ObjectField itself. A field going from null to "" is therefore
                            // not a change. Both sides must exist; a one-sided field pair keeps
                            // valueChange false here.
                            if ((this.parentObjReflGroup != null && this.parentObjReflGroup.objReflPre != null && this.parentObjReflGroup.objReflPost != null))
                            {
                                if ((objFieldPre != null && objFieldPre.value != null && (objFieldPre.value is string))
                                    || (objFieldPost != null && objFieldPost.value != null && (objFieldPost.value is string)))
                                {
                                    if (objFieldPre != null && objFieldPre.value == null) objFieldPre.value = string.Empty;
                                    if (objFieldPost != null && objFieldPost.value == null) objFieldPost.value = string.Empty;
                                }

                                if (objFieldPre != null && objFieldPost != null) this.valueChange = !object.Equals(objFieldPre.value, objFieldPost.value);
                            }

                            else if ((this.parentObjFieldGroup != null && this.parentObjFieldGroup.objFieldPre != null
                                        && this.parentObjFieldGroup.objFieldPost != null))
                            {
                                // Under a matched collection pair whose parent is not a
                                // collection, this is a plain value comparison. When the parent is
                                // a collection, an element present on one side only also counts as
                                // a change, which is how added and removed list items are marked.
                                if (this.parentObjFieldGroup.isCollection() == false && objFieldPre != null && objFieldPost != null)
                                    this.valueChange = !object.Equals(objFieldPre.value, objFieldPost.value);

                                else if (this.parentObjFieldGroup.isCollection() == true)
                                    this.valueChange = ((objFieldPre == null && objFieldPost != null) || (objFieldPre != null && objFieldPost == null) 
                                        || (objFieldPre != null && objFieldPost != null && !object.Equals(objFieldPre.value, objFieldPost.value)));
                            }
                        }
                    }

                    // Sorted lists.
                    this.objReflGroupListDescSorted = ValneVo.getNewList<ObjectReflection.Group>(this.objReflGroupList);
                    // Sorted copies are made only for child object pairs and XML pairs, which are
                    // what getFromPath searches.
                    ValneVo.Sort(ref this.objReflGroupListDescSorted, ObjectReflection.Group.CompareDesc());

                    this.xmlPattValGroupListPattSorted = ValneVo.getNewList<XmlPatternAndValue.Group>(this.xmlPattValGroupList);
                    ValneVo.Sort(ref this.xmlPattValGroupListPattSorted, XmlPatternAndValue.Group.ComparePattern());
                }

                //===========================================================

                /// <summary>
                /// Returns the count of matching subs, or null if at least one of the
                /// pre or post is empty (so can't compare)
                /// </summary>
                public int? getMatchingSubCount()
                {
                    // Post and pre had to have data to compare.
                    if (this.objFieldPre == null || this.objFieldPost == null) return null;

                    // Scores how alike the two sides are, for the pairing loops in generateSub. A
                    // leaf pair scores 1 when the values are equal by object.Equals, including
                    // when both are null, and 0 otherwise. A pair with child object pairs sums
                    // their scores, and one with XML pairs sums their matching counts. Pairs in
                    // objFieldGroupList are not counted.
                    int count = 0;

                    if (ValneVo.NotNullOrEmpty(this.objReflGroupList) == false
                        && ValneVo.NotNullOrEmpty(this.xmlPattValGroupList) == false
                        && object.Equals(this.objFieldPre.value, this.objFieldPost.value)) count += 1;

                    else if (ValneVo.NotNullOrEmpty(this.objReflGroupList))
                    {
                        foreach(ObjectReflection.Group objGroup in this.objReflGroupList)
                        {
                            int? subCount = objGroup.getMatchingSubCount();
                            if (subCount == null) continue;
                            count += subCount.Value;
                        }
                    }

                    else if (ValneVo.NotNullOrEmpty(this.xmlPattValGroupList))
                    {
                        foreach(XmlPatternAndValue.Group xmlPattValGroup in this.xmlPattValGroupList)
                        {
                            int? subCount = xmlPattValGroup.getMatchingCount();
                            if (subCount == null) continue;
                            count += subCount.Value;
                        }
                    }

                    return count;
                }
                
                //===========================================================

                public List<object> getPathList(DataVersionType dataVersionType,
                        List<object> objList)
                {
                    // Same walk as ObjectReflection.Group.getPathList, except that a parent object
                    // pair is checked before a parent collection pair.
                    if (dataVersionType == DataVersionType.Pre) ValneVo.Insert<object>(ref objList, this.objFieldPre, 0);
                    else if (dataVersionType == DataVersionType.Post) ValneVo.Insert<object>(ref objList, this.objFieldPost, 0);

                    if (this.parentObjReflGroup != null) return this.parentObjReflGroup.getPathList(dataVersionType, objList);
                    else if (parentObjFieldGroup != null) return this.parentObjFieldGroup.getPathList(dataVersionType, objList);
                    else return objList;
                }

                //===========================================================

                /// <summary>
                ///  First Call, start = false (to get the values), first = true. Initialize the pathSb before Start.
                /// </summary>
                public string getPathString(DataVersionType dataVersionType, bool start, bool first, ref System.Text.StringBuilder pathSb)
                {
                    // Same hyphen-joined walk as ObjectReflection.Group.getPathString. A level
                    // whose chosen side is missing adds nothing, not even a hyphen. A collection
                    // element without a description shows its "[n]" name, as in
                    // "Config-Items-[2]".
                    if (pathSb == null) pathSb = new StringBuilder();
                    if (start == false)
                    {

                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        bool append = false;

                        if (dataVersionType == DataVersionType.Pre && objFieldPre != null)
                        {
                            sb.Append(this.objFieldPre.Name);
                            append = true;
                        }
                        
                        else if (dataVersionType == DataVersionType.Post && objFieldPost != null)
                        {
                            sb.Append(this.objFieldPost.Name);
                            append = true;
                        }

                        if (first == false && append == true) sb.Append("-");
                        pathSb.Insert(0, sb.ToString());
                    }

                    
                    if (this.parentObjFieldGroup != null) return this.parentObjFieldGroup.getPathString(dataVersionType, false, start, ref pathSb);
                    else if (this.parentObjReflGroup != null) return this.parentObjReflGroup.getPathString(dataVersionType, false, start, ref pathSb);
                    else return pathSb.ToString();
                }

                //===========================================================

                public object getFromPath(List<string> pathList)
                {
                    // Looks up one segment among child object pairs by name, then among XML pairs
                    // by pattern; pairs of simple child entries are not searched. An XML pair is
                    // returned only when it matches the last segment.
                    if (ValneVo.NotNullOrEmpty(pathList) == false || string.IsNullOrEmpty(pathList[0])) return null;

                    string pathVal = pathList[0];
                    ValneVo.RemoveAt<string>(pathList, 0);

                    ObjectReflection.Group objReflGroup_Find = new ObjectReflection.Group();
                    objReflGroup_Find.objReflPre = new ObjectReflection();
                    objReflGroup_Find.objReflPre.description = pathVal;

                    ObjectReflection.Group objRelfGroupFound = ValneVo.SearchList_GetFirstMatching(objReflGroup_Find, this.objReflGroupListDescSorted, ObjectReflection.Group.CompareDesc());
                    if (objRelfGroupFound != null)
                    {
                        if (pathList.Count < 1) return objRelfGroupFound;
                        else return objRelfGroupFound.getFromPath(pathList);
                    }

                    else
                    {
                        XmlPatternAndValue.Group objXmlPattValGroup_Find = new XmlPatternAndValue.Group();

                        objXmlPattValGroup_Find = new XmlPatternAndValue.Group();
                        objXmlPattValGroup_Find.xmlPattValPre = new XmlPatternAndValue();
                        objXmlPattValGroup_Find.xmlPattValPre.pattern = pathVal;

                        XmlPatternAndValue.Group objXmlPattValGroupFound = ValneVo.SearchList_GetFirstMatching(objXmlPattValGroup_Find, this.xmlPattValGroupListPattSorted, XmlPatternAndValue.Group.ComparePattern());

                        if (objXmlPattValGroupFound != null)
                        {
                            if (pathList.Count < 1) return objXmlPattValGroupFound;
                            else return null;
                        }

                        else return null;
                    }
                }

                

                #endregion
            }
        }

        //#####################################################################

        #endregion

        #region Enums

        public enum DataVersionType
        {
            /// <summary>
            /// Selects which side of a pair the path and lookup methods read: Pre for the first
            /// object given to setupObjRefl, Post for the second.
            /// </summary>
            Pre,
            Post
        }

        #endregion

        #region Interfaces

        /// <summary>
        /// Hooks that an inspected object can implement to shape its own node in the reflection
        /// tree.
        /// </summary>
        public interface I_ObjectReflection
        {
			/// <summary>
			/// Called at the end of generateObjectFieldList with the finished node, once all
			/// children exist.
			/// </summary>
			void correctObjectReflection(IxdeLor.ObjectReflection objReflection);
			
			/// <summary>
			/// Read by each direct ObjectField child; returning true stops XML strings in this
			/// object's fields from being parsed.
			/// </summary>
			bool dontGenerateSubForXmlField();

			/// <summary>
			/// Names of this object's fields to leave out of its node entirely, so they appear
			/// neither in the tree nor in any comparison.
			/// </summary>
			List<string> getIgnoreFieldNameList();
        }

        #endregion
    }
}
