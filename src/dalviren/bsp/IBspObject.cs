/*
 * Contract for objects used by bsp code: a Rect query with a bool result, plus BspKey getter and
 * setter.
 */
using UnityEngine;

namespace dalviren.bsp
{
    public interface IBspObject
    {
        /// <summary>
        /// uiが動的に変化するので使えない
        /// </summary>
        bool GetBspRect(out Rect rect);

        BspKey GetBspKey();
        void SetBspKey(BspKey key);
    }
}
