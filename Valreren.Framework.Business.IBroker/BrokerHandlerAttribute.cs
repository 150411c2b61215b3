/*
 * Marks a method with one handler name, readable through HandlerName; AllowMultiple false allows
 * at most one per method.
 */
using System;

namespace Valreren.Framework.Business.IBroker
{
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
  public class BrokerHandlerAttribute : Attribute
  {
    string handlerName_ = null;
    public BrokerHandlerAttribute(string handlerName)
    {
      handlerName_ = handlerName;
    }

    public string HandlerName 
    {
      get { return handlerName_; }
    } 
  }
}
