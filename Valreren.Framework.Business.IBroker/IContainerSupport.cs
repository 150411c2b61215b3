namespace Valreren.Framework.Business.IBroker
{
  /// <summary>
  /// Tells which container actions a given controller supports
  /// </summary>
  public interface IContainerSupport
  {
    /// <summary>
    /// Lets callers check an action against a controller name before building a command.
    /// </summary>
    bool Supports(string controllerName, ContainerAction whichAction);
  }
}
