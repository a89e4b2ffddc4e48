// Stand-ins for the four image effects that Systeem looks up by name on the main camera: plain
// behaviours that only exist and are switched on and off; they draw nothing.
using UnityEngine;

public class Blur : MonoBehaviour
{
}

public class GrayscaleEffect : MonoBehaviour
{
}

public class NoiseEffect : MonoBehaviour
{
}

public class GlowEffect : MonoBehaviour
{
}
