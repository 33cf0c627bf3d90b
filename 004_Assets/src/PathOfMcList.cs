/*
 * PathOfMcList wraps a list of TestDtoPathofMc.DtoPathOfMc moves. The constructor stores the given
 * list reference itself, so later changes to that list show through.
 */
using System.Collections.Generic;
using TestDtoPathofMc;

public class PathOfMcList
{
    public List<DtoPathOfMc> dtoPathOfMcs;

    public PathOfMcList()
    {

    }

    public PathOfMcList(List<DtoPathOfMc> dtoPathOfMcs)
    {
        this.dtoPathOfMcs = dtoPathOfMcs;
    }
}
