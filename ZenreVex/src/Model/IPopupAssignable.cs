/*
 * Lets an item record a popup id and whether one is assigned.
 */
namespace ZenreVex.Model
{
    public interface IPopupAssignable
    {
		int AssignedPopupId { get; set; }

		bool IsPopupAssigned { get; set; }
	}
}
