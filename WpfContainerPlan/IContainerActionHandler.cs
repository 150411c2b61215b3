/*
 * Contract for acting on containers picked in the plan: it takes the target containers with a base
 * popup menu, tracks which container is selected, and raises a selection event.
 */
using System.Collections.Generic;
using DevExpress.XtraBars;
using Valreren.Framework.Business.Interfaces;

namespace WpfContainerPlan
{
    public interface IContainerActionHandler
    {
        void HandleContainerAction(List<IReeferContainer> targetContainers, PopupMenu baseMenu);

        void NoteContainerSelected(IReeferContainer selectedContainer, object whereSelected);

        IReeferContainer WhichContainerIsSelected();

        event System.EventHandler<ContainerSelectedEventArgs> ContainerSelectedEvent;
    }
}
