/*
 * Abstract tree node for boolean logic: each Logic keeps its children in subColl and links upward
 * through the inherited parent field. resetResults clears cached results down the whole tree, and
 * getValuesFromParent climbs the parent chain so that a child without an operator takes one from
 * the nearest ancestor that has it.
 */
using System;
using normeto.opti.utilities;

namespace PrineVex {
	[Serializable]
	public abstract class Logic:LogicBase {
		public LogicCollection subColl;
		
		public Logic():base(){
			this.subColl = new LogicCollection();
		}

        protected void baseClone(Logic clone){
			if (clone == null) { throw new Exception(); }
			
			clone.parent = this.parent;
			clone.logicalOperator = this.logicalOperator;
			// Only the reference is copied, so the clone and this node share one LogicCollection
			// and its child list.
			clone.subColl = this.subColl;
		}
		
		public virtual void resetResults(){
			this.result = null;
			this.resetResults2();
			if (ValneVo.NotNullOrEmpty(this.subColl.list)){
				foreach (Logic sub in this.subColl.list) {
					sub.resetResults();
				}
			}
		}
		
		protected virtual void resetResults2() {
			// do nothing...
		}
		
		/// <summary>
		/// LogicCollection.evaluate reads result rather than this return value, so an override must
		/// set result.
		/// </summary>
		public virtual bool evaluate() {
			return false;
		}
		
		public void getValuesFromParent() {
			if (this.parent == null || !(this.parent is Logic)) { return; }
			
			Logic parLogic = (Logic) this.parent;
			parLogic.getValuesFromParent2(this);
		}
		
		protected virtual void getValuesFromParent2(Logic child) {
			if (child == null) { throw new Exception(); }

			if (this.logicalOperator.HasValue && !child.logicalOperator.HasValue) { child.logicalOperator = this.logicalOperator; }
			this.getValuesFromParent3(child);

			// At the top of the Logic chain the child must have an operator by now; otherwise this
			// throws.
			if (this.parent == null || !(this.parent is Logic)) {
				if (!child.logicalOperator.HasValue) { throw new Exception(); }
			}
			else {
				((Logic) this.parent).getValuesFromParent2(child);
			}
		}

		protected virtual void getValuesFromParent3(Logic child) {
			// do nothing
		}
		
		public bool isSubOfParent(Logic targetParent) {
			if (targetParent == null) { throw new Exception(); }

			if (this.parent == null || !(this.parent is Logic)) { return false; }
			else if (ReferenceEquals(targetParent, this.parent)) { return true; }
			else { return ((Logic) this.parent).isSubOfParent(targetParent); }
		}
	}
}
