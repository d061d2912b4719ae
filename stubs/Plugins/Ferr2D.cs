// Stand-in for the Ferr2D terrain plug-in: a path terrain keeps the terrain material set on it
// (nothing is drawn).
using UnityEngine;

/// <summary>A terrain skin: the material set a path terrain is drawn with.</summary>
public class Ferr2DT_TerrainMaterial : MonoBehaviour
{
}

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public Ferr2DT_TerrainMaterial terrainMaterial;

    public void SetMaterial(Ferr2DT_TerrainMaterial aMaterial)
    {
        terrainMaterial = aMaterial;
    }
}
