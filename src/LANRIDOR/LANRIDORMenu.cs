/*
 * Empty component in the LANRIDOR namespace, with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class LANRIDORMenu : MonoBehaviour
    {
    }
}
