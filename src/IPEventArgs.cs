/*
 * An event argument type that carries no data beyond EventArgs.
 */
using System;

namespace BizControls
{
    /// <summary>
    /// IPEventArgs の概要の説明です
    /// </summary>
    public class IPEventArgs : EventArgs
    {

        #region プロパティ
        #endregion

        #region フィールド
        #endregion


        public IPEventArgs()
        {

        }
    }
}
