// Stand-in for the Standard Assets image effect GrayscaleEffect: nothing is rendered here, so it is
// only a behaviour that the scripts enable and disable.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour { }
