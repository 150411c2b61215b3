/*
 * Controller whose parameterless constructor passes a NullObjectSynchronizer to the base as its
 * view, so it can be created without a real view.
 */
namespace BelnoRen.Views
{
    public class ContainerSummaryController :Valreren.ModelViewController.MVCMultiBrokerControllerBase
    {
        public ContainerSummaryController() : this(new Valreren.ModelViewController.NullObjectSynchronizer()) { }
        public ContainerSummaryController(Valreren.ModelViewController.IMVCView view) : base(view) 
        {
        }
    }
}
