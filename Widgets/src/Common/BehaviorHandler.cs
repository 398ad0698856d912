using System.Collections.Generic;
using System.Linq;
using Widgets.ViewModels;

namespace Widgets.Common
{
    /// <summary>
    /// A tap on a page that hosts tiles of several categories (the ambient view), handed to the
    /// home's behaviours: the first that can act on the tapped item does.
    /// </summary>
    public class BehaviorHandler : Handler
    {
        private readonly IList<IBehavior> _behaviors;

        public BehaviorHandler(IList<IBehavior> behaviors)
        {
            _behaviors = behaviors;
        }

        public override void Manage(BaseViewModel caller, EventArgsItemClicked args) =>
            _behaviors.FirstOrDefault(b => b.CanDoAction(args))?.DoAction(args);
    }
}
