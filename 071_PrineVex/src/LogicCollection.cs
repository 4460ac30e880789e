/*
 * Ordered list of Logic children that evaluate folds into one boolean. Each child's
 * logicalOperator tells how it joins the item before it. Runs joined by OR gather in
 * boolList_current and collapse to one value, which lands in boolList_secondMaster alongside
 * standalone AND terms. The result is the AND of that list.
 */
using System;
using System.Collections.Generic; 

using normeto.opti.utilities;

namespace PrineVex {
	[Serializable]
	public class LogicCollection {
		public List<Logic> list;
		
		public LogicCollection(){
			this.list = new List<Logic>();
		}

		public static bool NotNullOrEmpty(LogicCollection logicColl){
			return (logicColl != null && ValneVo.NotNullOrEmpty(logicColl.list));
		}
		
		public virtual bool evaluate() {
			// An empty list, a missing operator, a result still unset after evaluate, or an
			// unknown operator each throw.
			if (!ValneVo.NotNullOrEmpty(this.list)) { throw new Exception(); }

			List<bool> boolList_secondMaster = null;
			List<bool> boolList_current = null;
			for (int i = 0; i < this.list.Count; i++) {				
				Logic current = this.list[i];
				if (!current.logicalOperator.HasValue) { throw new Exception(); }
				
				if (!current.result.HasValue) {
					// Only nodes without a cached result are evaluated, so results persist until
					// resetResults clears them.
					current.evaluate();
				}
				if (!current.result.HasValue) { throw new Exception(); }
				
				if (current.logicalOperator.Value.Equals(EnumTypes.LogicalOperator.AND) || current.logicalOperator.Value.Equals(EnumTypes.LogicalOperator.AND_NOT)) {
					bool and = false;
					if (current.logicalOperator.Value.Equals(EnumTypes.LogicalOperator.AND)) {
						and = current.result.Value;
					}
					else {
						and = !current.result.Value;
					}
					
					// An AND term followed by OR becomes the first member of that OR group; for
					// example, A(AND)=true, B(OR)=false, C(AND)=false gives (true OR false) AND
					// false = false.
					if ((i + 1) < this.list.Count && this.list[i + 1].logicalOperator.Value.Equals(EnumTypes.LogicalOperator.OR)) {
						ValneVo.Add(ref boolList_current, and);
					}
					else {
						ValneVo.Add(ref boolList_secondMaster, and);
					}
				}
				else if (current.logicalOperator.Value.Equals(EnumTypes.LogicalOperator.OR) || current.logicalOperator.Value.Equals(EnumTypes.LogicalOperator.OR_NOT)) {
					if (current.logicalOperator.Value.Equals(EnumTypes.LogicalOperator.OR)) {
						ValneVo.Add(ref boolList_current, current.result.Value);
					}
					else {
						ValneVo.Add(ref boolList_current, !current.result.Value);
					}
				}
				else { throw new Exception(); }

				if (ValneVo.NotNullOrEmpty(boolList_current)) {
					// An OR group closes when the next item starts with AND or AND_NOT or when the
					// list ends; it collapses to true if any member is true.
					if ((i + 1) < this.list.Count 
						 && (this.list[i + 1].logicalOperator.Value.Equals(EnumTypes.LogicalOperator.AND) || this.list[i + 1].logicalOperator.Value.Equals(EnumTypes.LogicalOperator.AND_NOT)) 
					   ) {
						bool or = false;
						foreach (bool bol in boolList_current) {
							if (bol) {
								or = true;
								break;
							}
						}
						ValneVo.Add(ref boolList_secondMaster, or);
						boolList_current = null;
					}
					else if (i == ValneVo.getCount(this.list) - 1) {
						bool or = false;
						foreach (bool bol in boolList_current) {
							if (bol) {
								or = true;
								break;
							}
						}
						ValneVo.Add(ref boolList_secondMaster, or);
						boolList_current = null;
					}
					else {
						//do nothing
					}
				}
			}
			
			if (!ValneVo.NotNullOrEmpty(boolList_secondMaster)) { throw new Exception(); }
			
			// Every child was already evaluated in the loop; this step only ANDs the collected
			// values, stopping at the first false.
			foreach (bool bol in boolList_secondMaster) {
				if (!bol) {
					return false;
				}
			}
			
			// if it gets here...
			return true;
		}
	}
}
