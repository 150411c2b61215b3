/*
 * Evaluates one condition row as a logical AND of up to four optional parts, in order: two nested
 * subconditions, a numeric comparison and a boolean variable test. The first part that fails makes
 * the result false. Variable values are not held here; they are requested through OperandNeeded,
 * whose handlers fill in the event args, and nested conditions forward their requests to the same
 * handlers. A row with no part set evaluates to false, because Result starts false.
 */
using System;
using Valreren.Domain.TechnicalServices.ActionsGeneral;

namespace Valreren.Domain.TechnicalServices.ActionsServer
{
    public class ActionCondition
    {
        private ConditionsDataSet.ConditionsRow m_ConditionsRow;

        public ActionCondition(ConditionsDataSet.ConditionsRow conditionsRow)
        {
            m_ConditionsRow = conditionsRow;
        }

        public event EventHandler<SetActionOperandEventArgs> OperandNeeded;
        protected void OnOperandNeeded(object sender, SetActionOperandEventArgs args)
        {
            if (OperandNeeded != null) OperandNeeded(sender, args);
        }

        public bool Evaluate()
        {
            bool Result = false;
            if (!m_ConditionsRow.IsSubcondition1RefNull())
            {
                // The reference is used as a row position within this row's own table.
                ConditionsDataSet.ConditionsRow subcondition1 = m_ConditionsRow.Table.Rows[m_ConditionsRow.Subcondition1Ref] as ConditionsDataSet.ConditionsRow;
                ActionCondition actonCondition = new ActionCondition(subcondition1);
                // Forwarding the handler lets operand requests from any nesting depth reach this
                // condition's subscribers, and detaching it afterwards leaves the child unlinked.
                actonCondition.OperandNeeded += OnOperandNeeded;
                Result = actonCondition.Evaluate();
                actonCondition.OperandNeeded -= OnOperandNeeded;
                if (!Result) return false; 
            }

            // If subcondition 2 is set and evaluates false, then there is no need to continue
            if (!m_ConditionsRow.IsSubcondition2RefNull())
            {
                ConditionsDataSet.ConditionsRow subcondition2 = m_ConditionsRow.Table.Rows[m_ConditionsRow.Subcondition2Ref] as ConditionsDataSet.ConditionsRow;
                ActionCondition actonCondition = new ActionCondition(subcondition2);
                actonCondition.OperandNeeded += OnOperandNeeded;
                Result = actonCondition.Evaluate();
                actonCondition.OperandNeeded -= OnOperandNeeded;
                if (!Result) return false; 
            }

            // If num comparison is set and evaluates false, then there is no need to continue
            if (!m_ConditionsRow.IsNumComparisonRefNull())
            {
                //Evaluate
                // do this only if
                // operand 1 and 2 exist
                // operator exists
                // operator is either = or <>
                // operand 1 is not constant
                // operand 2 is constant

                if (m_ConditionsRow.NumComparisonsRow.IsOperand1RefNull()) return false;
                if (m_ConditionsRow.NumComparisonsRow.IsOperand2RefNull()) return false;
                if (m_ConditionsRow.NumComparisonsRow.IsOperatorRefNull()) return false;
                if (!(
                    m_ConditionsRow.NumComparisonsRow.NumCompOperatorsRow.Description.Equals(ActionOperatorTags.Equals.ToString()) ||
                    m_ConditionsRow.NumComparisonsRow.NumCompOperatorsRow.Description.Equals(ActionOperatorTags.NotEqual.ToString()))
                   ) return false;
                // Only a variable operand 1 against a constant operand 2 is compared, and any
                // other shape makes the whole condition false.
                if (m_ConditionsRow.NumComparisonsRow.NumOperandsRowByFK_NumOperands_NumComparisons.IsConst) return false;
                if (!m_ConditionsRow.NumComparisonsRow.NumOperandsRowByFK_NumOperands_NumComparisons1.IsConst) return false;

                string varName = m_ConditionsRow.NumComparisonsRow.NumOperandsRowByFK_NumOperands_NumComparisons.VarName;
                SetActionOperandEventArgs operand = new SetActionOperandEventArgs(varName, OperandTypeEnum.Numeric);
                // The handler is expected to write the variable's value into operand, which is
                // then read as NumValue.
                OnOperandNeeded(this, operand);

                // The constant is cast to int, so only its integer part is compared.
                int num = (int)m_ConditionsRow.NumComparisonsRow.NumOperandsRowByFK_NumOperands_NumComparisons1.ConstValue;

                if (m_ConditionsRow.NumComparisonsRow.NumCompOperatorsRow.Description.Equals(ActionOperatorTags.Equals.ToString()))
                {
                    Result = (operand.NumValue == num);
                }
                else
                {
                    // Only NotEqual reaches here. For example, a variable value of 5 against a
                    // constant of 5 gives false and ends evaluation.
                    Result = !(operand.NumValue == num);
                }
                if (!Result) return false;
            }
                  
            // Runs only when an operator and a non-blank variable name are both set; otherwise
            // Result keeps the value from the earlier parts.
            if (
                    !(m_ConditionsRow.IsBoolOperatorRefNull() || m_ConditionsRow.IsVarNameNull()) &&
                    !m_ConditionsRow.VarName.Trim().Equals(string.Empty)
                )
            {
                string varName = m_ConditionsRow.VarName;
                SetActionOperandEventArgs operand = new SetActionOperandEventArgs(varName, OperandTypeEnum.Boolean);
                OnOperandNeeded(this, operand);

                // must not continue if value is not set for this operand
                if (operand.Value == null) return false;

                // IsFalse inverts the supplied value, and any other operator uses it as is.
                if (m_ConditionsRow.BoolOperatorsRow.Description.Equals(ActionOperatorTags.IsFalse.ToString()))
                {
                    Result = !operand.BoolValue;
                }
                else Result = operand.BoolValue;
                
                if (!Result) return false;
            }

            return Result;
        }
    }
}
