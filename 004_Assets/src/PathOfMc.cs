/*
 * PathOfMc is a serializable move: a name plus an integer rotation, with an empty constructor and
 * one that sets both fields.
 */
using System;
[Serializable]
public class PathOfMc
{
    public string CornerName;

    public int Rotation;

    public PathOfMc()
    {

    }

    public PathOfMc(string name, int rotation)
    {
        CornerName = name;

        Rotation = rotation;
    }
}
