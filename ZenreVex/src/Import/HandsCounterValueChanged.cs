/*
 * Declares a Prism composite presentation event whose payload is HandsCounterValueChangedArgs.
 */
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Import
{
	public class HandsCounterValueChanged : CompositePresentationEvent<HandsCounterValueChangedArgs>
	{
	}
}
