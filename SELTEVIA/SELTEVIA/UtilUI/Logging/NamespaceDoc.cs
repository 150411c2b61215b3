namespace SELTEVIA.UtilUI.Logging {
    /// <summary>
    /// Contains application log writing classes.
    /// </summary>
    class NamespaceDoc {
    }
}
