using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;

/// <summary>
/// 斜角魔方专用接口
/// </summary>
public interface ISkewbCube
{
    /// <summary>
    /// 斜角专用方法
    /// </summary>
    /// <param name="cornerName">3bl</param>
    /// <param name="rotation">0:顺时针 1：逆时针</param>
    /// <returns></returns>
    DtoPathOfMc CreatDtoPathOfMc(string cornerName, int rotation);
}
