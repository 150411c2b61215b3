/*
 * Holds one named operand value whose accepted kind is fixed at construction: the constructor
 * seeds a default for that kind, the Value setter checks each new value against it and throws
 * OperandException on a mismatch, and the typed getters read it back by cast or conversion.
 */
using System;
using ValrerenTimeHandling;

namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
	public class SetActionOperandEventArgs : EventArgs
	{
		private Object m_Value;
        public String m_OperandName;
		public OperandTypeEnum m_DesiredType;

		public SetActionOperandEventArgs(string name, OperandTypeEnum desiredType)
		{
			switch (desiredType)
			{
				case OperandTypeEnum.Boolean:
					m_Value = false;
					break;
				case OperandTypeEnum.Numeric:
					m_Value = 0;
					break;
				case OperandTypeEnum.DateTime:
                    m_Value = ValrerenTime.UtcNow;
					break;
				case OperandTypeEnum.String:

					m_Value = "";
					break;
				default:
					m_Value = null;
					break;
			}
            m_OperandName = name;
			m_DesiredType = desiredType;
		}

		private void CheckType(Object target)
		{
			Boolean typeCorrect = false;

			try
			{
				// With Undefined no case matches, typeCorrect stays false, and every set throws.
				switch (m_DesiredType)
				{
					case OperandTypeEnum.Boolean:
						typeCorrect = (target is Boolean);
						break;
					case OperandTypeEnum.Numeric:
						// Any of these boxed kinds is accepted, and NumValue and NumValue_Double
						// convert from each of them.
						typeCorrect = ((target is int) || (target is double) ||
									   (target is float) || (target is short) ||
                                       (target is byte) || (target is long));
						break;
					case OperandTypeEnum.DateTime:
						typeCorrect = (target is DateTime);
						break;
					case OperandTypeEnum.String:
						typeCorrect = (target is String);
						break;
				}
			}
				catch (Exception)
			{

				typeCorrect = false;
			}
			if (!typeCorrect)
				throw new OperandException();
		}

		public Object Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				// The check comes first, so a rejected value leaves the old one in place.
				CheckType(value);
				m_Value = value;
			}
		}

		public bool BoolValue
		{
			get
			{
				return (bool)m_Value;
			}
		}

		public int NumValue
		{
			get
			{
				// Convert.ToInt32 rounds a boxed double to the nearest even integer, so 2.5 gives
				// 2 and 3.5 gives 4.
				return Convert.ToInt32(m_Value);
			}
		}

		public double NumValue_Double
		{
			get
			{
				return Convert.ToDouble(m_Value);
			}
		}

		public DateTime DateTimeValue
		{
			get
			{
				return (DateTime)m_Value;
			}
		}

		public String StringValue
		{
			get
			{
				// Under Undefined the value is null until set, so this throws
				// NullReferenceException.
				return m_Value.ToString();
			}
		}
	}

    public class OperandException : Exception
    {
        public OperandException()
        {
        }
    }
}
