/*
 * Counts OnDetectDirt calls in the public Count field, so tests can assert how many notifications
 * arrived.
 */
namespace BizControls.Tests
{
    /// <summary>
    /// 変化検知の通知を数える IDirtyChecker
    /// </summary>
    internal class Checker : IDirtyChecker
    {
        public int Count;

        public void OnDetectDirt()
        {
            this.Count++;
        }
    }
}
