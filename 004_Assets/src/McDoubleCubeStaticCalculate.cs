/// <summary>
/// Static calculation for the cube type named "mc_double_cube".
/// </summary>
public class McDoubleCubeStaticCalculate : AbsBallCubeStaticCalculate
{


    public McDoubleCubeStaticCalculate() : base("mc_double_cube")
    {
    }


}
