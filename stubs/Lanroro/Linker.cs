// Stand-in for the maker's shared library (Lanroro): its link service, started once by the game.
// There is nothing to link to here, so Init does nothing.
using UnityEngine;

namespace Lanroro
{
    public class Linker : MonoBehaviour
    {
        public void Init()
        {
        }
    }
}
