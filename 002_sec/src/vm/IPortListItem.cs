/*
 * Declares the selection and expansion state that each port list entry carries.
 */
namespace sec.vm
{
    public interface IPortListItem
    {
        bool IsSelected { get; set; }
        bool IsExpanded { get; set; }
    }
}
