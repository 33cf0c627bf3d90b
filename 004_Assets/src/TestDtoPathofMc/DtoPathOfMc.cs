/*
 * DtoPathOfMc is a serializable move that pairs a name with an integer rotation. It has an empty
 * constructor, which leaves CornerName null and Rotation 0, and a two-argument constructor that
 * sets both fields.
 */
using System;

namespace TestDtoPathofMc
{
    /// <summary>
    /// 魔方的单条路径
    /// </summary>
    [Serializable]
    public class DtoPathOfMc
    {
        /// <summary>
        /// 名字
        /// </summary>
        public string CornerName;

        /// <summary>
        /// 旋转方向
        /// </summary>
        public int Rotation;

        public DtoPathOfMc()
        {

        }

        public DtoPathOfMc(string cornerName, int rotation)
        {
            CornerName = cornerName;

            Rotation = rotation;
        }
    }
}
