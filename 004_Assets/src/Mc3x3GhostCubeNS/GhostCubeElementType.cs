/*
 * Kinds of ghost cube pieces, numbered from 1, so a zero value matches no member.
 */
namespace Mc3x3GhostCubeNS
{
    public enum GhostCubeElementType
    {
        Corner = 1,
        Edge = 2,
        Center = 3,
    }
}
