/*
 * Castle DynamicProxy interceptor that lets qualifying calls on a business object bump its
 * TransactionNo, run, and then raise PropagateChanges with a serial-numbered
 * PropagateChangesEventArgs. Intercept passes each call through a fixed chain of checks, and any
 * call that fails one simply proceeds. A counter guarded by m_Sync lets callers pause qualifying
 * calls; Intercept polls until the counter is zero.
 */
using System;
using Castle.DynamicProxy;
using Valreren.Framework.Business.Interfaces;
using System.Reflection;
using Valreren.Utilities.Reflection;
using Valreren.Framework.Utilities;
using System.Threading;
using Valreren.Utilities.Logging;

namespace Valreren.Interceptors
{
	[Serializable]
	public class PropagateBrokerChangesInterceptor
		: CastleInterceptorBase
	{
		[NonSerialized()]
		private EventHandler<PropagateChangesEventArgs> propagateChangesEvent_;

		private object m_Sync = null;
		/// <summary>
		/// Nesting depth of GloballySuspendUpdating calls; qualifying calls wait while it is
		/// positive.
		/// </summary>
		private int m_BlockCount = 0;

		protected PropagateBrokerChangesInterceptor()
		{
			m_Sync = new object();
		}

		public static PropagateBrokerChangesInterceptor Instance
		{
			get
			{
				// instance_ belongs to the base class and may hold another interceptor type, so
				// the cast check below replaces it rather than returning null.
				CastleInterceptorBase.instance_ = CastleInterceptorBase.instance_ ?? new PropagateBrokerChangesInterceptor();
				if (null == (CastleInterceptorBase.instance_ as PropagateBrokerChangesInterceptor))
				{
					Console.WriteLine(" * * * * Re-creating instance_ as = new PropagateBrokerChangesInterceptor(); to avoid System.NullReferenceException");
					CastleInterceptorBase.instance_ = new PropagateBrokerChangesInterceptor();
				}
				return CastleInterceptorBase.instance_ as PropagateBrokerChangesInterceptor;
			}
		}


		protected virtual void OnPropagateChanges(PropagateChangesEventArgs e)
		{
			if (propagateChangesEvent_ != null)
				propagateChangesEvent_(this, e);
		}

		public virtual event EventHandler<PropagateChangesEventArgs> PropagateChanges
		{
			add { propagateChangesEvent_ += value; }
			remove { propagateChangesEvent_ -= value; }
		}

		private bool IsBusinessObject(object o)
		{
			return o is IBusinessObject;
		}

		/// <summary>
		/// Casts without a null check, so Intercept calls it only after IsBusinessObject has
		/// passed.
		/// </summary>
		private bool IsSuspened(object o)
		{
			return (o as IBusinessObject).InterceptionIsSuspended;
		}

		private bool MethodIsGetProperty(MethodInfo methodInfo)
		{
			return ReflectionHelper.MethodIsGetter(methodInfo);
		}

		private bool MethodIsSetProperty(MethodInfo methodInfo)
		{
			return ReflectionHelper.MethodIsSetter(methodInfo);
		}

		private bool PropertyIsToChangeValue(IInvocation invocation)
		{
			object oldValue = GetPropertyValue(invocation);
			return ValuesDiffer(oldValue, invocation.Arguments[0]);
		}

		/// <summary>
		/// Qualifies if the primary interface carries PropagateAttribute and declares the invoked
		/// method, or else the target method itself carries it; IgnoreUpdateAttribute on the target
		/// method then vetoes either case.
		/// </summary>
		private bool AttributesAreRight(IInvocation invocation)
		{
			bool result = false;
			Type concreteType = invocation.InvocationTarget.GetType().BaseType;
			PropagateAttribute att = null;
			IgnoreUpdateAttribute iuAtt = null;
			MethodInfo methodDefinedByInterface = null;
			Type primaryInterfaceType = (invocation.InvocationTarget as IBusinessObject).PrimaryInterfaceType;
			if (primaryInterfaceType != null)
			{
				if (ReflectionHelper.InterfaceHasAttribute<PropagateAttribute>(primaryInterfaceType, ref att))
				{
					if (ReflectionHelper.InterfaceDefinesMethod(primaryInterfaceType, invocation.Method, ref methodDefinedByInterface))
						result = methodDefinedByInterface != null;
				}
			}
			if (!result)
			{
				if (ReflectionHelper.MemberHasAttribute<PropagateAttribute>(invocation.MethodInvocationTarget, ref att))
					result = true;
			}
			if (result)
				result = !ReflectionHelper.MemberHasAttribute<IgnoreUpdateAttribute> (invocation.MethodInvocationTarget, ref iuAtt);
			return result;
		}

		public void GloballySuspendUpdating()
		{
			lock (m_Sync) { m_BlockCount++; }
		}
		public void GloballyResumeUpdating()
		{
			// Clamped at zero so an unmatched resume cannot cancel out a later suspend.
			lock (m_Sync) { if (m_BlockCount > 0) m_BlockCount--; }
		}

		public override void Intercept(IInvocation invocation)
		{
			bool doIt = true;
			if (doIt) doIt = IsBusinessObject(invocation.InvocationTarget);
			if (doIt) doIt = !IsSuspened(invocation.InvocationTarget);
			if (doIt) doIt = !MethodIsGetProperty(invocation.Method);
			// A setter qualifies only when the new argument differs from the current value, so
			// assigning the same value raises no event.
			if (doIt) if (MethodIsSetProperty(invocation.Method)) doIt = PropertyIsToChangeValue(invocation);
			if (doIt) doIt = AttributesAreRight(invocation);
			if (doIt)
			{
				// check lock
				while (Thread.VolatileRead(ref m_BlockCount) > 0)
					Thread.Sleep(10);

				// TransactionNo is raised before Proceed so the event below carries this call's
				// number as TransactSerial.
				IBusinessObject ibo = invocation.InvocationTarget as IBusinessObject;
				ibo.TransactionNo++;
				invocation.Proceed();
				// Built after Proceed, so handlers see the object's state after the call.
				PropagateChangesEventArgs e = new PropagateChangesEventArgs(invocation.InvocationTarget as IBusinessObject, invocation.Method, invocation.Arguments);
				e.SetNextSerialCreated();
				e.TransactSerial = ibo.TransactionNo;
				OnPropagateChanges(e);
			}
			else
			{
				// Non-qualifying calls, including every getter, run unchanged and raise nothing.
				invocation.Proceed();
			}
		}
	}
}
