/*
 * Represents an operand of type T that is either a fixed constant or a named variable. A
 * variable's value is fetched on every read by raising OperandNeeded with its name and an operand
 * type derived from T.
 */
using System;
using Valreren.Domain.TechnicalServices.ActionsGeneral;

namespace Valreren.Domain.TechnicalServices.ActionsServer
{
    public abstract class ActionOperand<T>
    {
        public T Value
        {
            get
            {
                // Variable values are never cached. If no handler sets Value and T is a value
                // type, casting null throws.
                if (!IsConstant)
                {
                    SetActionOperandEventArgs parameter = new SetActionOperandEventArgs(VarName, GetEnumType());
                    OnOperandNeeded(parameter);
                    return (T)parameter.Value;
                }
                else return m_Value;
            }
            // For a variable operand the getter ignores the stored value.
            set { m_Value = value; }
        }

        private T m_Value;

        public bool IsConstant { get; set; }

        public string VarName { get; set; }

        protected ActionOperand(T constValue)
        {
            IsConstant = true;
            m_Value = constValue;
            VarName = "";
        }

        protected ActionOperand(string varName)
        {
            IsConstant = false;
            m_Value = default(T);
            VarName = varName;
        }

        /// <summary>
        /// string maps to String, bool to Boolean, int to Numeric, and any other T to Undefined.
        /// </summary>
        OperandTypeEnum GetEnumType()
        {
           OperandTypeEnum Result = OperandTypeEnum.Undefined; 
            if(typeof(T) == typeof(string))
            {
               Result = OperandTypeEnum.String;
            }
           if (typeof(T) == typeof(bool))
           {
              Result = OperandTypeEnum.Boolean;
           }
           if (typeof(T) == typeof(int))
           {
              Result = OperandTypeEnum.Numeric;
           }
           if (typeof(T) == typeof(int))
           {
              Result = OperandTypeEnum.Numeric;
           }
           return Result;
        }
                
        public event EventHandler<SetActionOperandEventArgs> OperandNeeded;
        protected void OnOperandNeeded(SetActionOperandEventArgs args)
        {
            if (OperandNeeded != null) OperandNeeded(this, args);
        }
    }
}
