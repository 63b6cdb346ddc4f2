using System;

/// <summary>
/// How far the camera may look over the grid, in cells from the view centre.
/// </summary>
[Serializable]
public class ElderDetails
{
    public int GridViewX = 10;
    public int GridViewY = 10;
}
