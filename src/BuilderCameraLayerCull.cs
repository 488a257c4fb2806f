/*
 * Gives the assigned camera its own cull distances at start: objects on layer 25 are culled beyond
 * 15 units and objects on layer 26 beyond 40.
 */
using UnityEngine;

public class BuilderCameraLayerCull : MonoBehaviour
{
  public new Camera camera;

  // Use this for initialization
  private void Start()
  {
    // Unity takes one distance per layer, 32 in all, and a zero entry leaves that layer at the far
    // clip plane.
    float[] distances = new float[32];
    distances[25]=15;
    distances[26]=40;
    camera.layerCullDistances=distances;
  }


}
