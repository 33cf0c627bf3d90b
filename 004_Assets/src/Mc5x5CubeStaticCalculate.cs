/// <summary>
/// Binds the shared ball-cube static calculation to the "mc_5x5_cube" model.
/// </summary>
public class Mc5x5CubeStaticCalculate : AbsBallCubeStaticCalculate
{
    public Mc5x5CubeStaticCalculate() : base("mc_5x5_cube") { }
}
