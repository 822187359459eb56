// Stands in for the soldier AI package (ParagonAI): the components the scripts look up and
// switch on; the package's AI itself is not rebuilt.
using UnityEngine;

namespace ParagonAI
{
    public class BaseScript : MonoBehaviour
    {
    }

    public class GunScript : MonoBehaviour
    {
    }
}
