// Stand-in for the Anima2D plug-in's SpriteMeshInstance: a sprite mesh keeping its sorting order.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : MonoBehaviour
    {
        public int sortingOrder;
    }
}
