/*
 * A static calculator for the 4x4 cube that passes the name "mc_4x4_cube" to its base.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using UnityEngine;
using System.Runtime.CompilerServices;

public class Mc4x4CubeStaticCalculate : AbsBallCubeStaticCalculate {

    public Mc4x4CubeStaticCalculate() : base("mc_4x4_cube") {
    }
}
