using UnityEngine;

public partial class SetupTerrain : MonoBehaviour {
    public Terrain terrain;
    public Texture2D sourceTexture;

    // Use this for initialization
    void Start () {
        // Runs once at scene start, so the terrain shape is replaced by the texture every time the
        // scene loads.
        ReadRaw(terrain.terrainData, sourceTexture);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
       
    /// Top left pixel of texture corresponds to (0,0)
    /// Bottom right pixel of texture corresponds to (width,height) of heightmap
    protected void ReadRaw(TerrainData dst, Texture2D src) {
        Color[] colors = src.GetPixels(0);
        // Reading heightmap resolution, which is 1 + something, because textures are pot+1
        int w = src.width;
        int h = src.height;
     
        // Unity rounds the resolution to a supported size, so the grid is read back below instead
        // of assuming it equals the texture width.
        dst.heightmapResolution = w;

        // Heightmap resolution of the terrain:
        int heightmapWidth = dst.heightmapWidth;
        int heightmapHeight = dst.heightmapHeight;

        float[,] heights = new float[heightmapHeight, heightmapWidth];
     
        for (int z = 0; z < heightmapHeight; z++) {
           for (int x = 0; x < heightmapWidth; x++) {
              // Clamping repeats edge pixels when the grid is larger than the texture; GetPixels
              // rows start at the bottom.
              int index = (Mathf.Clamp(x, 0, w - 1) + Mathf.Clamp(z, 0, h - 1) * w);
              // Red channel only. Texture must be ARGB32, RGBA32, RGB24 or Alpha8 and marked Non-Power of 2.
              float height = colors[index].r * 0.07f;
              heights[z,x] = height;
           }
        }

        // assign heights to terrain
        dst.SetHeights(0, 0, heights);
    }
}
