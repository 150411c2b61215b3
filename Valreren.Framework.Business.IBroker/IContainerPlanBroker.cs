using ContainerPlanModel;

namespace Valreren.Framework.Business.IBroker
{
	/// <summary>
	/// Summary description for IContainerPlanBroker
	/// </summary>
	public interface IContainerPlanBroker
	{
        /// <summary>
        /// The whole plan moves as one object in each direction. There is no partial update.
        /// </summary>
        ContainerPlan GetContainerPlan();
        void StoreContainerPlan(ContainerPlan plan);
  }
}
