namespace dalviren.bsp
{
    /// <summary>
    /// Placement key that an IBspObject keeps for the BSP structure holding it.
    /// </summary>
    public class BspKey
    {
    }
}
