/*
 * Decides whether an HL7 prompt answer or a patient's diagnosis codes satisfy a rule, extending
 * PrineVex.Logic with a target, a condition type and the data to test. Each constructor fills just
 * the fields one kind of test reads: a prompt for HasValue, a prompt plus target string for Equals
 * and Contains, and code ranges plus a prompt collection for diagnosis code matching. evaluate
 * first returns any cached result, then defers to a nested sub-collection if it has entries, and
 * otherwise runs the test chosen by targetDataType, target and conditionType. Any combination
 * without a branch of its own yields false.
 */
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs
{
    public class Logic : PrineVex.Logic
    {
        /// <summary>
        /// Nullable so an unset value can be told apart from a set one. The private fields are
        /// assigned only in the constructors, and the properties expose them read-only.
        /// </summary>
        private ConditionType? conditionType;
        public ConditionType? ConditionTypeProp { get { return this.conditionType; } }

        private TargetDataType? targetDataType;
        public TargetDataType? TargetDataTypeProp { get { return this.targetDataType; } }

        private Target? target;
        public Target? TargetProp { get { return this.target; } }

        private string targetValueStr;
        public string TargetValueStr { get { return this.targetValueStr; } }

        private CodeRangeCollection codeRangeColl;
        public CodeRangeCollection CodeRangeColl { get { return this.codeRangeColl; } }

        private HL7Prompt prompt;
        public HL7Prompt Prompt { get { return this.prompt; } }

        private HL7PromptCollection promptColl;
        public HL7PromptCollection PromptColl { get { return this.promptColl; } }

        /// <summary>
        /// evaluate acts on Matches only for the Diagnosis data type with Target.Code. It acts on
        /// HasValue, Equals and Contains only for Target.Value with no data type set.
        /// </summary>
        public enum ConditionType { HasValue, Equals, Contains, Matches }
        public enum TargetDataType { Diagnosis }
        public enum Target { Value, Code }

        public Logic()
        {
        }

        /// <summary>
        /// Sets only the operator, so evaluate can use this node only through a non-empty
        /// sub-collection, because its non-nested path reads target.Value and conditionType.Value,
        /// which stay unset here.
        /// </summary>
        public Logic(PrineVex.EnumTypes.LogicalOperator logicalOperator)
        {
            this.logicalOperator = logicalOperator;
        }

        /// <summary>
        /// Takes no target string, which fits HasValue. If used with Equals, a non-empty answer is
        /// compared with a null targetValueStr, and string.Equals reports false.
        /// </summary>
        public Logic(PrineVex.EnumTypes.LogicalOperator logicalOperator, Target target, ConditionType conditionType, HL7Prompt prompt)
        {
            this.logicalOperator = logicalOperator;
            this.target = target;
            this.conditionType = conditionType;
            this.prompt = prompt;
        }

        public Logic(PrineVex.EnumTypes.LogicalOperator logicalOperator, Target target, ConditionType conditionType, string targetValueStr, HL7Prompt prompt)
        {
            this.logicalOperator = logicalOperator;
            this.target = target;
            this.conditionType = conditionType;
            this.targetValueStr = targetValueStr;
            this.prompt = prompt;
        }

        /// <summary>
        /// Stores the code ranges and the prompt collection whose patWInfo supplies the problem and
        /// diagnosis lists for a Diagnosis Matches test. prompt stays null on this path.
        /// </summary>
        public Logic(PrineVex.EnumTypes.LogicalOperator logicalOperator, TargetDataType targetDataType, Target target, ConditionType conditionType, CodeRangeCollection codeRangeColl, HL7PromptCollection promptColl)
        {
            this.logicalOperator = logicalOperator;
            this.targetDataType = targetDataType;
            this.target = target;
            this.conditionType = conditionType;
            this.codeRangeColl = codeRangeColl;
            this.promptColl = promptColl;
        }

        public override bool evaluate()
        {
            // Every return path below assigns result, so after the first call the answer is fixed.
            // Later changes to the prompt value or the patient lists go unseen unless result is
            // set back to null.
            if (result != null) { return (bool)result; }
            // nested
            if (subColl != null && ValneVo.NotNullOrEmpty(subColl.list))
            {
                // A sub-collection with entries overrides this node's own target and condition,
                // which are then never checked.
                result = subColl.evaluate();
                return (bool)result;
            }
            // Non-Nested
            if (targetDataType == null)
            {
                if (target.Value.Equals(Target.Value))
                {
                    if (conditionType.Value.Equals(ConditionType.HasValue))
                    {
                        // A null answer fails every Value condition. A string answer passes
                        // HasValue when non-empty, and a List<FieldWrapper> passes when at least
                        // one field has a non-empty value, so fields "", null, "x" give true.
                        if (prompt.value == null) { result = false; return (bool)result; }

                        if (prompt.value is string)
                        {
                            result = !string.IsNullOrEmpty((string)prompt.value);
                            return (bool)result;
                        }
                        else if (prompt.value is List<FieldWrapper>)
                        {
                            List<FieldWrapper> list = (List<FieldWrapper>)prompt.value;
                            if (!ValneVo.NotNullOrEmpty(list)) { result = false; return (bool)result; }
                            foreach (FieldWrapper f in list)
                            {
                                if (string.IsNullOrEmpty(f.value)) { continue; }
                                result = true; return (bool)result;
                            }
                            result = false; return (bool)result;
                        }
                    }
                    else if (conditionType.Value.Equals(ConditionType.Equals))
                    {
                        if (prompt.value == null) { result = false; return (bool)result; }

                        if (prompt.value is string)
                        {
                            // string.Equals compares ordinally and case-sensitively, so answer
                            // "Yes" against target "yes" is false. An empty answer fails before
                            // the comparison, even if targetValueStr is empty too.
                            string s = (string)prompt.value;
                            if (string.IsNullOrEmpty(s)) { result = false; return (bool)result; }
                            result = string.Equals(s, targetValueStr);
                            return (bool)result;
                        }
                        else if (prompt.value is List<FieldWrapper>)
                        {
                            // For a field list, one field exactly equal to targetValueStr is
                            // enough; empty fields are skipped.
                            List<FieldWrapper> list = (List<FieldWrapper>)prompt.value;
                            if (!ValneVo.NotNullOrEmpty(list)) { result = false; return (bool)result; }
                            foreach (FieldWrapper f in list)
                            {
                                if (string.IsNullOrEmpty(f.value)) { continue; }
                                if (!string.Equals(f.value, targetValueStr)) { continue; }
                                result = true; return (bool)result;
                            }
                            result = false; return (bool)result;
                        }
                    }
                    else if (conditionType.Value.Equals(ConditionType.Contains))
                    {
                        if (prompt.value == null) { result = false; return (bool)result; }

                        if (prompt.value is string)
                        {
                            string s = (string)prompt.value;
                            if (string.IsNullOrEmpty(s)) { result = false; return (bool)result; }
                            // Both the answer and targetValueStr go through the same
                            // NORMETOString.ToUpper call. A difference only in letter case
                            // therefore does not block a match.
                            string sUpper = NORMETOString.ToUpper(s);
                            string targetValueStrUpper = NORMETOString.ToUpper(targetValueStr);
                            result = sUpper.Contains(targetValueStrUpper);
                            return (bool)result;
                        }
                        else if (prompt.value is List<FieldWrapper>)
                        {
                            List<FieldWrapper> list = (List<FieldWrapper>)prompt.value;
                            if (!ValneVo.NotNullOrEmpty(list)) { result = false; return (bool)result; }
                            foreach (FieldWrapper f in list)
                            {
                                if (string.IsNullOrEmpty(f.value)) { continue; }
                                // Each non-empty field is upper-cased and searched for the
                                // upper-cased target, and the first field that contains it makes
                                // the result true.
                                string sUpper = NORMETOString.ToUpper(f.value);
                                string targetValueStrUpper = NORMETOString.ToUpper(targetValueStr);
                                if (!sUpper.Contains(targetValueStrUpper)) { continue; }
                                result = true; return (bool)result;
                            }
                            result = false; return (bool)result;
                        }
                    }
                }
            }
            else if (targetDataType.Value.Equals(TargetDataType.Diagnosis))
            {
                // this code will pop on first diagnosis code match to range (OR logic, not AND)
                if (target.Value.Equals(Target.Code))
                {
                    if (conditionType.Value.Equals(ConditionType.Matches))
                    {
                        // The match runs only when patWInfo exists and at least one of
                        // probListCont and mcDiagListCont has entries; otherwise the result is
                        // false at once.
                        if (
                            promptColl.patWInfo != null &&
                            (NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(promptColl.patWInfo.probListCont) || NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(promptColl.patWInfo.mcDiagListCont))
                          )
                        {
                            if (NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(promptColl.patWInfo.probListCont))
                            {
                                foreach (problemWrapper pw in promptColl.patWInfo.probListCont.list)
                                {
                                    // Entries without a problem, a code or a non-empty code string
                                    // are skipped. Each remaining code is copied into a Code with
                                    // no code class and checked against codeRangeColl by
                                    // CodeRangeCollection.codeInRange.
                                    if (pw.Problem == null || pw.Problem.code == null || string.IsNullOrEmpty(pw.Problem.code.Code)) { continue; }
                                    Code c = new Code(code: pw.Problem.code.Code, description: pw.Problem.code.Text, codeClass: null, codeSystem: pw.Problem.code.CodingSystem);
                                    if (!CodeRangeCollection.codeInRange(codeRangeColl, targetCode: c)) { continue; }
                                    result = true; return (bool)result;
                                }
                            }
                            // The diagnosis list is searched only when no problem-list code fell
                            // in range.
                            if (NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(promptColl.patWInfo.mcDiagListCont))
                            {
                                foreach (problemWrapper pw in promptColl.patWInfo.mcDiagListCont.list)
                                {
                                    if (pw.Problem == null || pw.Problem.code == null || string.IsNullOrEmpty(pw.Problem.code.Code)) { continue; }
                                    Code c = new Code(code: pw.Problem.code.Code, description: pw.Problem.code.Text, codeClass: null, codeSystem: pw.Problem.code.CodingSystem);
                                    if (!CodeRangeCollection.codeInRange(codeRangeColl, targetCode: c)) { continue; }
                                    result = true; return (bool)result;
                                }
                            }
                        }
                        else { result = false; return (bool)result; }
                    }
                }
            }
            // Reached when prompt.value is neither a string nor a List<FieldWrapper>, when the
            // target and condition pair has no branch, or when a diagnosis match finds no code in
            // range.
            result = false;
            return (bool)result;
        }
    }
}
