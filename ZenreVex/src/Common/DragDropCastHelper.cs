using System;
using System.Linq;
using System.Reflection;

namespace ZenreVex.Common
{
    /// <summary>
    /// Links DragDropController to data contexts: an IDragSource gives the drag data, and a target
    /// accepts it through each IDropReceiver&lt;T&gt; it implements whose T the drag carries.
    /// </summary>
    public static class DragDropCastHelper
    {
        /// <summary>
        /// The drag info of a drag source's data, or null when the context is no drag source or
        /// has nothing to drag. Data that is already a DragInfo is used as it is.
        /// </summary>
        public static DragInfo GetDragData(object dataContext)
        {
            object data = (dataContext as IDragSource)?.GetDragData();

            if (data == null)
                return null;

            if (data is DragInfo dragInfo)
                return dragInfo;

            dragInfo = new DragInfo();
            dragInfo.AddDataAndCast(data);
            return dragInfo;
        }

        /// <summary>
        /// True when one of the target's receivers accepts the data of its type in the drag.
        /// </summary>
        public static bool CanDrop(object dataContext, DragInfo dragInfo)
        {
            return FindReceiver(dataContext, dragInfo, out _, out _);
        }

        /// <summary>
        /// Hands the data to the first receiver of the target that accepts it.
        /// </summary>
        public static void Drop(object dataContext, DragInfo dragInfo)
        {
            if (FindReceiver(dataContext, dragInfo, out Type receiverType, out object data))
                receiverType.GetMethod("Receive").Invoke(dataContext, new[] { data });
        }

        private static bool FindReceiver(object dataContext, DragInfo dragInfo, out Type receiverType, out object data)
        {
            receiverType = null;
            data = null;

            if (dataContext == null || dragInfo == null)
                return false;

            foreach (Type type in dataContext.GetType().GetInterfaces()
                .Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IDropReceiver<>)))
            {
                Type dataType = type.GetGenericArguments()[0];
                object found = dragInfo.Datas.Values.FirstOrDefault(x => dataType.IsInstanceOfType(x));

                if (found == null)
                    continue;

                try
                {
                    if ((bool)type.GetMethod("OnDragOver").Invoke(dataContext, new[] { found }))
                    {
                        receiverType = type;
                        data = found;
                        return true;
                    }
                }
                catch (TargetInvocationException ex)
                {
                    throw ex.InnerException ?? ex;
                }
            }

            return false;
        }
    }
}
