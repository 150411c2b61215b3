namespace Valreren.Business
{
    /// <summary>
    /// Persistence hooks that a broker calls on each of its business objects around saving and
    /// loading.
    /// </summary>
    public interface IBusinessObjectBase
    {
        void BeforePersist();
        void AfterPersist();
        void BeforeLoad();
        void AfterLoad();
    }
}
