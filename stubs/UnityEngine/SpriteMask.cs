// Stand-in for an asset-store sprite-mask script (SpriteMask): it clips what sprites draw, and nothing is drawn here.
using UnityEngine;

public class SpriteMask : MonoBehaviour
{
}
