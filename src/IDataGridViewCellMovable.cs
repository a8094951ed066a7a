/*
 * Declares an internal contract: implementers expose one read-write boolean, IsMove.
 */
namespace BizControls
{
    internal interface IDataGridViewCellMovable
    {
        bool IsMove { get; set; }
    }
}
