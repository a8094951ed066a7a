/*
 * A callback contract with one parameterless method, OnDetectDirt, that returns nothing.
 */
namespace BizControls
{
    public interface IDirtyChecker
    {
        void OnDetectDirt();   // 変化検知時に呼び出される
    }
}
