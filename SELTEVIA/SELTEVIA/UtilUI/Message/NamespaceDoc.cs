namespace SELTEVIA.UtilUI.Message {
  /// <summary>
  /// Contains message related classes.
  /// </summary>
  class NamespaceDoc {
  }
}
