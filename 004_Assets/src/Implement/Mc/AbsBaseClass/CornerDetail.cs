/*
 * Pairs a corner object with an integer rotation that defaults to zero; the constructor requires
 * the corner.
 */
using UnityEngine;

namespace Implement.Mc.AbsBaseClass
{
    public class CornerDetail
    {
        public GameObject Corner;
        public int Rotation;

        private CornerDetail()
        {
        }

        public CornerDetail(GameObject corner, int rotation = 0)
        {
            Corner = corner;
            Rotation = rotation;
        }
    }
}
