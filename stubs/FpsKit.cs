// Stand-in for the FPS kit's components: the fields the game sets, nothing more.
using UnityEngine;

public class Gun : MonoBehaviour
{
    public float FireRate;
    public float[] ZoomFOVLists = new float[4];
}

public class FPSController : MonoBehaviour
{
    public float noiseX;
}

public class CharacterMovement : MonoBehaviour
{
    public float moveSpeed;
}
