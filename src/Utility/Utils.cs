using UnityEngine;

namespace Utility
{
    public static class Utils
    {
        /// <summary>
        /// Sets local x and y; z is kept.
        /// </summary>
        public static void SetLocalPosition(GameObject target, Vector2 position)
        {
            Vector3 p = target.transform.localPosition;
            target.transform.localPosition = new Vector3(position.x, position.y, p.z);
        }
    }
}
