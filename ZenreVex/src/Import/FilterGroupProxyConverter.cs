/*
 * Wraps a FilterGroup in a FilterGroupProxy, copying its ShortId and attaching the filter check
 * proxy that FilterCheckProxyProvider returns for the group's FilterId; a null group throws
 * ArgumentNullException.
 */
using System;
using Common;
using ZenreVex.DataModel;
using ZenreVex.Model;

namespace ZenreVex.Import
{
    public class FilterGroupProxyConverter : IConverter<FilterGroup, FilterGroupProxy>
    {
        public FilterGroupProxy Convert(FilterGroup filterGroup)
        {
            if (filterGroup == null)
                throw new ArgumentNullException(nameof(filterGroup));
           
            return new FilterGroupProxy
                {
                    FilterGroup = filterGroup,
                    ShortId = filterGroup.ShortId,
                    FilterCheckProxy = Workflow.Get<FilterCheckProxyProvider>().GetProxyReference(filterGroup.FilterId)                  
                };
        }
    }
}
