/*
 * Shared state and helpers for logic nodes: an optional id, a parent link, an operator, a cached
 * result and a debug number. print writes an indented text dump, and the clone helpers copy this
 * state onto another instance, with TemplateClone attaching the copy to a new parent.
 * getNextParentOfType climbs the parent chain, and CompareId supplies one cached comparer that
 * orders nodes by id.
 */
using System;
using System.Collections.Generic; 
using System.Text;

using normeto.opti.utilities;

namespace PrineVex {
	[Serializable]
	public abstract partial class LogicBase {
		public long? id;
		/// <summary>
		/// Can hold any object; getNextParentOfType and the walks in Logic stop climbing at the
		/// first parent that is not of their type.
		/// </summary>
		public object parent;
		public bool ignore_getValuesFromParent;
		public EnumTypes.LogicalOperator? logicalOperator;//this is what operator is used between the previous operator and this one...
		public bool? result;
		public int debugId;
		
		[NonSerialized]
		private static IComparer<LogicBase> IdComparer;

		public LogicBase(){}

		/// <summary>
		/// Each line is indented with tabCount tabs; type and result always appear, while id,
		/// debugId, the flag and the operator appear only when set.
		/// </summary>
		public virtual void print(StringBuilder sb, int tabCount){
			if (sb == null) { sb = new StringBuilder(); }
			sb.Append(NORMETOString.repeat("\t", tabCount)).Append(this.GetType().ToString()).Append(Environment.NewLine);
			sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", result: ").Append((this.result.HasValue ? this.result.Value.ToString() : "null")).Append(Environment.NewLine);
			if (this.id.HasValue) { sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", id: ").Append(this.id.Value).Append(Environment.NewLine); }
			if (debugId > 0) { sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", debugId: ").Append(debugId).Append(Environment.NewLine); }
			if (ignore_getValuesFromParent) { sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", ignore_getValuesFromParent: ").Append(ignore_getValuesFromParent).Append(Environment.NewLine); }
			if (this.logicalOperator.HasValue) { sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", logicalOperator: ").Append(MeldeVo.GetEnumDescription(this.logicalOperator.Value)).Append(Environment.NewLine); }
		}

		/// <summary>
		/// Copies parent, the flag, the operator and debugId, but not id or result.
		/// </summary>
		protected virtual void baseClone(object clone){
			if (clone == null || !(clone is LogicBase)) { throw new Exception(); }

			LogicBase c = (LogicBase) clone;
			c.parent = this.parent;
			c.ignore_getValuesFromParent = this.ignore_getValuesFromParent;
			c.logicalOperator = this.logicalOperator;
			c.debugId = debugId;
		}
		
		public void TemplateClone(LogicBase clone, object parent, ref long lastId){
			if (clone == null) { throw new Exception(); }

			this.TemplateClone(clone, parent);
		}
		/// <summary>
		/// Unlike baseClone, this attaches the clone to the given parent instead of this node's
		/// parent.
		/// </summary>
		public virtual void TemplateClone(LogicBase clone, object parent){
			if (clone == null) { throw new Exception(); }

			clone.parent = parent;
			clone.ignore_getValuesFromParent = this.ignore_getValuesFromParent;
			clone.logicalOperator = this.logicalOperator;
			clone.debugId = debugId;
		}

		/// <summary>
		/// Passes a null clone, and the base overload below throws on null, so this only succeeds
		/// when a subclass override creates the clone.
		/// </summary>
		public LogicBase TemplateClone(object parent, ref long lastId){
			LogicBase clone = null;
			return this.TemplateClone(ref clone, parent, ref lastId);
		}

		/// <summary>
		/// Subclasses create the clone when none is given; the base only fills one it is handed.
		/// </summary>
		public virtual LogicBase TemplateClone(ref LogicBase clone, object parent, ref long lastId){
			if (clone == null) { throw new Exception(); }

			this.TemplateClone(clone, parent);
			return clone;
		}

		/// <summary>
		/// Returns the nearest ancestor that is a Logic, skipping parents that are only LogicBase;
		/// returns null when the chain reaches null or an object that is not a LogicBase.
		/// </summary>
		public Logic getNextParentOfType() {
			if (this.parent == null || !(this.parent is LogicBase)) { return null; }
			else if (this.parent is Logic) { return (Logic) this.parent; }
			else if (this.parent is LogicBase) { return ((LogicBase) parent).getNextParentOfType(); }
			else { return null; }
		}
		
		/// <summary>
		/// Creates the comparer on the first call and returns that same instance on every later
		/// call.
		/// </summary>
		public static IComparer<LogicBase> CompareId() {
			if (LogicBase.IdComparer == null) {
				LogicBase.IdComparer = new ComparerClasses.CompareId();
			}
			
			return LogicBase.IdComparer;
		}
		
		public class ComparerClasses {
			public ComparerClasses(){}

			public class CompareId:IComparer<LogicBase> {
				public int Compare(LogicBase a, LogicBase b) {
					return CompareId.CompareStatic(a, b);
				}
				/// <summary>
				/// Nodes without an id sort before nodes with one, and two id-less nodes compare
				/// equal; for example, a.id null and b.id 5 gives -1. When both have ids, they are
				/// compared through NORMETOInt64.CompareNormal().
				/// </summary>
				public static int CompareStatic(LogicBase a, LogicBase b) {		
					if (!a.id.HasValue) {
						if (!b.id.HasValue) { return 0; }
						else { return -1; }
					}
					else {
						if (!b.id.HasValue) { return 1; }
						else { return NORMETOInt64.CompareNormal().Compare(a.id.Value, b.id.Value); }
					}
				}
			}
		}
	}
}
