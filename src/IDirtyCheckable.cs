/*
 * A contract that pairs an IsDirty query with Attach, which takes an IDirtyChecker.
 */
namespace BizControls
{
    public interface IDirtyCheckable
    {
        // 値変化チェック
        bool IsDirty();          // 値が変化していればtrueを返す
        void Attach(IDirtyChecker aChecker);
    }
}
