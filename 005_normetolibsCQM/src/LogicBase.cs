/*
 * Serves as the CQM base for logic nodes, built on PrineVex.LogicBase. It hands out ids from a
 * counter that the caller owns, finds ancestors of a given type, and sends PrineVex clone calls to
 * a typed CQM clone. It also provides clear and size-reduction hooks that subclasses override.
 */
using PrineVex;
using System;
using System.Text;

namespace normeto.libs.CQM
{
    [Serializable]
    public abstract class LogicBase : PrineVex.LogicBase
    {
        /// <summary>
        /// This starts at 0
        /// </summary>
        public static long getNextId(ref long lastId)
        {
            // Uses a post-increment, so it returns the current value and then advances the
            // counter. For example, lastId 5 returns 5 and leaves 6.
            return (lastId++);
        }

        public LogicBase() : base()
        {
        }
        public LogicBase(bool setId, ref long lastId) 
        {
            // When setId is false, the id is left unset and the counter does not move.
            if(setId) this.id = getNextId(ref lastId);
        }

        #region print

        public override void print(StringBuilder sb, int tabCount)
        {
            if (sb == null) sb = new StringBuilder();
            base.print(sb, tabCount);
        }

        /// <summary>
        /// Climbs the parent chain and returns the first ancestor of type U, or default(U) if there
        /// is none. The LogicBase test runs first, so a parent that is a U but not a LogicBase
        /// still gives default(U).
        /// </summary>
        public U getNextParentOfType<U>() where U : Logic, new()
        {
            if (this.parent == null || false == (this.parent is LogicBase)) return default(U);
            else if (this.parent is U) return (U)(object)parent;
            else if (this.parent is LogicBase) return ((LogicBase)(object)this.parent).getNextParentOfType<U>();
            else return (default(U));
        }

        #endregion print

        #region clone

        /// <summary>
        /// Hands the PrineVex form on to the CQM form, so callers of either reach the subclass's clone.
        /// </summary>
        public override PrineVex.LogicBase TemplateClone(ref PrineVex.LogicBase clone, object parent, ref long lastId)
        {
            // A clone that is some other PrineVex.LogicBase goes to the base implementation. A
            // null clone or a CQM clone goes to the typed overload, and the local copy is written
            // back so the caller's ref sees any change.
            if (clone != null && !(clone is LogicBase)) return base.TemplateClone(ref clone, parent, ref lastId);
            LogicBase c = (LogicBase)clone;
            LogicBase r = this.TemplateClone(ref c, parent, ref lastId);
            clone = c;
            return r;
        }

        public virtual LogicBase TemplateClone(ref LogicBase clone, object parent, ref long lastId)
        {
            // A clone must already exist, so an override that builds the clone has to create it
            // before calling this.
            if (clone == null) { throw new Exception(); }

            this.TemplateClone(clone, parent);
            return clone;
        }

        #endregion clone

        #region clear

        public virtual void clearData_postCalculate()
        {
        }
        public virtual void clearData_postCalculateMeasureResultTotals()
        {
            // Only the totals variant clears the id. The plain postCalculate hook does nothing
            // here.
            this.id = null;
        }

        #endregion clear

        #region small

        /// <summary>
        /// Both conversions throw unless a subclass overrides them.
        /// </summary>
        public virtual void convertToSmall(LogicBase small) { throw new NotImplementedException(); }
        public virtual void convertToSmallest(PrineVex.LogicBase_Smallest small) { throw new NotImplementedException(); }

        #endregion small
    }
}
